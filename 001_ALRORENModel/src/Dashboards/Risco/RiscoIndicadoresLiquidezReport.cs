/*
 * Report-shaped pairing of three text fields with three decimal values. The strings and decimals
 * are set independently, so nothing here keeps a text like Caixa in step with ValorCaixa.
 */
namespace ALROREN.Model.Dashboards.Risco
{
    public class RiscoIndicadoresLiquidezReport
    {
        public string? Caixa { get; set; }
        public string? Resgate { get; set; }
        public string? TempoConversao { get; set; }

        public decimal ValorCaixa { get; set; }
        public decimal ValorResgate { get; set; }
        public decimal ValorTempoConversao { get; set; }
    }
}
