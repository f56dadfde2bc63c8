/*
 * Pairs an assignor name with its total value.
 */
namespace ALROREN.Model
{
    public class TotalizadorCedenteDTO
    {
        public string Cedente { get; set; }
        public decimal Valor { get; set; }
    }
}
