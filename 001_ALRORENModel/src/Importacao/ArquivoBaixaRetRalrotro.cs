/*
 * Represents one detail record of this return as a bag of auto-properties with no behaviour of its
 * own. It holds both an int header link and an int portfolio id, so it can be grouped without
 * going through the header. Amounts are decimal, the occurrence, due and credit dates are required
 * DateTime values, and the record ends with an optional exclusion trail.
 */
using System;

namespace ALROREN.Model.Importacao
{
    /// <summary>
    /// Detail line of a Ralrotro settlement return, carrying both the header link and the portfolio
    /// id.
    /// </summary>
    public class ArquivoBaixaRetRalrotro : BaseModel
    {
        public System.Guid Guid { get; set; }
        public int IdHeaderRemessa { get; set; }
        public int IdRegistro { get; set; }
        /// <summary>
        /// Stored on the detail itself next to IdHeaderRemessa, and both default to 0 when unset.
        /// </summary>
        public int IdCarteira { get; set; }
        public string TipoInscricaoEmpresa { get; set; }
        public string NumeroInscricaoEmpresa { get; set; }
        /// <summary>
        /// Zero, Zero2, Brancos and Brancos2 are strings, so whatever text is assigned is kept as
        /// it was, padding included.
        /// </summary>
        public string Zero { get; set; }
        public string IdentificacaoEmpresaCedenteBanco { get; set; }
        public string NumeroControleParticipante { get; set; }
        public string Zero2 { get; set; }
        public string IdentificacaoTituloBanco { get; set; }
        public string UsoBanco { get; set; }
        public string UsoBanco2 { get; set; }
        public string IndicadorRateio { get; set; }
        public string Carteira { get; set; }
        public string IdentificacaoOcorrencia { get; set; }
        /// <summary>
        /// DataOcorrencia, DataVencimento and DataCredito are non-nullable and read as
        /// DateTime.MinValue if never assigned.
        /// </summary>
        public System.DateTime DataOcorrencia { get; set; }
        public string NumeroDocumento { get; set; }
        public string IdentificacaoTitulo { get; set; }
        public System.DateTime DataVencimento { get; set; }
        /// <summary>
        /// The amounts from here to OutrosCreditos are decimal with a default of 0, so an unset
        /// amount and a zero one look alike.
        /// </summary>
        public decimal ValorTitulo { get; set; }
        public string BancoCobrador { get; set; }
        public string AgenciaCobradora { get; set; }
        public string EspecieTitulo { get; set; }
        public decimal DespesasCobranca { get; set; }
        public decimal OutrasDespesas { get; set; }
        public decimal JurosOperacaoAtraso { get; set; }
        public decimal ValorPresenteParcela { get; set; }
        public decimal AbatimentoConcedido { get; set; }
        public decimal DescontoConcedido { get; set; }
        public decimal ValorPago { get; set; }
        public decimal JurosMora { get; set; }
        public decimal OutrosCreditos { get; set; }
        public string Brancos { get; set; }
        public string ConfirmacaoProtesto { get; set; }
        public System.DateTime DataCredito { get; set; }
        public string TipoInscricao { get; set; }
        public string NumeroInscricao { get; set; }
        public string Brancos2 { get; set; }
        public string MotivoRejeicao { get; set; }
        public string SequencialRenegociacao { get; set; }
        public string DescricaoOcorrencia { get; set; }
        /// <summary>
        /// The sequence is a string, so comparing two of them orders them by text, not by number,
        /// unless they are of equal width.
        /// </summary>
        public string NumeroSequencial { get; set; }
        /// <summary>
        /// Null when no exclusion date exists; the three strings after it are set independently.
        /// </summary>
        public DateTime? DataExclusao { get; set; }
        public String UsuarioExclusao { get; set; }
        public String JustificativaExclusao { get; set; }
        public String StatusExclusao { get; set; }
    }
}
