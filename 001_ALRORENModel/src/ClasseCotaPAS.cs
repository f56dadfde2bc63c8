/*
 * Plain holder for a client quota class: client id, name, document, description and class type,
 * with no table mapping.
 */
namespace ALROREN.Model
{
    public class ClasseCotaPAS
    {
        public int IdCliente { get; set; }
        public string Nome { get; set; }
        public string Cpfcnpj { get; set; }
        public string Descricao { get; set; }
        public string TipoClase { get; set; }
    }
}
