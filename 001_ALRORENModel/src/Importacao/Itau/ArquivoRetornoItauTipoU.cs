/*
 * Holds one row of the TipoU kind from an imported Itau return file, tied to a header through
 * IdHeader. Amounts and two of its dates are typed values, and it has no exclusion fields.
 */
using System;

namespace ALROREN.Model.Importacao.Itau
{
    public class ArquivoRetornoItauTipoU : BaseModel
    {
        #region Properties

        public Guid Guid { get; set; }
        public int IdHeader { get; set; }
        public int IdCarteira { get; set; }
        public string CodigoBanco { get; set; }
        public string CodigoLote { get; set; }
        /// <summary>
        /// The record-type field is named Registro here, not TipoRegistro as in ArquivoRetornoItau.
        /// </summary>
        public string Registro { get; set; }
        public string NumeroRegistro { get; set; }
        public string Segmento { get; set; }
        public string Brancos { get; set; }
        public string CodigoOcorrencia { get; set; }
        /// <summary>
        /// The six amounts from JurosMulta to ValorCreditado2 are non-nullable decimals and read 0
        /// when unset.
        /// </summary>
        public decimal JurosMulta { get; set; }
        public decimal ValorDesconto { get; set; }
        public decimal ValorAbatimento { get; set; }
        public decimal ValorIof { get; set; }
        public decimal ValorCreditado { get; set; }
        public decimal ValorCreditado2 { get; set; }
        public string Zeros { get; set; }
        public DateTime DataOcorrencia { get; set; }
        public DateTime DataCredito { get; set; }
        public string OcorrenciaPagador { get; set; }
        /// <summary>
        /// DataOcorrenciaPagador is a string, unlike DataOcorrencia and DataCredito, so this class
        /// never parses it.
        /// </summary>
        public string DataOcorrenciaPagador { get; set; }
        /// <summary>
        /// ValorOcorrencia is a decimal even though its date field beside it is text.
        /// </summary>
        public decimal ValorOcorrencia { get; set; }
        public string Brancos2 { get; set; }
        public string Zeros2 { get; set; }
        public string Brancos3 { get; set; }
        #endregion
    }
}
