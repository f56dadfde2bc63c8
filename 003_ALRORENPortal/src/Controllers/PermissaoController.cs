/*
 * Drives the permission registry screens: a list page, a grid partial, create and edit forms and a
 * delete action, each gated by RecAuthorize on CadastroPermissao and, for changes, on the matching
 * PermissionType. Insert, Update and Delete flags from Acesso.AcessoLiberado reach the views
 * through ViewBag. Every call to the business layer opens a fresh EvraTix.PermissaoNegocio in a
 * using block. The POST actions answer either with the form again as a partial view or with JSON
 * carrying sucess and message.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;
using ALROREN.Model;
using Atlas.Rec.Utils;
using ALROREN.Portal.Models;
using EnumStringValues;

namespace ALROREN.Portal.Controllers
{
    public class PermissaoController : BaseController
    {
        [RecAuthorize(RecurseNames.CadastroPermissao)]
        // GET: Permissao
        public ActionResult Index()
        {
            // The page requires only access to the resource; whether Create is granted is passed
            // on separately as ViewBag.Insert.
            this.ViewBag.Insert = Acesso.AcessoLiberado(RecurseNames.CadastroPermissao, PermissionType.Create);
            return View();
        }

        [RecAuthorize(RecurseNames.CadastroPermissao)]
        public ActionResult ConsultaPermissoes()
        {
            this.ViewBag.Update = Acesso.AcessoLiberado(RecurseNames.CadastroPermissao, PermissionType.Update);
            this.ViewBag.Delete = Acesso.AcessoLiberado(RecurseNames.CadastroPermissao, PermissionType.Delete);
            return PartialView("GridPermissoes", ConsultaPermissao());
        }

        [RecAuthorize(RecurseNames.CadastroPermissao, PermissionType.Create)]
        public ActionResult CriarPermissao()
        {
            this.ViewBag.Acessos = GetAcessos();
            return View(new ALROREN.Model.Permissao());
        }

        [HttpPost]
        [RecAuthorize(RecurseNames.CadastroPermissao, PermissionType.Create)]
        public ActionResult CriarPermissao(ALROREN.Model.Permissao model)
        {
            // Acessos is filled before any branch so a partial view returned with errors still has
            // the PermissionType choices.
            this.ViewBag.Acessos = GetAcessos();
            using (var pn = new EvraTix.PermissaoNegocio())
            {
                try
                {
                    if (!this.ModelState.IsValid)
                        return this.PartialView(model);

                    var result = pn.CriarPermissao(model);

                    // CriarPermissao reports a rejected record as a non-empty string, which is
                    // recorded as a model error with the form returned; null or empty means it was
                    // created and JSON success follows.
                    if (!String.IsNullOrEmpty(result))
                    {
                        this.AddModelError("", result);
                        return this.PartialView(model);
                    }                                        
                    return Json(new { sucess = true, message = ""});
                }
                catch (Exception ex)
                {
                    // Exceptions do not propagate: they become JSON with sucess false and the
                    // exception text appended to the message.
                    return Json(new { sucess = false, message = "Erro ao incluir segue exceção: " + ex.Message });
                }
            }
        }

        [RecAuthorize(RecurseNames.CadastroPermissao, PermissionType.Update)]
        public ActionResult EditarPermissao(int id)
        {
            this.ViewBag.Acessos = GetAcessos();
            return View(ConsultaPermissaoPorId(id));
        }

        [HttpPost]
        [RecAuthorize(RecurseNames.CadastroPermissao, PermissionType.Update)]
        public ActionResult EditarPermissao(ALROREN.Model.Permissao model)
        {
            this.ViewBag.Acessos = GetAcessos();
            using (var pn = new EvraTix.PermissaoNegocio())
            {
                try
                {
                    if (!this.ModelState.IsValid)
                        return this.PartialView(model);

                    // Same contract as creation: a non-empty string from AtualizarPermisssao means
                    // rejection with the form returned, empty or null means the update went
                    // through.
                    var result = pn.AtualizarPermisssao(model);

                    if (!String.IsNullOrEmpty(result))
                    {
                        this.AddModelError("", result);
                        return this.PartialView(model);
                    }

                    return Json(new { sucess = true, message = "" });
                }
                catch (Exception ex)
                {
                    return Json(new { sucess = false, message = "Erro ao atualizar segue exceção: " + ex.Message });
                }
            }
        }

        [HttpPost]
        [RecAuthorize(RecurseNames.CadastroPermissao, PermissionType.Delete)]
        public JsonResult DeletarPermissao(int id)
        {
            using (var pn = new EvraTix.PermissaoNegocio())
            {
                try
                {
                    // Only the id is used; any failure from DeletarPermissaoPorId reaches the
                    // caller solely through the JSON message.
                    pn.DeletarPermissaoPorId(id);
                    return Json(new { sucess = true, message = "" });
                }
                catch (Exception ex)
                {
                    return Json(new { sucess = false, message = "Erro ao excluir segue exceção: " + ex.Message});
                }
            }
        }

        private IEnumerable<ALROREN.Model.Permissao> ConsultaPermissao()
        {
            using (var pn = new EvraTix.PermissaoNegocio())
            {
                return pn.ListarTodasPermissoes();
            }
        }

        private ALROREN.Model.Permissao ConsultaPermissaoPorId(int id)
        {
            using (var pn = new EvraTix.PermissaoNegocio())
            {
                return pn.ListarPermissaoPorId(id);
            }
        }

        private Dictionary<int, string> GetAcessos()
        {
            // Each PermissionType value's integer becomes a key mapped to its EnumStringValues
            // string; the indexer assignment means two members sharing one integer leave a single
            // entry instead of throwing.
            var acessos = new Dictionary<int, string>();
            var values = Enum.GetValues(typeof(PermissionType));
            foreach (PermissionType v in values)
            {
                acessos[(int)v] = v.GetStringValue();
            }

            return acessos;
        }
    }
}
