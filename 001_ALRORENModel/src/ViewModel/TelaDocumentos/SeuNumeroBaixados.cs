/*
 * Single-property holder for one Descricao string, with no logic.
 */
namespace ALROREN.Model.ViewModel.TelaDocumentos
{
    public class SeuNumeroBaixados
    {
        public string Descricao { get; set; }
    }
}
