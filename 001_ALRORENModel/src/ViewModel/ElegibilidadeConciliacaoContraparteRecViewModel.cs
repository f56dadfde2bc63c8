/*
 * Carries only a Status string, the single value this view model holds.
 */
namespace ALROREN.Model.ViewModel
{
    public class ElegibilidadeConciliacaoContraparteRecViewModel
    {
        public string Status { get; set; }
    }
}
