/*
 * Handles two POST actions of the dashboard's Conciliacao screen; each reads the ClienteControle
 * app setting and passes it, with the request parameters, to a new ConciliacaoNegocio.
 * ConsultaConciliacao renders the returned list into the _GridConciliacao partial, while
 * AcatarValoresExternos applies the submitted documentos and reports only success or failure as
 * JSON.
 */
using Atlas.Rec.Utils;
using AtlasRec.Negocio.Helpers;
using ALROREN.Model;
using ALROREN.Model.ViewModel;
using EvraTix;
using System;
using System.Web;
using System.Web.Mvc;

namespace ALROREN.Portal.Controllers
{
    public partial class DashBoardController : BaseController
    {
     
        [HttpPost]
        public ActionResult ConsultaConciliacao(int idCarteira, DateTime dataConsulta, string margemVl, string margemTx, string chave, int apenasDivergentes, bool simples = false)
        {
            // The Insert permission for Conciliacao goes into ViewBag so the partial can read it,
            // so it has to be set before PartialView renders.
            ViewBag.Insert = Acesso.AcessoLiberado("Conciliacao", PermissionType.Insert);

            var clienteControle = AppSettingsProvider.Get("ClienteControle");
            var listaConciliacaoVM = new ConciliacaoNegocio().ListarDadosConciliacao(idCarteira, dataConsulta, clienteControle, margemVl, margemTx, chave, apenasDivergentes, simples);
            return PartialView("_GridConciliacao", listaConciliacaoVM);
        }

        [HttpPost]
        public JsonResult AcatarValoresExternos(int idCarteira, DateTime dataConsulta, string margemVl, string margemTx, string documentos)
        {
            try
            {

                var clienteControle = AppSettingsProvider.Get("ClienteControle");
                new ConciliacaoNegocio().AcatarValoresExterno(idCarteira, dataConsulta, clienteControle, margemVl, margemTx, documentos);

                return Json(new JsonResponse<bool>(true));
            }
            catch (Exception)
            {
                // Any exception is caught here and the client gets only false, so the error
                // details are lost.
                return Json(new JsonResponse<bool>(false));
            }
        }
    }
}
