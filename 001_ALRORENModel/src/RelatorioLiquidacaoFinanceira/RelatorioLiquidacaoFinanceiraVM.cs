namespace ALROREN.Model.RelatorioLiquidacaoFinanceira
{
    /// <summary>
    /// Every field is preformatted text, including Valor, so no arithmetic is done on it.
    /// </summary>
    public class RelatorioLiquidacaoFinanceiraVM
    {
        public string DescricaoCarteira { get; set; }
        public string DescricaoPagamento { get; set; }
        public string DescricaoTipo { get; set; }
        public string DescricaoDadosBancario { get; set; }
        public string Valor { get; set; }
    }
}
