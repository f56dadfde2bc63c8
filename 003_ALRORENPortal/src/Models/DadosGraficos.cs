/*
 * Plain carrier for one chart point: order, label and decimal value.
 */
using System.Web;

namespace ALROREN.Portal.Models
{
    public class DadosGraficos
    {
        public int Ordem { get; set; }
        public string Descricao { get; set; }
        public decimal Valor { get; set; }
    }
}
