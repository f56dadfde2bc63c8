using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using Atlas.Rec.Utils;
using ALROREN.Model;
using ALROREN.Model.Cedente;
using EvraTix;
using ALROREN.Portal.Models;
using AppLog = Atlas.Rec.Utils.Utils.LogInfoSAT;

namespace ALROREN.Portal.Controllers
{
    public partial class ImportacaoController : BaseController
    {
        public Byte[] TermoCessaoQCertifica { get; set; }
        [RecAuthorize("CargaArquivo", PermissionType.Ler)]
        public ActionResult Carga(string tipoConsulta, int idCarteira = 0, int idHeader = 0, bool e = false, DateTime? dataInicial = null, DateTime? dataFim = null)
        {
            var cargaVM = GetCarga();
            cargaVM.TipoLayout = ConsultaLayoutArquivos();

            // The portfolio is looked up even for idCarteira 0. The reads below use null checks,
            // so a missing portfolio gives a null name and false flags, except IsRecContraParte.
            var carteira = new CarteiraNegocio().GetCarteiraById(idCarteira);

            if (tipoConsulta == "todos")
            {
                if (dataInicial.HasValue && dataFim.HasValue)
                    cargaVM.HeaderArquivo = ConsultarExcluir(tipoConsulta, "tipoLayout", idCarteira, dataInicial.Value, dataFim.Value, idHeader, e);
            }
            else
            {
                // Any other query runs only when e is true and both dates are present. For
                // example, "A|B" with e false renders the page without querying.
                if (!string.IsNullOrEmpty(tipoConsulta) && (e && (dataInicial.HasValue && dataFim.HasValue)))
                {
                    if (tipoConsulta.Contains("|"))
                    {
                        // Example "A|B": tipo is "A" and tipoLayout is "B", so the call is
                        // ConsultarExcluir("B", "A", ...). Any segments after the second are
                        // ignored.
                        string tipo = tipoConsulta.Split('|')[0];
                        string tipoLayout = tipoConsulta.Split('|')[1];
                        cargaVM.HeaderArquivo = ConsultarExcluir(tipoLayout, tipo, idCarteira, dataInicial.Value, dataFim.Value, idHeader, e);
                    }
                }
            }

            cargaVM.IdCarteira = idCarteira;
            cargaVM.NomeCarteira = carteira?.Nome;
            cargaVM.Tipo = tipoConsulta;

            ViewBag.IsAdmin = GetUsuarioAdmin();
            ViewBag.IsAdminSis = GetUsuarioSis();
            // Here the gestor flag is simply the negation of the admin flag, whereas the grid
            // action asks GetUsuarioGestor.
            ViewBag.IsGestor = !GetUsuarioAdmin();
            ViewBag.IsCertificadora = carteira?.HabilitarCertificadora ?? false;
            ViewBag.IsRegistradora = carteira?.HabilitarRegistradora ?? false;
            // This flag stays nullable and is null when no portfolio is found, unlike the
            // neighbouring flags that fall back to false.
            ViewBag.IsRecContraParte = carteira?.HabilitarRecContraparte;
            // This is true only when the portfolio exists and its Contraparte equals 2.
            ViewBag.IsAdministradora = carteira?.Contraparte == 2 ? true : false; 

            // Adicionando cedente a grid para aplicar filtro multiplo na tela.

            ViewBag.Cedentes = CarregarCedentes();

            return View(cargaVM);
        }

        [OutputCache(Duration = 600, VaryByParam = "none")]
        private List<RecConfigLayoutArquivo> ConsultaLayoutArquivos()
        {
            // The business object is built with an empty string and disposed as soon as the layout
            // list has been read.
            using (var importacaoNegocio = new ArquivoRecNegocio(""))
                return importacaoNegocio.GetConfigLayou();
        }

