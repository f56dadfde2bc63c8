/*
 * Holds one detail row of an imported Itau return file, tied to a header through IdHeader and
 * carrying exclusion state. Only DataVencimento, ValorTitulo and TarifasCustas are typed values.
 * NossoNumero, SeuNumero, the codes and the account fields stay strings, so their leading zeros
 * survive. Unlike the settlement rows, it has no import date or eligibility fields.
 */
using System;

namespace ALROREN.Model.Importacao.Itau
{
    /// <summary>
    /// Classe para representar a tabela de retorno Itau
    /// </summary>
    public class ArquivoRetornoItau : BaseModel
    {
        #region Properties
        public Guid Guid { get; set; }
        public int IdHeader { get; set; }
        public int IdCarteira { get; set; }
        public string CodigoBanco { get; set; }
        public string CodigoLote { get; set; }
        public string TipoRegistro { get; set; }
        public string NumeroRegistro { get; set; }
        /// <summary>
        /// Segmento is stored as read; ArquivoRetornoItauTipoU has its own Segmento and the same
        /// IdHeader and IdCarteira pair.
        /// </summary>
        public string Segmento { get; set; }
        public string BoletoDDA { get; set; }
        /// <summary>
        /// CodigoOcorrencia is text, so comparisons are string comparisons: "06" and "6" are
        /// different values.
        /// </summary>
        public string CodigoOcorrencia { get; set; }
        public string Zeros { get; set; }
        public string Agencia { get; set; }
        public string Zeros2 { get; set; }
        public string Conta { get; set; }
        public string Zeros3 { get; set; }
        public string Dac { get; set; }
        public string NumeroCarteira { get; set; }
        public string NossoNumero { get; set; }
        public string Dac2 { get; set; }
        public string Brancos { get; set; }
        public string Zeros4 { get; set; }
        public string SeuNumero { get; set; }
        public string Brancos2 { get; set; }
        /// <summary>
        /// DataVencimento and ValorTitulo are non-nullable and read DateTime.MinValue and 0 when
        /// unset.
        /// </summary>
        public DateTime DataVencimento { get; set; }
        public decimal ValorTitulo { get; set; }
        public string Zeros5 { get; set; }
        public string AgenciaCobradora { get; set; }
        public string Dac3 { get; set; }
        public string UsoEmpresa { get; set; }
        public string Zeros6 { get; set; }
        public string CodigoInscricao { get; set; }
        public string InscricaoNumero { get; set; }
        public string NomePagador { get; set; }
        public string Brancos3 { get; set; }
        public string Zeros7 { get; set; }
        /// <summary>
        /// TarifasCustas is a decimal apart from ValorTitulo; nothing here nets one against the
        /// other.
        /// </summary>
        public decimal TarifasCustas { get; set; }
        public string Erros { get; set; }
        public string CodigoLiquidacao { get; set; }
        public string Brancos4 { get; set; }
        /// <summary>
        /// DataExclusao is nullable; user, justification and status follow as strings.
        /// </summary>
        public Nullable<DateTime> DataExclusao { get; set; }
        public string UsuarioExclusao { get; set; }
        public string JustificativaExclusao { get; set; }
        public string StatusExclusao { get; set; }
        #endregion
    }
}
