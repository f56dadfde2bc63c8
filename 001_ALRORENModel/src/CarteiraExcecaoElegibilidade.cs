using Newtonsoft.Json;
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace ALROREN.Model
{
    /// <summary>
    /// Exception to a portfolio's eligibility rules for one registration. Cedente picks whether
    /// IdCadastro refers to a cedente or a sacado.
    /// </summary>
    [Table("CarteiraExcecaoElegibilidade")]
    public class CarteiraExcecaoElegibilidade : BaseModel
    {
        /// <summary>
        /// Row identifier used alongside the inherited BaseModel members.
        /// </summary>
        public Guid Guid { get; set; }
        public int IdCarteira { get; set; }
        /// <summary>
        /// Se TRUE ou NULL execeçao é para Cedente. Se FALSE, é para sacado
        /// </summary>
        public bool Cedente { get; set; }
        /// <summary>
        /// NotMapped and JsonIgnore: form-only value, neither persisted nor serialized.
        /// </summary>
        [NotMapped]
        [JsonIgnore]
        public string Tipo { get; set; } //Split Cedente / Sacado
        /// <summary>
        /// Form-only; neither stored nor sent in JSON. The persisted id is IdCadastro.
        /// </summary>
        [NotMapped]
        [JsonIgnore]
        public int IdSacado { get; set; }
        /// <summary>
        /// Form-only; neither stored nor sent in JSON. The persisted id is IdCadastro.
        /// </summary>
        [NotMapped]
        [JsonIgnore]
        public int IdCedente { get; set; }
        /// <summary>
        /// Derived from Cedente, so true gives "Cedente" and false gives "Sacado". It has no
        /// setter.
        /// </summary>
        [NotMapped]
        public string TipoCadastro => Cedente ? "Cedente" : "Sacado";
        /// <summary>
        /// Representa o ID do cadastro do Cedente ou Sacado
        /// </summary>
        public int IdCadastro { get; set; }
        public string Nome { get; set; }
        public string CpfCnpj { get; set; }
        /// <summary>
        /// Habilitar validação para aceite de TÌtulos de Cedente Inelegível
        /// </summary>
        public bool HabilitarElegibilidadeCedente { get; set; }
        /// <summary>
        /// Read together with HabilitarElegibilidadeCedente. Null means no value was given.
        /// </summary>
        public decimal? ElegibilidadeCedente { get; set; }
        /// <summary>
        /// Habilitar validação para aceite de TÌtulos de Sacado Inelegível
        /// </summary>
        public bool HabilitarElegibilidadeSacado { get; set; }
        /// <summary>
        /// Paired with HabilitarElegibilidadeSacado. Null means no value was given.
        /// </summary>
        public decimal? ElegibilidadeSacado { get; set; }
        /// <summary>
        /// Habilitar validação para aceite de TÌtulos com Prazo de Vencimento Máximo Ultrapassado
        /// </summary>
        public bool HabilitarElegibilidadePrazoVencimentoMaximo { get; set; }
        /// <summary>
        /// Paired with its Habilitar flag. It is an int, unlike the decimal value limits.
        /// </summary>
        public int? ElegibilidadePrazoVencimentoMaximo { get; set; }
        /// <summary>
        /// Habilitar validação para aceite de TÌtulos com Valor de Aquisicao Mínimo
        /// </summary>
        public bool HabilitarElegibilidadeValorAquisicaoMinimo { get; set; }
        /// <summary>
        /// Paired with HabilitarElegibilidadeValorAquisicaoMinimo. Null means unset.
        /// </summary>
        public decimal? ElegibilidadeValorAquisicaoMinimo { get; set; }
        /// <summary>
        /// Habilitar validação para aceite de TÌtulos com Valor de Aquisicao Máximo Ultrapassado
        /// </summary>
        public bool HabilitarElegibilidadeValorAquisicaoMaximo { get; set; }
        /// <summary>
        /// Paired with HabilitarElegibilidadeValorAquisicaoMaximo. Null means unset.
        /// </summary>
        public decimal? ElegibilidadeValorAquisicaoMaximo { get; set; }
        /// <summary>
        /// Habilitar validação para aceite de TÌtulos com Concentração por Tipo de Título Excedida
        /// </summary>
        public bool HabilitarElegibilidadeConcentracaoTipoTitulo { get; set; }
        /// <summary>
        /// Concentração máxima (totalidade z) de um Tipo de recebível - limite máximo em concentração. (Percentual) - (Para: Industrial, Comercial, Serviços, Mercado Imobiliário, Agronegócio, Financeiro e Outros)
        /// </summary>
        public decimal? ElegibilidadeConcentracaoTipoTitulo { get; set; }
        /// <summary>
        /// Habilitar validação para aceite de TÌtulos com Valor Nominal Mínimo
        /// </summary>
        public bool HabilitarElegibilidadeValorNominalMinimo { get; set; }
        /// <summary>
        /// Paired with HabilitarElegibilidadeValorNominalMinimo. Null means unset.
        /// </summary>
        public decimal? ElegibilidadeValorNominalMinimo { get; set; }
        /// <summary>
        /// Habilitar validação para aceite de TÌtulos com Valor Noiminal Máximo Ultrapassado
        /// </summary>
        public bool HabilitarElegibilidadeValorNominalMaximo { get; set; }
        /// <summary>
        /// Paired with HabilitarElegibilidadeValorNominalMaximo. Null means unset.
        /// </summary>
        public decimal? ElegibilidadeValorNominalMaximo { get; set; }
        /// <summary>
        /// Habilitar validação para aceite de TÌtulos com Prazo de Vencimento Mínimo
        /// </summary>
        public bool HabilitarElegibilidadePrazoVencimentoMinimo { get; set; }
        /// <summary>
        /// Paired with HabilitarElegibilidadePrazoVencimentoMinimo. It is an int, like the maximum.
        /// </summary>
        public int? ElegibilidadePrazoVencimentoMinimo { get; set; }
        /// <summary>
        /// Habilitar validação para aceite de TÌtulos com Taxa de Cessão Mínima e Máxima
        /// </summary>
        public bool HabilitarElegibilidadeTaxaCessao { get; set; }
        /// <summary>
        /// Taxa de cessão mínima, para aquisição do direito creditório. (Percentual).
        /// </summary>
        public decimal? ElegibilidadeTaxaCessaoMinima { get; set; }
        /// <summary>
        /// Taxa de cessão máxima, para aquisição do direito creditório. (Percentual)
        /// </summary>
        public decimal? ElegibilidadeTaxaCessaoMaxima { get; set; }
        /// <summary>
        /// 0 = MensalComercial, 1 = MensalCalendario, 2 = DiarioComercial, 3 = DiarioCalendario
        /// </summary>
        public int? BasePeriodo { get; set; }
        /// <summary>
        /// Aceitar Títulos Vencidos: 0 = NÃO - 1 = SIM
        /// </summary>
        public int ElegibilidadeAceitaTitulosVencido { get; set; }
        /// <summary>
        /// Aceitar Títulos de Sacado Inadimplente: 0 = NÃO - 1 = SIM
        /// </summary>
        public int ElegibilidadeAceitaSacadoInadimplente { get; set; }
        /// <summary>
        /// Aceitar Títulos de Sacado Inadimplente até X dias
        /// </summary>
        public int? ElegibilidadeAceitaSacadoInadimplenteDias { get; set; }
        /// <summary>
        /// Habilitar Elegibilidade de Inadimplência
        /// </summary>
        public bool HabilitarElegibilidadeInadiplencia { get; set; }
        /// <summary>
        /// Habilitar Elegibilidade de Cadastro do Cedente
        /// </summary>
        public bool HabilitarElegibilidadeCadastroCedente { get; set; }
        /// <summary>
        /// Habilitar Elegibilidade de Cadastro do Sacado
        /// </summary>
        public bool HabilitarElegibilidadeCadastroSacado { get; set; }
        /// <summary>
        /// Habilitar Elegibilidade de Sequencial no Número do Documento
        /// </summary>
        public bool HabilitarElegibilidadeNumeroDocumento { get; set; }
        /// <summary>
        /// Debtor species and stable unions barred for the company: when enabled the lists are
        /// loaded; the Status flags tell whether a listed case is accepted.
        /// </summary>
        public bool HabilitarElegibilidadeEspecieEmpresa { get; set; }
        public bool HabilitarElegibilidadeEspecieEmpresaStatus { get; set; }
        public bool HabilitarElegibilidadeUniaoEstavelEmpresa { get; set; }
        public bool HabilitarElegibilidadeUniaoEstavelEmpresaStatus { get; set; }
        /// <summary>
        /// Habilitar Elegibilidade de Limite de Crédito de V/Nominal
        /// </summary>
        public bool HabilitarElegibilidadeLimiteCreditoVN { get; set; }
        /// <summary>
        /// Habilitar Elegibilidade de Limite de Crédito V/Presente
        /// </summary>
        public bool HabilitarElegibilidadeLimiteCreditoVPA { get; set; }
    }
}
