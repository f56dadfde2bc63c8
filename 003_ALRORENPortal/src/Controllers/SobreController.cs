/*
 * Serves the About and announcement pages, redirecting any request without the nomeUsuarioLogado
 * cookie to the login action.
 */
using System.Web.Mvc;

namespace ALROREN.Portal.Controllers
{
    public class SobreController : Controller
    {
        // GET: Sobre
        public ActionResult Index()
        {
			if (Request.Cookies["nomeUsuarioLogado"] == null) {
				return RedirectToAction("Login", "Login");
			}
			return View();
        }
		
		// GET: Sobre/Anuncio
        public ActionResult Anuncio()
        {
			if (Request.Cookies["nomeUsuarioLogado"] == null) {
				return RedirectToAction("Login", "Login");
			}
			return View();
        }
    }
}
