/*
 * Serves the integrations query page. The GET action shows an empty form. The POST action checks
 * the carteira and date-range filters, queries the business layer and renders the results into the
 * same view. Both actions fill the carteira dropdown through CarregarFiltros.
 */
using AtlasRec.Negocio.Integracoes;
using IntegracaoNegocio = AtlasRec.Negocio.Integracoes.IntegracaoNegocio;
using ALROREN.Model;
using EvraTix;
using ALROREN.Portal.Controllers;
using System;
using System.Linq;
using System.Web.Mvc;

namespace AtlasRec.Portal.Controllers
{
    public class IntegracoesController : BaseController
    {
        /// <summary>
        /// Created once per controller instance and used only by the POST action.
        /// </summary>
        private readonly IntegracaoNegocio _consultaIntegracaoNegocio;

        public IntegracoesController()
        {
            _consultaIntegracaoNegocio = new IntegracaoNegocio();
        }

        // GET: Integracoes/Index
        public ActionResult Index()
        {
            var viewModel = new IntegracoesViewModel();
            
            // Load filter options
            CarregarFiltros(viewModel);

            return View("~/Views/Consulta/Integracoes.cshtml", viewModel);
        }

        // POST: Integracoes/Index
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult Index(IntegracoesViewModel model)
        {
            if (ModelState.IsValid)
            {
                // All three filters must be present. If any is missing, a page-level error is
                // added instead of querying, and Resultados keeps its bound value.
                if (model.IdCarteira.HasValue && model.DataDe.HasValue && model.DataAte.HasValue)
                {
                     try
                     {
                        model.Resultados = _consultaIntegracaoNegocio.ConsultaIntegracoes(
                            model.IdCarteira.Value, model.DataDe.Value, model.DataAte.Value);
                     }
                     catch(Exception ex)
                     {
                         // A failed query shows as a page-level error containing the exception
                         // message, and the form is still re-rendered.
                         ModelState.AddModelError(string.Empty, "Ocorreu um erro ao realizar a consulta: " + ex.Message);
                     }
                }
                else
                {
                    ModelState.AddModelError(string.Empty, "Todos os filtros são obrigatórios.");
                }
            }

            // Reload dropdowns
            CarregarFiltros(model);

            // Carteiras is reloaded on every POST outcome, including invalid ModelState, so the
            // view always receives the list.
            return View("~/Views/Consulta/Integracoes.cshtml", model);
        }

        private void CarregarFiltros(IntegracoesViewModel model)
        {
            var carteiraNegocio = new CarteiraNegocio();
            model.Carteiras = carteiraNegocio.ListarCarteirasFilhas();
            
            // When UsuarioSat is false, only carteiras whose Id appears in the user's released
            // list are kept. An empty released list leaves the dropdown empty.
            if (!UsuarioSat())
            {
                var usuarioCarteiraNegocio = new UsuarioCarteiraNegocio();
                var carteirasLiberadas = usuarioCarteiraNegocio.ConsultaCarteirasUsuario(GetUsuario().Id);
                
                model.Carteiras = model.Carteiras
                    .Where(x => carteirasLiberadas.Contains(x.Id))
                    .ToList();
            }
        }
    }
}
