/*
 * Wraps a single layout name; ProcessamentoCarteiraVM holds a sequence of these as its messages.
 */
namespace ALROREN.Model.ViewModel
{
    public class LayoutProcessamentoVM
    {
        public string Layout { get; set; }
    }
}
