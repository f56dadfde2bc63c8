/*
 * Renders the error pages: each action fills ViewBag with a status value, a title and usually a
 * message, then renders the shared GenericErrorView, except InternalServerError, which renders its
 * own Erro500 view.
 */
using System;
using System.Web;
using System.Web.Mvc;

namespace ALROREN.Portal.Controllers
{
    [HandleError()]
    public class ErrorController : Controller
    {
        public ActionResult Index()
        {
            ViewBag.HttpCode = 500;
            ViewBag.Message = "Something went wrong. We apologize.";
            ViewBag.Title = "Unknow error";

            return View("GenericErrorView");
        }

        public ActionResult Unauthorized()
        {
            // HttpCode holds text here but a number in the other actions, so GenericErrorView has
            // to display it without assuming an integer.
            ViewBag.HttpCode = "Não autorizado";
            ViewBag.Title = "Usuário sem perfil de acesso a esse recurso";
            ViewBag.Message = "Por favor entre em contato com o administrador do sistema.";

            return View("GenericErrorView");
        }

        public ActionResult NotFound()
        {
            ViewBag.HttpCode = 404;
            ViewBag.Title = "Not Found";
            ViewBag.Message = "The resource you are looking for was not found here. We apologize.";

            Exception exception = Server.GetLastError();

            return View("GenericErrorView");
        }

        public ActionResult InternalServerError()
        {
            ViewBag.HttpCode = 500;
            ViewBag.Title = "Internal Server Error";
            // No Message is set on this path, so Erro500 must cope with it being absent.
            return View("Erro500");
        }

    }
}
