/*
 * Plain carrier pairing a description with value and percentage kept as text.
 */
namespace ALROREN.Portal.Models
{
    public class Concentracao
    {
        public int Id { get; set; }
        public string Descricao { get; set; }
        public string Valor { get; set; }
        public string Porcentagem { get; set; }
    }
}
