/*
 * Lets users browse the system log. Index opens the page with an empty filter, ConsultarLogs
 * returns the filtered grid as a partial view, and Detalhes and BuscarPorGuid show one entry by
 * numeric id or by Guid. When an entry cannot be shown, the detail actions put a message in
 * TempData["Erro"] and redirect to Index, so the message survives the redirect.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Web;
using System.Web.Mvc;
using ALROREN.Model;
using ALROREN.Model.ViewModels;
using EvraTix;

namespace ALROREN.Portal.Controllers
{
    public class LogSistemaController: BaseController
    {
        [RecAuthorize("LogSistema")]
        public ActionResult Index()
        {
            LogSistemaViewModel model = new LogSistemaViewModel() { Filtro = new LogSistemaFiltroViewModel() };
            
            return View(model);
        }

        [HttpPost]
        [RecAuthorize("LogSistema")]
        public ActionResult ConsultarLogs(LogSistemaFiltroViewModel filtro)
        {
            using (var negocio = new LogSistemaNegocio())
            {
                // Converter strings para DateTime antes de consultar
                if (!string.IsNullOrWhiteSpace(filtro.DataInicialString))
                {
                    DateTime dataInicial;
                    // Only exact yyyy-MM-dd text is accepted, and it is parsed the same way under
                    // any culture. Blank or unparseable text leaves DataInicial with whatever
                    // value model binding gave it.
                    if (DateTime.TryParseExact(filtro.DataInicialString, "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out dataInicial))
                    {
                        filtro.DataInicial = dataInicial;
                    }
                }
                
                if (!string.IsNullOrWhiteSpace(filtro.DataFinalString))
                {
                    DateTime dataFinal;
                    // The end date follows the same rule: text that fails to parse leaves
                    // DataFinal unchanged.
                    if (DateTime.TryParseExact(filtro.DataFinalString, "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out dataFinal))
                    {
                        filtro.DataFinal = dataFinal;
                    }
                }

                // The filter is passed on with both date bounds already set, so
                // ConsultarComFiltros works on DateTime values only.
                List<LogSistema> list = negocio.ConsultarComFiltros(filtro);
                return PartialView("_GridLogs", list);
            }
        }

        [RecAuthorize("LogSistema")]
        public ActionResult Detalhes(int id)
        {
            using (var negocio = new LogSistemaNegocio())
            {
                var log = negocio.ListarPorId(id);
                if (log == null)
                {
                    TempData["Erro"] = "Log não encontrado";
                    return RedirectToAction("Index");
                }
                return View(log);
            }
        }

        [RecAuthorize("LogSistema")]
        public ActionResult BuscarPorGuid(string guid)
        {
            // A blank Guid is rejected before any lookup is attempted.
            if (string.IsNullOrWhiteSpace(guid))
            {
                TempData["Erro"] = "GUID não informado";
                return RedirectToAction("Index");
            }

            using (var negocio = new LogSistemaNegocio())
            {
                // Any exception from the lookup is turned into one generic message and a redirect,
                // never an error page.
                try
                {
                    var log = negocio.ListarPorGuid(guid);
                    if (log == null)
                    {
                        TempData["Erro"] = "Log não encontrado para o GUID informado";
                        return RedirectToAction("Index");
                    }
                    // Reuses the Detalhes view, so both lookups render the same page.
                    return View("Detalhes", log);
                }
                catch (Exception)
                {
                    TempData["Erro"] = "GUID inválido ou log não encontrado";
                    return RedirectToAction("Index");
                }
            }
        }
    }
}
