/*
 * Report row for PDD concentration: id, name, CNPJ, title type, value and percentage, with the PDD
 * range label and its De and Ate bounds held as strings.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace ALROREN.Model
{
    public class QuadroConcentracaoPDDDTO
    {
        public int Id { get; set; }
        public string Nome { get; set; }
        public string Cnpj { get; set; }
        public string TipoTitulo { get; set; }
        public decimal Valor { get; set; }
        public decimal Percentual { get; set; }
        public string FaixaPDD { get; set; }
        public string De { get; set; }
        public string Ate { get; set; }
    }
}
