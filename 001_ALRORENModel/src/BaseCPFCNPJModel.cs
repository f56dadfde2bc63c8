/*
 * Entity for a BaseCPFCNPJ row: a document number with a name, a root, separate CPF and CNPJ
 * columns and a nullable type code.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace ALROREN.Model
{
    [Table("BaseCPFCNPJ")]
    public class BaseCPFCNPJModel : BaseModel
    {
        public string CpfCnpj { get; set; }
        public string Nome { get; set; }
        public string Raiz { get; set; }
        public string Cpf { get; set; }
        public string Cnpj { get; set; }
        public int? Tipo { get; set; }
    }
}
