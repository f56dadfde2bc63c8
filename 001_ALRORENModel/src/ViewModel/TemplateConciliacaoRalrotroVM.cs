/*
 * Flat row with fund, party and document text fields, decimal amounts, and dates kept as strings,
 * so the date format is decided where rows are built.
 */
namespace ALROREN.Model.ViewModel
{
    public class TemplateConciliacaoRalrotroVM
    {
        public string NomeFundo { get; set; }
        public string DocumentoFundo { get; set; }
        public string DataReferencia { get; set; }
        public string NomeCedente { get; set; }
        public string DocCedente { get; set; }
        public string NomeSacado { get; set; }
        public string DocSacado { get; set; }
        public string NumeroDocumento { get; set; }
        public string TipoRecebivel { get; set; }
        public decimal ValorNominal { get; set; }
        public decimal ValorPDD { get; set; }
        public decimal ValorPresente { get; set; }
        public string DataEmissao { get; set; }
        public string DataAquisicao { get; set; }
        /// <summary>
        /// Decimal rate with no scale stated here, so whether it holds a percent or a fraction
        /// depends on the producer.
        /// </summary>
        public decimal TaxaRecebivel { get; set; }
        public string DataVencimentoOriginal { get; set; }
    }
}
