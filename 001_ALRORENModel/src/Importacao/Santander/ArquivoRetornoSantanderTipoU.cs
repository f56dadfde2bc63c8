/*
 * Holds one TipoU row of an imported Santander return file, linked to its header through IdHeader.
 * Amounts and dates are typed values, and unlike the detail row it has no exclusion fields.
 */
using System;

namespace ALROREN.Model.Importacao.Santander
{
    /// <summary>
    /// Classe para representar a tabela de retorno Santander
    /// </summary>
    public class ArquivoRetornoSantanderTipoU : BaseModel
    {
        #region Properties
        public Guid Guid { get; set; }
        public int IdHeader { get; set; }
        public int IdCarteira { get; set; }
        /// <summary>
        /// The bank code is named CodigoCompensacao here, not CodigoBanco as in
        /// ArquivoRetornoSantander.
        /// </summary>
        public string CodigoCompensacao { get; set; }
        public string LoteServico { get; set; }
        public string TipoRegistro { get; set; }
        public string NumeroSequencialRegistroLote { get; set; }
        public string CodigoSegmentoRegistro { get; set; }
        public string Brancos { get; set; }
        public string CodigoMovimento { get; set; }
        /// <summary>
        /// JurosMultaEncargos is a string while every other amount here is a decimal, so adding it
        /// to them needs a parse first.
        /// </summary>
        public string JurosMultaEncargos { get; set; }
        public decimal ValorDescontoConcedido { get; set; }
        public decimal ValorAbatimento { get; set; }
        public decimal ValorIof { get; set; }
        public decimal ValorPago { get; set; }
        public decimal ValorLiquido { get; set; }
        public decimal ValorOutrasDespesas { get; set; }
        public decimal ValorOutrosCreditos { get; set; }
        /// <summary>
        /// DataOcorrencia, DataEfetivacao and DataOcorrenciaPagador are non-nullable, so an unset
        /// date reads DateTime.MinValue.
        /// </summary>
        public DateTime DataOcorrencia { get; set; }
        public DateTime DataEfetivacao { get; set; }
        public string CodigoOcorrenciaPagador { get; set; }
        /// <summary>
        /// DataOcorrenciaPagador is a DateTime here, whereas the Itau TipoU row keeps its field of
        /// the same name as a string.
        /// </summary>
        public DateTime DataOcorrenciaPagador { get; set; }
        public decimal ValorOcorrenciaPagador { get; set; }
        public string ComplementoOcorrenciaPagador { get; set; }
        public string CodigoBancoCorrespondente { get; set; }
        public string Brancos2 { get; set; }
        #endregion
    }
}
