/*
 * Describes a portfolio record mapped to the Carteira table through Entity Framework attributes,
 * with DataAnnotations rules checked when the record is validated. Members marked NotMapped have
 * no column. Some are getters that turn stored codes, percentages or API settings into labels and
 * flags. The rest are settable values such as uploaded files, linked portfolios and related
 * collections, which callers fill in. JsonIgnore keeps most of those transient members, plus the
 * stored file bytes and Seq3040, out of Newtonsoft.Json output. The constructor only seeds
 * DemaisCarteiras, so every other member starts at its type default until it is loaded or bound.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Web;

namespace ALROREN.Model
{
    [Table("Carteira")]
    public class CarteiraModel : BaseModel
    {
        /// <summary>
        /// DemaisCarteiras is NotMapped, so nothing loads it from the table; starting with an empty
        /// list lets code enumerate it on a fresh or freshly loaded instance without a null check.
        /// </summary>
        public CarteiraModel()
        {
            DemaisCarteiras = new List<DemaisCarteiraModel>();
        }

        [Required(ErrorMessage = "O campo '{0}' é obrigatório")]
        public int CodigoPas { get; set; }
        public Guid Guid { get; set; }

        /// <summary>
        /// In each Required message, {0} is replaced with the member's display name, which is the
        /// property name here. For strings, null, empty and whitespace-only values all fail,
        /// because AllowEmptyStrings is left false.
        /// </summary>
        [Required(ErrorMessage = "O campo '{0}' é obrigatório")]
        public string Nome { get; set; }

        [Required(ErrorMessage = "O campo '{0}' é obrigatório")]
        public string Cnpj { get; set; }
        public bool Ativo { get; set; }
        public decimal? MinDC { get; set; }
        public decimal? MaxPDD { get; set; }
        public bool Remessa { get; set; }
        public bool Retorno { get; set; }
        public DateTime DataInicio { get; set; }
        public DateTime DataTransferencia { get; set; }
        public int TipoCarteira { get; set; }
        public int? TipoCalculoPdd { get; set; }

        /// <summary>
        /// The label is read-only and has no column. It returns Filha only for 1 and Consolidação
        /// for every other value, so 0 and 2 both read Consolidação.
        /// </summary>
        [NotMapped]
        [Newtonsoft.Json.JsonIgnore]
        public string DescricaoTipoCarteira { get { return TipoCarteira == 1 ? "Filha" : "Consolidação"; } }
        
        public decimal? PercentualEsperado { get; set; }

        /// <summary>
        /// N2 gives two decimals with group separators of the current culture, for example 12.5
        /// becomes 12.50, or 12,50 under pt-BR; a null percentage yields an empty string rather
        /// than 0.00.
        /// </summary>
        [NotMapped]
        [Newtonsoft.Json.JsonIgnore]
        public string PercentualEsperadoDescricao { get { return PercentualEsperado != null ? PercentualEsperado.Value.ToString("N2") : ""; } }
        public decimal? PercentualSubordinacao { get; set; }

        /// <summary>
        /// Same formatting as PercentualEsperadoDescricao, applied to PercentualSubordinacao.
        /// </summary>
        [NotMapped]
        [Newtonsoft.Json.JsonIgnore]
        public string PercentualSubordinacaoDescricao { get { return PercentualSubordinacao != null ? PercentualSubordinacao.Value.ToString("N2") : ""; } }
        public string DescricaoBenchmarck { get; set; }
        public int TipoTituloVencido { get; set; }
        public DateTime? DataPosicao { get; set; }
        public DateTime? DataAnterior { get; set; }
        public int TipoFundoBC { get; set; }
        public string CodigoSinacor { get; set; }

        /// <summary>
        /// Being both NotMapped and JsonIgnore, Originador is never read from or written to the
        /// table or JSON; it holds a value only while this instance lives.
        /// </summary>
        [NotMapped]
        [Newtonsoft.Json.JsonIgnore]
        public int? Originador { get; set; }
        public bool HabilitarWorkFlowAprovacao { get; set; }
        /// <summary>
        /// Unlike the neighbouring approval flags this one is nullable, so readers must decide how
        /// null differs from false.
        /// </summary>
        public bool? HabilitarAprovacaoConsultor { get; set; }
        public bool HabilitarAprovacaoGestor { get; set; }
        public bool HabilitarAprovacaoAdmin { get; set; }
        public bool HabilitarAprovacaoCustodiante { get; set; }
        public bool HabilitarCriterioElegibilidade { get; set; }
        public bool HabilitarElegibilidadeCedente { get; set; }
        public decimal? ElegibilidadeCedente { get; set; }
        public bool HabilitarElegibilidadeSacado { get; set; }
        public decimal? ElegibilidadeSacado { get; set; }
        public bool HabilitarElegibilidadeInadiplencia { get; set; }
        public bool HabilitarElegibilidadePrazoVencimentoMaximo { get; set; }
        public int? ElegibilidadePrazoVencimentoMaximo { get; set; }
        public bool HabilitarElegibilidadePrazoVencimentoMinimo { get; set; }
        public int? ElegibilidadePrazoVencimentoMinimo { get; set; }
        public bool HabilitarElegibilidadeConcentracaoTipoTitulo { get; set; }
        public decimal? ElegibilidadeConcentracaoTipoTitulo { get; set; }
        public bool HabilitarElegibilidadeTaxaCessao { get; set; }
        public decimal? ElegibilidadeTaxaCessaoMinima { get; set; }
        public decimal? ElegibilidadeTaxaCessaoMaxima { get; set; }
        public bool HabilitarElegibilidadeValorNominalMaximo { get; set; }
        public decimal? ElegibilidadeValorNominalMaximo { get; set; }
        public bool HabilitarElegibilidadeValorAquisicaoMaximo { get; set; }
        public decimal? ElegibilidadeValorAquisicaoMaximo { get; set; }
        public bool HabilitarElegibilidadeCadastroCedente { get; set; }
        public bool HabilitarElegibilidadeCadastroSacado { get; set; }
        public bool HabilitarElegibilidadeNumeroDocumento { get; set; }
        /// <summary>
        /// Debtor species and stable unions barred for the company: when enabled the lists are
        /// loaded; the Status flags tell whether a listed case is accepted.
        /// </summary>
        public bool HabilitarElegibilidadeEspecieEmpresa { get; set; }
        public bool HabilitarElegibilidadeEspecieEmpresaStatus { get; set; }
        public bool HabilitarElegibilidadeUniaoEstavelEmpresa { get; set; }
        public bool HabilitarElegibilidadeUniaoEstavelEmpresaStatus { get; set; }
        /// <summary>Start of the period the concentration limits count from; today when empty.</summary>
        public DateTime? DataInicioConcentracao { get; set; }
        public bool HabilitarCertificadora { get; set; }
        public int Certificadora { get; set; }
        public bool? HabilitarCertificadoraAutomatica { get; set; }
        public bool ValidarAnexoIntegracao { get; set; }
        public bool HabilitarRegistradora { get; set; }
        public int? Registradora { get; set; }
        public string ChaveRegistradora { get; set; }
        public bool HabilitarRegistradoraAutomatica { get; set; }
        public bool HabilitarElegibilidadeValorAquisicaoMinimo { get; set; }
        public decimal? ElegibilidadeValorAquisicaoMinimo { get; set; }
        public bool HabilitarElegibilidadeValorNominalMinimo { get; set; }
        public decimal? ElegibilidadeValorNominalMinimo { get; set; }
        public int ElegibilidadeAceitaTitulosVencido { get; set; }
        public int ElegibilidadeAceitaSacadoInadimplente { get; set; }
        public int? ElegibilidadeAceitaSacadoInadimplenteDias { get; set; }
        public bool HabilitarElegibilidadeLimiteCreditoVN { get; set; }
        public bool HabilitarElegibilidadeLimiteCreditoVPA { get; set; }
        public int? BasePeriodo { get; set; }
        /// <summary>
        /// Raw column behind TipoPessoaSacadoEnum below; only 0, 1 and 2 can be read through that
        /// property.
        /// </summary>
        public int TipoPessoaSacado { get; set; }

        [NotMapped]
        public TipoPessoaSacadoEnum TipoPessoaSacadoEnum
        {
            get
            {
                switch (TipoPessoaSacado)
                {
                    case 0: return TipoPessoaSacadoEnum.Todos;
                    case 1: return TipoPessoaSacadoEnum.Fisica;
                    case 2: return TipoPessoaSacadoEnum.Juridica;
                    default: throw new NotImplementedException();
                }
            }
        }

        public int? OrdemRegistroAssinatura { get; set; }
        public int? Contraparte { get; set; }
        public string TokenContraparte { get; set; }

        public string NomeArquivoPoliticaInvestimento { get; set; }

        /// <summary>
        /// The file content is a stored column but is skipped in JSON, so serialized copies carry
        /// only NomeArquivoPoliticaInvestimento.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public Byte[] ArquivoPoliticaInvestimento { get; set; }

        public string NomeArquivoRegulamento { get; set; }

        [Newtonsoft.Json.JsonIgnore]
        public Byte[] ArquivoRegulamento { get; set; }

        public int? CotistaInteresseUnico { get; set; }
        public int TipoCarteiraSubordinacao { get; set; }

        [Newtonsoft.Json.JsonIgnore]
        public int? Seq3040 { get; set; }

        /// <summary>
        /// The posted file is not persisted itself; only what ends up in
        /// ArquivoPoliticaInvestimento or ArquivoRegulamento reaches the table.
        /// </summary>
        [NotMapped]
        [Newtonsoft.Json.JsonIgnore]
        public HttpPostedFileBase ArquivoPoliticaPost { get; set; }

        [NotMapped]
        [Newtonsoft.Json.JsonIgnore]
        public HttpPostedFileBase ArquivoRegulamentoPost { get; set; }

        /// <summary>
        /// The Display names become the labels in views and in validation messages;
        /// DataType.Password makes MVC editor templates render SenhaApiRec as a password input.
        /// </summary>
        [Display(Name = "URL API REC")]
        public string UrlApiRec { get; set; }

        [Display(Name = "Usuário")]
        public string UsuarioApiRec { get; set; }

        [Display(Name = "Senha")]
        [DataType(DataType.Password)]
        public string SenhaApiRec { get; set; }

        [Display(Name = "IdCarteiraContraParteRec")]
        public int? IdCarteiraContraParteRec { get; set; }

        /// <summary>
        /// True only when the URL, user and password are all non-empty and IdCarteiraContraParteRec
        /// is set. For example, with the URL and user filled but the password empty, it is false.
        /// It has no JsonIgnore, so it appears in JSON output.
        /// </summary>
        [NotMapped]
        public bool HabilitarRecContraparte { get { return !string.IsNullOrEmpty(UrlApiRec) && !string.IsNullOrEmpty(SenhaApiRec) && !string.IsNullOrEmpty(UsuarioApiRec) && IdCarteiraContraParteRec != null; } }

        [NotMapped]
        [Newtonsoft.Json.JsonIgnore]
        public IEnumerable<DemaisCarteiraModel> DemaisCarteiras { get; set; }

        [NotMapped]
        [Newtonsoft.Json.JsonIgnore]
        public IEnumerable<int?> Regioes { get; set; }

        [NotMapped]
        [Newtonsoft.Json.JsonIgnore]
        public IEnumerable<string> TiposTitulo { get; set; }

        /// <summary>
        /// Both forms of the linked ids are transient and excluded from JSON; this class does not
        /// convert between the string and the array.
        /// </summary>
        [NotMapped]
        [Newtonsoft.Json.JsonIgnore]
        public int[] IdCarteirasVinculadas { get; set; }

        [NotMapped]
        [Newtonsoft.Json.JsonIgnore]
        public string IdCarteirasVinculadasForm { get; set; }

        /// <summary>
        /// Checks only the value 1, while IsCarteiraConsolidada checks only 2; for 0 both return
        /// false, even though DescricaoTipoCarteira labels it Consolidação.
        /// </summary>
        public bool IsCarteiraFilha()
        {
            return TipoCarteira == 1;
        }

        public bool IsCarteiraConsolidada()
        {
            return TipoCarteira == 2;
        }

        /// <summary>
        /// Filled by callers with full portfolio objects; never stored or serialized.
        /// </summary>
        [NotMapped]
        [Newtonsoft.Json.JsonIgnore]
        public List<CarteiraModel> CarteirasVinculadas { get; set; }

        [NotMapped]
        [Newtonsoft.Json.JsonIgnore]
        public IEnumerable<ContaCorrente> ContaCorrente { get; set; }
        public int? IdConsultor { get; set; }
        public int? IdAdministrador { get; set; }
        public int? IdCustodiante { get; set; }
        /// <summary>
        /// Transient PDD band list, neither stored nor sent in JSON.
        /// </summary>
        [NotMapped]
        [Newtonsoft.Json.JsonIgnore]
        public IEnumerable<FaixaPDDModel> FaixaPDD { get; set; }
        public int? IdGestor { get; set; }
        public string TokenqCertifica { get; set; }
        public int? IdTermoCessao { get; set; }
        public decimal? ValorAtual { get; set; }
        public int? TipoCarteiraBc { get; set; }
        public int? MetodologiaApuracaoPerdas { get; set; }

        /// <summary>
        /// NotMapped without JsonIgnore, so CertificaT appears in JSON output but is never stored.
        /// </summary>
        [NotMapped]
        public string CertificaT { get; set; }
        public int ApurarEfeitoVagao { get; set; }
        public int DiasBase { get; set; }
        public int StopAccrual { get; set; }
        public bool HabilitarCadastroSacado { get; set; }
    }
}
