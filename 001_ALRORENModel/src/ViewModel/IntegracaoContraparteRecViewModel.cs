/*
 * Carries only an IdHeader, the single value this view model holds.
 */
namespace ALROREN.Model.ViewModel
{
    public class IntegracaoContraparteRecViewModel
    {
        public int IdHeader { get; set; }
    }
}
