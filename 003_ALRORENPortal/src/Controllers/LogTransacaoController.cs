/*
 * Lists transaction logs: Index renders the page and Consulta returns the grid partial for the
 * logs between two dates. Each lookup opens its own LogTransacaoNegocio inside a using block, so
 * it is disposed once the query returns.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;
using EvraTix;
using Atlas.Rec.Utils;
using ALROREN.Portal.Models;
using ALROREN.Model;

namespace ALROREN.Portal.Controllers
{
    public class LogTransacaoController : BaseController
    {
        #region Consulta
        [RecAuthorize("LogTransacao", PermissionType.LIST)]
        public ActionResult Index()
        {
            return View();
        }

        [RecAuthorize("LogTransacao", PermissionType.LIST)]
        public ActionResult Consulta(DateTime dataInicial, DateTime dataFinal)
        {
            // Both dates come from model binding and are passed through unchanged, with no range
            // check here.
            var consulta = ConsultaLista(dataInicial, dataFinal);

            return PartialView("_GridLogs", consulta);
        }

        #endregion

        #region Métodos Privados

        private IEnumerable<LogTransacao> ConsultaLista(DateTime dataInicial, DateTime dataFinal)
        {
            using (var negocio = new LogTransacaoNegocio())
            {
                return negocio.ConsultaPorData(dataInicial, dataFinal);
            }
        }

        /// <summary>
        /// Looks up a single log by its id string through ListarPorGuid.
        /// </summary>
        private LogTransacao ConsultaPorId(string id)
        {
            using (var negocio = new LogTransacaoNegocio())
            {
                return negocio.ListarPorGuid(id);
            }
        }

        #endregion
    }
}
