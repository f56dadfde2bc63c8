/*
 * Manages eligibility exceptions for a portfolio: it lists them in a grid, shows the create and
 * edit forms, and saves a new one. Each action first looks up the portfolio, by numeric id or by
 * guid, and fills ViewBag with its id, its guid, the base period and the cedente and sacado lists
 * that the form needs. The create POST resolves the chosen party from Tipo, copies its name and
 * CPF/CNPJ into the model, assigns a new Guid and hands the model to
 * CarteiraExcecaoElegibilidadeNegocio. A non-empty result re-renders the form, while exceptions
 * and success both answer with JSON.
 */
using Atlas.Rec.Utils;
using ALROREN.Model;
using ALROREN.Model.Cedente;
using ALROREN.Model.Sacado;
using EvraTix;
using System;
using System.Collections.Generic;
using System.Web.Mvc;
using System.Data;
using System.Web.UI.WebControls;
using DataTable = System.Data.DataTable;
using System.Dynamic;

namespace ALROREN.Portal.Controllers
{
    public partial class CadastroController : BaseController
    {
        #region Excecao

        /// <summary>
        /// Returns the partial grid of a portfolio's exceptions, found by numeric id;
        /// ViewBag.GuidCarteira gives the grid the portfolio's guid as well.
        /// </summary>
        [HttpPost]
        public ActionResult ConsultaExcecao(int idCarteira)
        {
            using (CarteiraNegocio carteiraNegocio = new CarteiraNegocio())
            {
                var carteira = carteiraNegocio.GetCarteiraById(idCarteira);
                ViewBag.GuidCarteira = carteira.Guid;

                var tipoExcecoes = ConsultaExcecaoPorCarteira(idCarteira);
                return View("_GridExcecao", tipoExcecoes);
            }
        }

        /// <summary>
        /// The GET form receives the portfolio guid as a string and seeds the new model with the
        /// numeric IdCarteira, which the POST then uses for its lookup.
        /// </summary>
        [RecAuthorize("CadastroCarteira", PermissionType.Create)]
        public ActionResult CriarExcecao(string idCarteira)
        {
            using (CarteiraNegocio carteiraNegocio = new CarteiraNegocio())
            {
                var carteira = carteiraNegocio.GetCarteiraByGuid(idCarteira);
                ViewBag.IdCarteira = carteira.Id;
                ViewBag.GuidCarteira = carteira.Guid;
                ViewBag.BasePeriodo = GetBasePeriodo();
                ViewBag.Cedentes = ConsultaCedentes();
                ViewBag.Sacados = ConsultaSacados();
                return View(new ALROREN.Model.CarteiraExcecaoElegibilidade() { IdCarteira = carteira.Id});
            }
        }

        /// <summary>
        /// ValidateInput(false) switches off ASP.NET request validation for this post, so
        /// markup-like text reaches the model as typed.
        /// </summary>
        [HttpPost]
        [ValidateInput(false)]
        [RecAuthorize("CadastroCarteira", PermissionType.Create)]
        public ActionResult CriarExcecao([Bind] ALROREN.Model.CarteiraExcecaoElegibilidade model)
        {
            try
            {
                using (CarteiraNegocio carteiraNegocio = new CarteiraNegocio())
                {
                    var carteira = carteiraNegocio.GetCarteiraById(model.IdCarteira);
                    ViewBag.IdCarteira = carteira.Id;
                    ViewBag.GuidCarteira = carteira.Guid;
                    ViewBag.BasePeriodo = GetBasePeriodo();
                }

                // Only the exact string "Cedente" selects this branch; any other Tipo, including
                // null, is handled as a sacado.
                if (model.Tipo == "Cedente")
                {
                    // Removes the ModelState entry for the unused sacado field, so that field does
                    // not count as a model error.
                    ModelState.Remove("IdSacado");
                    var cedente = ConsultaCedentesPorId(model.IdCedente);
                    model.Cedente = true;
                    // IdCadastro holds the chosen party's id, and the Cedente flag tells whether
                    // it refers to a cedente or a sacado.
                    model.IdCadastro = model.IdCedente;
                    model.Nome = cedente.Nome;
                    model.CpfCnpj = cedente.CpfCnpj;
                }
                else
                {
                    ModelState.Remove("IdCedente");
                    var sacado = ConsultaSacadosPorId(model.IdSacado);
                    model.Cedente = false;
                    model.IdCadastro = model.IdSacado;
                    model.Nome = sacado.Nome;
                    model.CpfCnpj = sacado.CpfCnpj;
                }

                var negocio = new CarteiraExcecaoElegibilidadeNegocio();
                // The Guid is created before saving so that both JSON replies can return it as Id.
                model.Guid = Guid.NewGuid();
                var resultado = negocio.Criar(model);
                // Criar reports a rejection as a non-empty message rather than throwing; the lists
                // are reloaded and "ExcecaoForm" is shown again with that message as a model
                // error.
                if (!string.IsNullOrEmpty(resultado))
                {
                    ViewBag.Cedentes = ConsultaCedentes();
                    ViewBag.Sacados = ConsultaSacados();
                    ViewBag.BasePeriodo = GetBasePeriodo();
                    AddModelError("", resultado);
                    return View("ExcecaoForm", model);
                }
            }
            catch (Exception ex)
            {
                // Any exception, for example from a lookup or from Criar, is answered as JSON with
                // Success false and the collected model errors.
                ViewBag.BasePeriodo = GetBasePeriodo();
                ViewBag.Cedentes = ConsultaCedentes();
                ViewBag.Sacados = ConsultaSacados();
                AddModelError(ex.Message, ex, false);
                return Json(new { Success = false, Id = model.Guid.ToString(), Messages = GetModelErrors() });
            }
            // The success reply returns the new Guid so the client can refer to the created
            // exception.
            return Json(new { Success = true, Id = model.Guid.ToString(), Messages = GetModelErrors() });
        }

        /// <summary>
        /// Loads the exception by guid, then loads its portfolio through the stored IdCarteira, and
        /// fills ViewBag the same way the create form does.
        /// </summary>
        [RecAuthorize("CadastroCarteira", PermissionType.Update)]
        public ActionResult EditarExcecao(string guid)
        {
            using (CarteiraNegocio carteiraNegocio = new CarteiraNegocio())
            using (var excecaoNegocio = new CarteiraExcecaoElegibilidadeNegocio())
            {
                var excecao = excecaoNegocio.ConsultaPorGuid(guid);
                var carteira = carteiraNegocio.GetCarteiraById(excecao.IdCarteira);
                ViewBag.IdCarteira = carteira.Id;
                ViewBag.GuidCarteira = carteira.Guid;
                ViewBag.BasePeriodo = GetBasePeriodo();
                ViewBag.Cedentes = ConsultaCedentes();
                ViewBag.Sacados = ConsultaSacados();
                return View(excecao);
            }
        }

        #endregion
    }
}
