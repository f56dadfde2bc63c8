/*
 * Handles a portfolio's eligibility screens: saving edits to an eligibility exception for either a
 * cedente or a sacado, deleting exceptions, and listing and creating eligibility algorithms. A
 * posted action first calls the business layer. If that call returns a non-empty string, the
 * action treats it as a validation message and re-renders the form. Otherwise it answers with JSON
 * holding a success flag, the record's Guid and the collected model errors. Each private helper
 * creates its own business object per call to load the cedentes, sacados, exceptions or saved
 * queries the forms need.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using ALROREN.Model;
using ALROREN.Model.Cedente;
using ALROREN.Model.Sacado;
using EvraTix;
using Newtonsoft.Json;
using Atlas.Rec.Utils;
using System.Linq.Expressions;
using System.IO;
using System.IO.Compression;

namespace ALROREN.Portal.Controllers
{
    public partial class CadastroController : BaseController
    {
        #region Carteira

        [HttpPost]
        [ValidateInput(false)]
        [RecAuthorize("CadastroCarteira", PermissionType.Write)]
        public ActionResult EditarExcecao(CarteiraExcecaoElegibilidade model)
        {
            try
            {
                using (var _carteiraNegocio = new CarteiraNegocio())
                {
                    // The portfolio is loaded only to put its Id and Guid in ViewBag for the form.
                    var carteira = _carteiraNegocio.GetCarteiraById(model.IdCarteira);

                    ViewBag.IdCarteira = carteira.Id;
                    ViewBag.GuidCarteira = carteira.Guid;
                    ViewBag.BasePeriodo = GetBasePeriodo();
                    ViewBag.Cedentes = ConsultaCedentes();
                    ViewBag.Sacados = ConsultaSacados();
                }

                // Only the exact value "Cedente" selects the cedente branch; any other Tipo, null
                // included, is handled as a sacado.
                if (model.Tipo == "Cedente")
                {
                    // Removes validation state for the sacado id, which a cedente exception does
                    // not use, so it cannot fail the model.
                    ModelState.Remove("IdSacado");

                    var cedente = ConsultaCedentesPorId(model.IdCedente);

                    model.Cedente = true;
                    // IdCadastro stores the chosen party's id, and the Cedente flag records which
                    // kind of party it points to.
                    model.IdCadastro = model.IdCedente;
                    model.Nome = cedente.Nome;
                    model.CpfCnpj = cedente.CpfCnpj;
                }
                else
                {
                    // Same as the cedente branch, but discards validation state for the cedente id
                    // instead.
                    ModelState.Remove("IdCedente");

                    var sacado = ConsultaSacadosPorId(model.IdSacado);

                    model.Cedente = false;
                    model.IdCadastro = model.IdSacado;
                    model.Nome = sacado.Nome;
                    model.CpfCnpj = sacado.CpfCnpj;
                }

                var _negocio = new CarteiraExcecaoElegibilidadeNegocio();
                // A fresh Guid is set on every edit before Atualizar, and that new value is the
                // one returned in the JSON.
                model.Guid = Guid.NewGuid();
                var retorno = _negocio.Atualizar(model);

                // A non-empty string from Atualizar is a message for the user, shown as a model
                // error on the ExcecaoForm view.
                if (!string.IsNullOrEmpty(retorno))
                {
                    ViewBag.BasePeriodo = GetBasePeriodo();
                    ViewBag.Cedentes = ConsultaCedentes();
                    ViewBag.Sacados = ConsultaSacados();
                    AddModelError("", retorno);
                    return View("ExcecaoForm", model);
                }
            }
            catch (Exception ex)
            {
                ViewBag.BasePeriodo = GetBasePeriodo();
                ViewBag.Cedentes = ConsultaCedentes();
                ViewBag.Sacados = ConsultaSacados();
                // The exception is recorded as a model error, so GetModelErrors includes it in the
                // failure JSON.
                AddModelError(ex.Message, ex, false);
                return Json(new { success = false, Guid = model.Guid.ToString(), errors = GetModelErrors() });
            }
            return Json(new { success = true,  Guid = model.Guid.ToString(), errors = GetModelErrors() });
        }

        [HttpPost]
        [RecAuthorize("CadastroCarteira", PermissionType.Delete)]
        public JsonResult DeletarExcecao(int id)
        {
            try
            {
                // Turns an invalid ModelState, for example a missing or non-numeric id, into an
                // exception so it reaches the failure JSON below.
                if (!ModelState.IsValid) throw new Exception("ModelState Error.");

                using (var _negocio = new CarteiraExcecaoElegibilidadeNegocio())
                {
                    _negocio.Excluir(id);
                }
                return Json(new { success = true }, JsonRequestBehavior.AllowGet);
            }
            catch (Exception ex)
            {
                // The client receives success false and a message made of fixed Portuguese text
                // followed by the exception's message.
                return Json(new { success = false, msg = "Erro ao excluir, segue exceção: " + ex.Message }, JsonRequestBehavior.AllowGet);
            }
        }

        private IEnumerable<CedenteModel> ConsultaCedentes()
        {
            return new CedenteNegocio().ConsultaTodos();
        }

        private CedenteModel ConsultaCedentesPorId(int id)
        {
            // Returns the first cedente whose Id equals the given id.
            return new CedenteNegocio().ListarPrimeiroPor(x => x.Id == id);
        }

        private IEnumerable<SacadoModel> ConsultaSacados()
        {
            return new SacadoNegocio().ConsultaTodosSacados();
        }

        private SacadoModel ConsultaSacadosPorId(int id)
        {
            return new SacadoNegocio().ListarPrimeiroPor(x => x.Id == id);
        }

        private IEnumerable<CarteiraExcecaoElegibilidade> ConsultaExcecaoPorCarteira(int idCarteira)
        {
            // Loads all eligibility exceptions registered for the given portfolio id.
            return new CarteiraExcecaoElegibilidadeNegocio().ConsultaPorIdCarteira(idCarteira);
        }

        private CarteiraExcecaoElegibilidade ConsultaExcecaoPorId(String guid)
        {
            return new CarteiraExcecaoElegibilidadeNegocio().ConsultaPorGuid(guid);
        }

        #endregion Carteira



        [HttpPost]
        public ActionResult ConsultaAlgoritmos(int idCarteira)
        {
            // Renders the _GridAlgoritmos grid with the portfolio's algorithms, passing the
            // UsuarioSat result as ConsultaVisivel.
            using (var _negocio = new CarteiraAlgoritmosElegibilidadeNegocio())
            {
                IEnumerable<CarteiraAlgoritmosElegibilidade> itens = _negocio.ConsultaPorIdCarteira(idCarteira);
                ViewBag.ConsultaVisivel = UsuarioSat();
                return View("_GridAlgoritmos", itens);
            }
        }

        /// <summary>
        /// Opens the form with an empty algorithm already bound to the portfolio's Id, plus the
        /// saved queries to choose from.
        /// </summary>
        [RecAuthorize("CadastroCarteira", PermissionType.Create)]
        public ActionResult CriarAlgoritmos(int idCarteira)
        {
          
            using (var _carteiraNegocio = new CarteiraNegocio())
            {
                var carteira = _carteiraNegocio.GetCarteiraById(idCarteira);
               
               
                ViewBag.IdCarteira = carteira.Id;
                ViewBag.GuidCarteira = carteira.Guid;
                ViewBag.ConsultaVisivel = UsuarioSat();
                ViewBag.Querys = ConsultaQuerysAlgoritmo();
                return PartialView("_AlgoritmosForm", new CarteiraAlgoritmosElegibilidade { IdCarteira = carteira.Id });
            }
        }


        [HttpPost]
        [ValidateInput(false)]
        [RecAuthorize("CadastroCarteira", PermissionType.Create)]
        public ActionResult CriarAlgoritmos([Bind] CarteiraAlgoritmosElegibilidade model)
        {
            try
            {
                var _negocio = new CarteiraAlgoritmosElegibilidadeNegocio();
                // Like the exception edit, a new Guid is assigned before Criar, and a non-empty
                // result string is treated as an error to show on the form.
                model.Guid = Guid.NewGuid();
                var retorno = _negocio.Criar(model);

                if (!string.IsNullOrEmpty(retorno))
                {
                    ViewBag.ConsultaVisivel = UsuarioSat();
                    ViewBag.Querys = ConsultaQuerysAlgoritmo();
                    AddModelError("", retorno);
                    return View("_AlgoritmosForm", model);
                }
            }
            catch (Exception ex)
            {
                AddModelError(ex.Message, ex, false);
                ViewBag.ConsultaVisivel = UsuarioSat();
                ViewBag.Querys = ConsultaQuerysAlgoritmo();
            }
            return Json(new { success = true, Guid = model.Guid.ToString(), errors = GetModelErrors() });
        }

        // Consultas salvas (QueryRec) que podem servir de algoritmo
        private IEnumerable<QueryRecModel> ConsultaQuerysAlgoritmo()
        {
            // Loads every saved query, sorted by Descricao, and materializes the list with ToList
            // so the query runs here.
            return new QueryRecNegocio().ListarTodos().OrderBy(x => x.Descricao).ToList();
        }

    }
}
