/*
 * Flat row with text identifiers, four decimal amounts and three dates held as strings. Because
 * the dates are strings, their format is decided where the row is built; nothing here parses or
 * checks them.
 */
namespace ALROREN.Model.ViewModel
{
    public class TemplateConciliacaoElnodorVM
    {
        public string NomeCedente { get; set; }
        public string CNPJCedente { get; set; }
        public string NomeSacado { get; set; }
        public string CNPJSacado { get; set; }
        public string NumeroDocumento { get; set; }
        public string TipoRecebivel { get; set; }
        public decimal ValorNominal { get; set; }
        public decimal ValorPDD { get; set; }
        public decimal ValorPresente { get; set; }
        public decimal ValorAquisicao { get; set; }
        public string DataEmissao { get; set; }
        public string DataAquisicao { get; set; }
        public string DataVencimentoOriginal { get; set; }
    }
}
