/*
 * Serves the screens for parameter records keyed by CNPJ: a list page, create and edit forms, and
 * a POST delete action that answers in JSON. Each action opens its own DadosParametrosNegocio in a
 * using block, so the business object lives for that one call only. Records are converted from
 * DadosParametros to DadosParametrosVM on the way out and back through ConverToModel on the way
 * in.
 */
using ALROREN.Model;
using System.Web.Mvc;
using ALROREN.Portal.Models;
using Atlas.Rec.Utils;
using System.Collections.Generic;
using System;
using EvraTix;

namespace ALROREN.Portal.Controllers
{
    public class ConfiguracoesController : BaseController
    {
        #region DadosParametros
        [RecAuthorize(RecurseNames.Configuracoes)]
        public ActionResult DadosParametros()
        {
            // Each stored record is wrapped in a DadosParametrosVM in the order Listar returns; an
            // empty list gives the view an empty model.
            var model = new List<DadosParametrosVM>();
            List<DadosParametros> list;

            using (DadosParametrosNegocio bnDadosParametros = new DadosParametrosNegocio())
            {
                list = bnDadosParametros.Listar();
                list.ForEach(m =>
                {
                    model.Add(new DadosParametrosVM(m));
                });
            }

            return View(model);
        }

        public ActionResult CriarDadosParametros()
        {
            return View();
        }

        [RecAuthorize(RecurseNames.Configuracoes)]
        [ValidateInput(false)]
        [HttpPost]
        public ActionResult CriarDadosParametros([Bind] DadosParametrosVM model)
        {
            try
            {
                // An invalid model becomes an exception so it takes the same path as a failure
                // inside Criar: the message is recorded through AddModelError instead of reaching
                // the user as an error page.
                if (!ModelState.IsValid)
                    throw new Exception("ModelState Error.");

                using (DadosParametrosNegocio bnDadosParametros = new DadosParametrosNegocio())
                {
                    bnDadosParametros.Criar(model.ConverToModel());
                }
            }
            catch (Exception ex)
            {
                this.AddModelError(ex.Message, ex);
            }

            // Success and failure both end in a redirect to the list, so the form is not shown
            // again with the posted values.
            return RedirectToAction("DadosParametros");
        }

        public ActionResult EditarDadosParametros(string cnpj)
        {            
            DadosParametros dadosParametros = null;
            DadosParametrosVM model;

            using(DadosParametrosNegocio bn = new DadosParametrosNegocio())
            {
                dadosParametros = bn.GetDadosParametrosByCnpj(cnpj);
            }

            model = new DadosParametrosVM(dadosParametros);
            return View(model);
        }

        [RecAuthorize(RecurseNames.Configuracoes)]
        [ValidateInput(false)]
        [HttpPost]
        public ActionResult EditarDadosParametros(DadosParametrosVM model)
        {
            try
            {
                if (!ModelState.IsValid)
                    throw new Exception("ModelState Error.");

                using (DadosParametrosNegocio bnDadosParametros = new DadosParametrosNegocio())
                {
                    // Atualizar receives the converted model; as in creation, any error is only
                    // recorded and the user is sent back to the list.
                    bnDadosParametros.Atualizar(model.ConverToModel());
                }
            }
            catch (Exception ex)
            {
                this.AddModelError(ex.Message, ex);                
            }

            return RedirectToAction("DadosParametros"); 
        }

        [RecAuthorize(RecurseNames.Configuracoes)]
        [HttpPost]
        public JsonResult DeletarDadosParametros(string cnpj)
        {
            try
            {
                if (!ModelState.IsValid)
                    throw new Exception("ModelState Error.");

                using (DadosParametrosNegocio bnDadosParametros = new DadosParametrosNegocio())
                {
                    bnDadosParametros.Deletar(cnpj);
                }
            }
            catch (Exception ex)
            {
                this.AddModelError(ex.Message, ex);
            }

            // The response echoes the requested cnpj as id and carries, as message, whatever
            // GetModelErrors returns after any error recorded in the catch above.
            return Json(new { id = cnpj, message = GetModelErrors()}, JsonRequestBehavior.AllowGet);
        }
        #endregion
    }
}
