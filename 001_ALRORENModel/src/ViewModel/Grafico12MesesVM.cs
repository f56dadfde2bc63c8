/*
 * One point of a chart series: a Mes label string with four decimal values, nothing computed here.
 */
namespace ALROREN.Model.ViewModel
{
    public class Grafico12MesesVM
    {
        public string Mes { get; set; }
        public decimal Patrimonio { get; set; }
        public decimal Creditorios { get; set; }
        public decimal Vencidos { get; set; }
        public decimal Pdd { get; set; }
    }
}
