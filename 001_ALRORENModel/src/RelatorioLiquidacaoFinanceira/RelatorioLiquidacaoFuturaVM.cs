using System;

namespace ALROREN.Model.RelatorioLiquidacaoFinanceira
{
    /// <summary>
    /// Future settlements listed per due date, assignor and debtor.
    /// </summary>
    public class RelatorioLiquidacaoFuturaVM
    {
        public DateTime DataVencimento { get; set; }
        public string NomeCedente { get; set; }
        public string NomeSacado { get; set; }
        public string Documento { get; set; }
        public decimal Valor { get; set; }
    }
}
