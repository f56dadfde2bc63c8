/*
 * Holds four string fields for one client: code, type, name and CnpjCPF.
 */
namespace ALROREN.Model
{
    public class ECDClientModel
    {
        public string CodCliente { get; set; }

        public string Tipo { get; set; }

        public string Nome { get; set; }

        public string CnpjCPF { get; set; }
    }
}
