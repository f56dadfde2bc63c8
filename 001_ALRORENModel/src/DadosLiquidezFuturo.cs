/*
 * Represents one row of a future liquidity breakdown: a label, a percentage, an amount and its
 * display order.
 */
namespace ALROREN.Model
{
    public class DadosLiquidezFuturo
    {
        public string Descricao { get; set; }
        public decimal Percentual { get; set; }
        public decimal Valor { get; set; }
        public int Ordem { get; set; }
    }
}
