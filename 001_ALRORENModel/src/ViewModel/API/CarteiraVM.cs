/*
 * Flat data holder for one carteira's settings as exchanged through the API. It has no logic, so
 * any checking of values happens in the code that reads it. Most switches and limits are strings,
 * while day counts and a few markers are integers, some of them nullable. Several Habilitar
 * properties sit next to a matching Elegibilidade value, but nothing here ties the two together.
 */
using System;

namespace ALROREN.Model.ViewModel.API
{
    public class CarteiraVM
    {

        /// <summary>
        /// Non-nullable int, so it reads 0 whenever the source omits it.
        /// </summary>
        public int CodigoPas { get; set; }
        public Guid Guid { get; set; }
        public string Nome { get; set; }
        public string Cnpj { get; set; }
        public string Ativo { get; set; }
        public string DataInicio { get; set; }
        public string DataTransferencia { get; set; }
        public string TipoCarteira { get; set; }
        public string PercentualEsperado { get; set; }
        public string DescricaoBenchmarck { get; set; }
        /// <summary>
        /// Switches are strings rather than bool, so whatever text the sender uses is kept
        /// unchanged; readers must agree on the values they compare against.
        /// </summary>
        public string HabilitarWorkFlowAprovacao { get; set; }
        public string HabilitarAprovacaoConsultor { get; set; }
        public string HabilitarAprovacaoGestor { get; set; }
        public string HabilitarAprovacaoAdmin { get; set; }
        public string HabilitarCriterioElegibilidade { get; set; }
        public string HabilitarElegibilidadeCedente { get; set; }
        public string ElegibilidadeCedente { get; set; }
        public string HabilitarElegibilidadeSacado { get; set; }
        public string ElegibilidadeSacado { get; set; }
        public string HabilitarElegibilidadeInadiplencia { get; set; }
        public string HabilitarElegibilidadePrazoVencimentoMaximo { get; set; }
        /// <summary>
        /// Nullable, so null keeps an unset limit distinct from an explicit 0.
        /// </summary>
        public int? ElegibilidadePrazoVencimentoMaximo { get; set; }
        public string HabilitarElegibilidadePrazoVencimentoMinimo { get; set; }
        public int? ElegibilidadePrazoVencimentoMinimo { get; set; }
        public string HabilitarElegibilidadeConcentracaoTipoTitulo { get; set; }
        public string ElegibilidadeConcentracaoTipoTitulo { get; set; }
        public string HabilitarElegibilidadeTaxaCessao { get; set; }
        /// <summary>
        /// Rates and amounts are held as text, so the decimal separator and format depend on
        /// whoever fills them; no parsing happens here.
        /// </summary>
        public string ElegibilidadeTaxaCessaoMinima { get; set; }
        public string ElegibilidadeTaxaCessaoMaxima { get; set; }
        public string HabilitarElegibilidadeValorNominalMaximo { get; set; }
        public string ElegibilidadeValorNominalMaximo { get; set; }
        public string HabilitarElegibilidadeValorAquisicaoMaximo { get; set; }
        public string ElegibilidadeValorAquisicaoMaximo { get; set; }
        public string HabilitarElegibilidadeCadastroCedente { get; set; }
        public string HabilitarElegibilidadeCadastroSacado { get; set; }
        public string HabilitarElegibilidadeNumeroDocumento { get; set; }
        public string HabilitarCertificadora { get; set; }
        public string HabilitarElegibilidadeValorAquisicaoMinimo { get; set; }
        public string ElegibilidadeValorAquisicaoMinimo { get; set; }
        public string HabilitarElegibilidadeValorNominalMinimo { get; set; }
        public string ElegibilidadeValorNominalMinimo { get; set; }
        /// <summary>
        /// Unlike the string switches above, these two are plain ints that read 0 when not
        /// supplied.
        /// </summary>
        public int ElegibilidadeAceitaTitulosVencido { get; set; }
        public int ElegibilidadeAceitaSacadoInadimplente { get; set; }
        /// <summary>
        /// Nullable companion count; it stays null when not supplied.
        /// </summary>
        public int? ElegibilidadeAceitaSacadoInadimplenteDias { get; set; }
        public string NomeArquivoPoliticaInvestimento { get; set; }
        public string NomeArquivoRegulamento { get; set; }
        public int? CotistaInteresseUnico { get; set; }
        public int? Seq3040 { get; set; }
    }
}
