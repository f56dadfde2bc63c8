/*
 * Serves the reconciliation pages: a general summary view built from the first report
 * configuration, a summary screen whose portfolio list is narrowed to what the user may see, and a
 * POST that renders the summary grid for one portfolio and date. The portfolio rule is applied
 * twice, once to fill the combo and again in the POST, so that it holds however the request
 * arrives. Both lean on UsuarioSat and the user's linked portfolio ids from
 * UsuarioCarteiraNegocio.
 */
using EvraTix;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using Atlas.Rec.Utils;
using ALROREN.Model;
using ALROREN.Model.ViewModel;
using ALROREN.Portal.Models;
using AtlasRec.Negocio.Helpers;

namespace ALROREN.Portal.Controllers
{
    public class ConciliacaoController: BaseController
    {
        /// <summary>
        /// Being static, this list is one instance shared by every request and controller instance
        /// in the process.
        /// </summary>
        public static List<ExportacaoRelatorioResumoConcentracao> _listExportacaoRelatorioResumoConcentracao = new List<ExportacaoRelatorioResumoConcentracao>();
        #region Snapshot Posição
        [RecAuthorize("Conciliacao", PermissionType.LIST)]
        public ActionResult ResumoGeral()
        {
            ViewBag.IsInterno = IsUsuarioInterno();
            var config = new ConfiguracaoRelatorioNegocio().ListarPrimeiro();
            return View(config);
        }
        #endregion

        #region Conciliação Resumo
        [RecAuthorize("Conciliacao", PermissionType.LIST)]
        public ActionResult ConciliacaoResumo()
        {
            // The view gets a flag for whether the user also holds INSERT permission, on top of
            // the LIST permission the attribute already required.
            ViewBag.Insert = Acesso.AcessoLiberado("Conciliacao", PermissionType.INSERT);

            var carteiras = ConsultaCarteiras();
            ViewBag.Carteiras = carteiras;
            ViewBag.IsInterno = IsUsuarioInterno();

            return View();
        }

        [HttpPost]
        [RecAuthorize("Conciliacao", PermissionType.LIST)]
        public ActionResult ConciliacaoResumoResultado(int idCarteira, DateTime dataConsulta)
        {
            // Users for whom UsuarioSat is false get 403 when the requested portfolio is not among
            // their linked ids.
            if (!UsuarioSat() && !new UsuarioCarteiraNegocio().ConsultaCarteirasUsuario(GetUsuario().Id).Contains(idCarteira))
                return new HttpStatusCodeResult(403);
            ViewBag.Insert = Acesso.AcessoLiberado("Conciliacao", PermissionType.INSERT);
            // The ClienteControle app setting is read on each request and passed through to the
            // summary query.
            var cliente = AppSettingsProvider.Get("ClienteControle");
            var consultaResumo = new ConciliacaoNegocio().ConciliacaoResumo(idCarteira, dataConsulta, cliente);
            
            
            return PartialView("_gridConciliacaoResumo", consultaResumo);
        }
        #endregion

        #region Métodos Privados
        private IEnumerable<CarteiraModel> ConsultaCarteiras()
        {
            using (var negocio = new CarteiraNegocio())
            {
                var listaCarteiras = negocio.ListarCarteirasCombo();
                // Users for whom UsuarioSat is true see every portfolio; others keep only linked
                // ones, e.g. combo ids {1,2,3} with linked ids {2,5} leave only 2.
                if (!UsuarioSat())
                {
                    //Carteiras vinculadas ao usuário
                    var carteirasLiberadas = new UsuarioCarteiraNegocio().ConsultaCarteirasUsuario(GetUsuario().Id);
                    listaCarteiras = listaCarteiras.Where(x => carteirasLiberadas.Contains(x.Id)).ToList();
                }
                return listaCarteiras;
            }
        }
        #endregion
    }
}
