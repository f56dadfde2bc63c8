/*
 * Holds one row with a Descricao and twelve text values: Min, Med and Max for each of
 * TaxaDescontoCompra, TaxaDescontoVenda, TaxaJurosCompra and TaxaJurosVenda. No XML mapping is
 * declared, and nothing here derives Med from Min and Max.
 */
namespace ALROREN.Model.Exportacao.InformeCvm489
{
    public class TaxasPraticadasInformeCvm489
    {
        public string Descricao { get; set; }

        public string TaxaDescontoCompraMin { get; set; }
        public string TaxaDescontoCompraMed { get; set; }
        public string TaxaDescontoCompraMax { get; set; }

        public string TaxaDescontoVendaMin { get; set; }
        public string TaxaDescontoVendaMed { get; set; }
        public string TaxaDescontoVendaMax { get; set; }

        public string TaxaJurosCompraMin { get; set; }
        public string TaxaJurosCompraMed { get; set; }
        public string TaxaJurosCompraMax { get; set; }

        public string TaxaJurosVendaMin { get; set; }
        public string TaxaJurosVendaMed { get; set; }
        public string TaxaJurosVendaMax { get; set; }
    }
}
