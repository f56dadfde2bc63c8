/*
 * Carries one summary row: an id, name, value, percentage and Tipo string.
 */
namespace ALROREN.Model
{
    public class QuadroCedentesDTO
    {
        public int Id { get; set; }
        public string Nome { get; set; }
        public decimal Valor { get; set; }
        public decimal Percentual { get; set; }
        public string Tipo { get; set; }
    }
}
