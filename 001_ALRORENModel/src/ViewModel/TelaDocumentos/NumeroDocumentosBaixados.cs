/*
 * Carries one Descricao string per instance and nothing else.
 */
namespace ALROREN.Model.ViewModel.TelaDocumentos
{
    public class NumeroDocumentosBaixados
    {
        public string Descricao { get; set; }
    }
}
