/*
 * Registers MVC's HandleErrorAttribute as a global filter, so it applies to every controller
 * action.
 */
using System.Web.Mvc;

namespace ALROREN.Portal
{
    public class FilterConfig
    {
        public static void RegisterGlobalFilters(GlobalFilterCollection filters)
        {
            filters.Add(new HandleErrorAttribute());
        }
    }
}
