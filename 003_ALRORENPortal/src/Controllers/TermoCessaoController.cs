/*
 * Serves the cession-term data screens: a grid listing, create and edit forms, and deletion. Index
 * sets create, update and delete flags from the access check, then builds grid rows from the
 * business layer's view listing. The POST actions check required fields and pass the converted
 * view model to DadosTermoCessaoNegocio. They answer with JSON on success, or with the
 * TermoCessaoForm view and its errors when validation or the business call fails. Exceptions are
 * caught and turned into JSON carrying the collected model errors.
 */
using ALROREN.Model.TermoCessao;
using EvraTix;
using ALROREN.Portal.Models;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Hosting;
using System.Web.Mvc;

namespace ALROREN.Portal.Controllers
{
    public class TermoCessaoController : BaseController
    {

        public ActionResult Index()
        {
            // All three flags use the same "GrupoEconomicoCedente" key and differ only in
            // permission type; the view reads them from ViewBag.
            ViewBag.Insert = Acesso.AcessoLiberado("GrupoEconomicoCedente", Atlas.Rec.Utils.PermissionType.Create);
            ViewBag.Update = Acesso.AcessoLiberado("GrupoEconomicoCedente", Atlas.Rec.Utils.PermissionType.Update);
            ViewBag.Delete = Acesso.AcessoLiberado("GrupoEconomicoCedente", Atlas.Rec.Utils.PermissionType.Delete);

            return View(ConsultarTodos());
        }

        public ActionResult CriarDadosTermoCessao()
        {
            return View(new DadosTermoCessaoVM());
        }

        /// <summary>
        /// ValidateInput(false) turns off ASP.NET request validation for this action, so posted
        /// fields may contain markup.
        /// </summary>
        [HttpPost, ValidateInput(false)]
        public ActionResult CriarDadosTermoCessao(DadosTermoCessaoVM model)
        {
            try
            {
                // A logo is required only on creation; editing keeps the stored image when none is
                // sent.
                if (model.Logo == null)
                {
                    AddModelError("", "Informe um logo");
                    return View("TermoCessaoForm", model);
                }


                if (model.Nome == null)
                {
                    AddModelError("", "Informe um Nome");
                    return View("TermoCessaoForm", model);
                }

                // Criar reports failure as a message string; a null or empty result means it
                // succeeded.
                var erro = new DadosTermoCessaoNegocio().Criar(model.ConverToModel());

                if (!string.IsNullOrEmpty(erro))
                {
                    AddModelError("", erro);
                    return View("TermoCessaoForm", model);
                }

                return Json(new { success = true, id = model.Id, errors = GetModelErrors() });
            }
            catch (Exception ex)
            {
                AddModelError(ex.Message, ex);
            }

            // Reached only after an exception; success is true only when GetModelErrors holds
            // nothing.
            return Json(new { success = !GetModelErrors().Any(), id = model.Id, errors = GetModelErrors() });
        }

        public ActionResult EditarDadosTermoCessao(int id)
        {
            using (var negocio = new DadosTermoCessaoNegocio())
            {
                var viewModel = negocio.ListarPorId(id);

                return View(new DadosTermoCessaoVM(viewModel));
            }

        }

        [HttpPost, ValidateInput(false)]
        public ActionResult EditarDadosTermoCessao(DadosTermoCessaoVM model)
        {
            try
            {
                if (model.Nome == null)
                {
                    AddModelError("", "Informe um Nome");
                    return View("TermoCessaoForm", model);
                }

                // With no new upload, the stored logo bytes are loaded first so the record's
                // current logo goes into the model passed to Atualizar.
                if (model.Logo == null)
                {
                    var termoCessao = new DadosTermoCessaoNegocio().ListarPorId(model.Id);
                    model.LogoBytes = termoCessao.Logo;
                }


                var erro = new DadosTermoCessaoNegocio().Atualizar(model.ConverToModel());

                if (!string.IsNullOrEmpty(erro))
                {
                    AddModelError("", erro);
                    return View("TermoCessaoForm", model);
                }

                return Json(new { success = true, id = model.Id, errors = GetModelErrors() });
            }
            catch (Exception ex)
            {
                AddModelError(ex.Message, ex);
            }
            return Json(new { success = !GetModelErrors().Any(), id = model.Id, errors = GetModelErrors() });
        }

        [HttpPost, ValidateInput(false)]
        public ActionResult RemoverDadosTermoCessao(int id)
        {
            try
            {
                // Any model-binding error stops the delete and is returned as an error.
                if (!ModelState.IsValid)
                    throw new Exception("ModelState Error.");

                using (var negocio = new DadosTermoCessaoNegocio())
                    negocio.Deletar(id);
            }
            catch (Exception ex)
            {
                AddModelError(ex.Message, ex);
            }

            // The response carries no success flag, so the caller tells success from an empty
            // errors list.
            return Json(new { id, errors = GetModelErrors() }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Maps each row from ListarView into a DadosTermoCessaoGrid for the Index view.
        /// </summary>
        private IEnumerable<DadosTermoCessaoGrid> ConsultarTodos()
            => new DadosTermoCessaoNegocio().ListarView().Select(x => new DadosTermoCessaoGrid(x));
    }
}
