/*
 * Represents one bar of a chart: a label, a value and a color string.
 */
namespace ALROREN.Model
{
    public class GraficoBarras
    {
        public string Descricao { get; set; }
        public decimal Valor { get; set; }
        public string Cor { get; set; }
    }
}
