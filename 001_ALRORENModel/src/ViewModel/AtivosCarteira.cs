/*
 * Plain holder of a carteira's id, description and current value, all three kept as strings.
 */
namespace ALROREN.Model.ViewModel
{
    public class AtivosCarteira
    {
        public string IdCarteira { get; set; }

        public string Descricao { get; set; }

        public string ValorAtual { get; set; }
    }
}
