/*
 * Serves the screens that list, create, edit and delete GrupoEconomicoCedente records, gating each
 * action with RecAuthorize and handing the work to GrupoEconomicoCedenteNegocio. The POST actions
 * share one pattern: an invalid ModelState or a non-empty error string from the business call
 * re-renders the GrupoForm view, while success or a caught exception ends in a JSON object built
 * from GetModelErrors. Each call creates a fresh GrupoEconomicoCedenteNegocio, so the controller
 * holds no state between requests.
 */
using ALROREN.Model;
using EvraTix;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using System.Web.Mvc.Filters;

namespace ALROREN.Portal.Controllers
{
    public class GrupoEconomicoCedenteController : BaseController
    {
        [Fitros.RecAuthorize("GrupoEconomicoCedente", Atlas.Rec.Utils.PermissionType.Read)]
        public ActionResult Index()
        {
            // Each flag is checked against its own permission, so the Index view learns separately
            // whether the user may insert, update or delete, apart from the Read check on the
            // action itself.
            ViewBag.Insert = Acesso.AcessoLiberado("GrupoEconomicoCedente", Atlas.Rec.Utils.PermissionType.Create);
            ViewBag.Update = Acesso.AcessoLiberado("GrupoEconomicoCedente", Atlas.Rec.Utils.PermissionType.Update);
            ViewBag.Delete = Acesso.AcessoLiberado("GrupoEconomicoCedente", Atlas.Rec.Utils.PermissionType.Delete);

            return View(ConsultarTodos());
        }

        [Fitros.RecAuthorize("GrupoEconomicoCedente", Atlas.Rec.Utils.PermissionType.Create)]
        public ActionResult CriarGrupo()
        {
            // The blank form model starts with Guid.Empty; the POST reply echoes model.Guid, so
            // the client receives whatever value it holds after Criar.
            return View(new GrupoEconomicoCedente() { Guid = Guid.Empty });
        }

        [HttpPost]
        [Fitros.RecAuthorize("GrupoEconomicoCedente", Atlas.Rec.Utils.PermissionType.Create)]
        [ValidateInput(false)]
        public ActionResult CriarGrupo([Bind] GrupoEconomicoCedente model)
        {
            try
            {
                if (!ModelState.IsValid)
                    return View("GrupoForm", model);

                // Criar reports business failures as a string rather than an exception; null or
                // empty means the record was accepted.
                var erro = new GrupoEconomicoCedenteNegocio().Criar(model);

                if (!string.IsNullOrEmpty(erro))
                {
                    AddModelError("", erro);
                    return View("GrupoForm", model);
                }

                return Json(new { success = true, guid = model.Guid.ToString(), errors = GetModelErrors() });
            }
            catch (Exception e)
            {
                // The exception becomes a model error, so the JSON below reports success false
                // because GetModelErrors then has entries.
                AddModelError(e.Message, e, false);
            }

            return Json(new { success = !GetModelErrors().Any(), guid = model.Guid.ToString(), errors = GetModelErrors() });
        }

        [Fitros.RecAuthorize("GrupoEconomicoCedente", Atlas.Rec.Utils.PermissionType.Update)]
        public ActionResult EditarGrupo(string guid)
        {
            return View(ConsultaPorId(guid));
        }

        [HttpPost]
        [Fitros.RecAuthorize("GrupoEconomicoCedente", Atlas.Rec.Utils.PermissionType.Update)]
        [ValidateInput(false)]
        public ActionResult EditarGrupo([Bind] GrupoEconomicoCedente model)
        {
            try
            {
                if (!ModelState.IsValid)
                {
                    return View("GrupoForm", model);
                }

                // Unlike CriarGrupo, a successful update does not return inside the try; it falls
                // through to the shared JSON reply below.
                var erro = new GrupoEconomicoCedenteNegocio().Atualizar(model);

                if (!string.IsNullOrEmpty(erro))
                {
                    AddModelError("", erro);
                    return View("GrupoForm", model);
                }
            }
            catch (Exception e)
            {
                AddModelError(e.Message, e, false);
            }

            return Json(new { success = !GetModelErrors().Any(), guid = model.Guid.ToString(), errors = GetModelErrors() });
        }

        [HttpPost]
        [Fitros.RecAuthorize("GrupoEconomicoCedente", Atlas.Rec.Utils.PermissionType.Delete)]
        public JsonResult DeletarGrupo(int id)
        {
            try
            {
                // An invalid ModelState is raised as an exception so it goes through the same
                // catch and shows up in the errors list of the reply.
                if (!ModelState.IsValid)
                    throw new Exception("ModelState Error.");

                new GrupoEconomicoCedenteNegocio().Deletar(id);
            }
            catch (Exception e)
            {
                AddModelError(e.Message, e, false);
            }

            // The id is echoed next to the collected errors; an empty errors list means Deletar
            // completed without throwing.
            return Json(new { id, errors = GetModelErrors() }, JsonRequestBehavior.AllowGet);
        }

        #region [ Métodos Privados ]

        List<GrupoEconomicoCedente> ConsultarTodos()
        {
            return new GrupoEconomicoCedenteNegocio().ListarTodos().ToList();
        }

        GrupoEconomicoCedente ConsultaPorId(string guid)
        {
            return new GrupoEconomicoCedenteNegocio().ListarPorId(guid);
        }

        #endregion
    }
}
