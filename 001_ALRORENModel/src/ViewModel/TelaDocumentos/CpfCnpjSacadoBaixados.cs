/*
 * Wraps a single Descricao string, one value per instance, with no logic.
 */
namespace ALROREN.Model.ViewModel.TelaDocumentos
{
    public class CpfCnpjSacadoBaixados
    {
        public string Descricao { get; set; }
    }
}