        [HttpPost]
        public ActionResult ConsultaGridImportados(string tipoArquivo, DateTime dataInicial, DateTime dataFim, int idCarteira, string filtroElegibilidade = "", string filtroLiquidacao = "", string filtroPendenteGestor = "", string filtroPendenteCustodiante = "", string filtroPendenteAdministrador = "", string filtroPendenteConsultor = "", string filtroStatusIntegracao = "")
        {
            // Any failure is logged with the portfolio id and returned as JSON with status 500, so
            // the grid caller receives the message instead of an error page.
            try
            {
                if (idCarteira == 0)
                    return ConsultaGridImportadosTodasCarteiras(tipoArquivo, dataInicial, dataFim, idCarteira, 
                        filtroElegibilidade: filtroElegibilidade, 
                        filtroLiquidacao: filtroLiquidacao, 
                        filtroPendenteGestor: filtroPendenteGestor, 
                        filtroPendenteCustodiante: filtroPendenteCustodiante, 
                        filtroPendenteAdministrador: filtroPendenteAdministrador, 
                        filtroPendenteConsultor: filtroPendenteConsultor,
                        filtroStatusIntegracao: filtroStatusIntegracao);

                // The grid call always passes idHeader 0 and e false.
                return ConsultaGridImportadosGeral(tipoArquivo, dataInicial, dataFim, idCarteira, 0, false, 
                    filtroElegibilidade: filtroElegibilidade, 
                    filtroLiquidacao: filtroLiquidacao, 
                    filtroPendenteGestor: filtroPendenteGestor, 
                    filtroPendenteCustodiante: filtroPendenteCustodiante, 
                    filtroPendenteAdministrador: filtroPendenteAdministrador, 
                    filtroPendenteConsultor: filtroPendenteConsultor,
                    filtroStatusIntegracao: filtroStatusIntegracao);
            }
            catch (Exception ex)
            {
                AppLog.LogarInfoSAT("ERRO", string.Format("[Carga] - Consulta Carga. Carteira [{0}]", idCarteira), ex.Message, ex.StackTrace);
                Response.StatusCode = 500;
                return Json(new { error = true, mensagem = ex.Message }, JsonRequestBehavior.AllowGet);
            }
        }

        public ActionResult ConsultaGridImportadosGeral(string tipoConsulta, DateTime dataInicial, DateTime dataFim, int idCarteira = 0, int idHeader = 0, bool e = false, string filtroElegibilidade = "", string filtroLiquidacao = "", string filtroPendenteGestor = "", string filtroPendenteCustodiante = "", string filtroPendenteAdministrador = "", string filtroPendenteConsultor = "", string filtroStatusIntegracao = "")
        {
            var cargaVM = GetCarga();
            cargaVM.TipoLayout = ConsultaLayoutArquivos();

            var carteira = new CarteiraNegocio().GetCarteiraById(idCarteira);

            if (tipoConsulta == "todos")
            {
                cargaVM.HeaderArquivo = ConsultarExcluir(tipoConsulta, "tipoLayout", idCarteira, dataInicial, dataFim, idHeader, e);
            }
            else if (!string.IsNullOrEmpty(tipoConsulta))
            {
                // A non-empty value without "|" leaves HeaderArquivo as GetCarga produced it
                // before the filters are applied.
                if (tipoConsulta.Contains("|"))
                {
                    string tipo = tipoConsulta.Split('|')[0];
                    string tipoLayout = tipoConsulta.Split('|')[1];
                    cargaVM.HeaderArquivo = ConsultarExcluir(tipoLayout, tipo, idCarteira, dataInicial, dataFim, idHeader, e);
                }
            }

            // Aplicando filtros específicos na tabela HeaderArquivo.

            cargaVM.HeaderArquivo = AplicarFiltros(cargaVM.HeaderArquivo.ToList(), filtroElegibilidade, filtroLiquidacao, filtroPendenteGestor, filtroPendenteCustodiante, 
                filtroPendenteAdministrador, filtroPendenteConsultor, filtroStatusIntegracao);

            cargaVM.IdCarteira = idCarteira;
            cargaVM.Tipo = tipoConsulta;
            cargaVM.NomeCarteira = carteira?.Nome;

            ViewBag.IsAdmin = GetUsuarioAdmin();
            ViewBag.IsInterno = IsUsuarioInterno();
            ViewBag.IsAdminSis = GetUsuarioSis();
            ViewBag.IsGestor = GetUsuarioGestor();
            ViewBag.IsConsultor = GetUsuarioConsultor();
            ViewBag.IsCustodiante = GetUsuarioCustodiante();
            // These flags fall back to false when no portfolio is found, so the partial view
            // always receives a boolean.
            ViewBag.IsCertificadora = carteira != null && carteira.HabilitarCertificadora;
            ViewBag.IsRegistradora = carteira != null && carteira.HabilitarRegistradora;
            ViewBag.IsRecContraParte = carteira != null && carteira.HabilitarRecContraparte;
            ViewBag.IsAdministradora = carteira != null && carteira.Contraparte == 2;

            // Only the grid partial is returned, so the caller can replace the grid without
            // reloading the whole page.
            return PartialView("_GridCargas", cargaVM);
        }
    }
}
