/*
 * Builds the import-control grids that are returned as partial views: headers of imported files
 * across all of the user's portfolios, a queue of recent imports, a load summary, and the rejected
 * records of one header. The user's portfolios come from GetCarga().Carteiras. The import queue is
 * filtered against that list. The rejected-record grid instead checks the header's portfolio
 * against the user's portfolio ids, unless UsuarioSat() is true. The cross-portfolio grid queries
 * each portfolio in turn, tags its headers with the portfolio name, sorts them newest first,
 * filters them and then groups them by portfolio.
 */
using ALROREN.Model;
using ALROREN.Model.Enum;
using ALROREN.Model.Importacao;
using ALROREN.Model.ViewModel;
using ALROREN.Portal.Models;
using NPOI.XSSF.UserModel;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;
using EvraTix;

namespace ALROREN.Portal.Controllers
{
    public partial class ImportacaoController : BaseController
    {
        public ActionResult ConsultaGridImportadosTodasCarteiras(string tipoConsulta, DateTime dataInicial, DateTime dataFim, int idHeader = 0, bool e = false, string filtroElegibilidade = "", string filtroLiquidacao = "", string filtroPendenteGestor = "", string filtroPendenteCustodiante = "", string filtroPendenteAdministrador = "", string filtroPendenteConsultor = "", string filtroStatusIntegracao = "")
        {
            var carga = GetCarga();
            carga.TipoLayout = ConsultaLayoutArquivos();

            var carteirasUsuario = carga.Carteiras.Select(c => c.Id).ToList();

            var todosAgrupos = new List<HeaderArquivo>();
            foreach (var carteiraId in carteirasUsuario)
            {
                // This is one query per portfolio, so the number of queries grows with the number
                // of portfolios the user holds.
                var grupos = ConsultarExcluirPorCarteira(tipoConsulta, carteiraId, dataInicial, dataFim, idHeader, e);
                var carteiraNome = carga.Carteiras.FirstOrDefault(c => c.Id == carteiraId)?.Nome ?? "Carteira não encontrada";
                // The name is stamped on every header here because the grouping below keys on
                // NomeCarteira as well as IdCarteira.
                foreach (var g in grupos) g.NomeCarteira = carteiraNome;
                
                todosAgrupos.AddRange(grupos);
            }
            
            // Sorting comes before filtering and grouping, and GroupBy keeps source order, so the
            // items inside each portfolio group stay newest first.
            carga.HeaderArquivo = todosAgrupos.OrderByDescending(h => h.DataGravacao).ToList();
            carga.HeaderArquivo = AplicarFiltros(carga.HeaderArquivo.ToList(), filtroElegibilidade, filtroLiquidacao, filtroPendenteGestor, filtroPendenteCustodiante, filtroPendenteAdministrador, filtroPendenteConsultor, filtroStatusIntegracao);
            carga.IdCarteira = 0;
            carga.Tipo = tipoConsulta;

            ConfigurarViewBagsMultiplasCarteiras(carga.Carteiras.ToList());

            // Headers with a null IdCarteira or NomeCarteira fall into one shared group keyed "0"
            // / "Sem Carteira". Groups are ordered by name, not by id.
            carga.DadosAgrupados = carga.HeaderArquivo
                .GroupBy(x => new { IdCarteira = x.IdCarteira ?? "0", NomeCarteira = x.NomeCarteira ?? "Sem Carteira" })
                .OrderBy(g => g.Key.NomeCarteira)
                .Select(g => new CarteiraAgrupamento
                {
                    IdCarteira = g.Key.IdCarteira,
                    NomeCarteira = g.Key.NomeCarteira,
                    Itens = g.ToList()
                })
                .ToList();

            return PartialView("_GridCargasAccordion", carga);
        }

        [HttpPost]
        public ActionResult ConsultaFilaImportacao(string tipoArquivo, DateTime dataInicial, DateTime dataFim, int idCarteira)
        {
            //recebe do dropdown tipoarquivo| ano-layout
            var carga = GetCarga();
            // Only the text before the first '|' is used as the layout. A value with no '|' is
            // used whole.
            var tipoLayout = tipoArquivo.Split('|')[0];
            
            var controleImportacaoNegocio = new ControleImportacaoNegocio();
            var importacoesRecentes = controleImportacaoNegocio.ConsultaPorDatasUsuarioCarteiraLayout(dataInicial, dataFim, GetUsuarioNome(), idCarteira, tipoLayout);
            
            var carteirasUsuario = carga.Carteiras.ToList().Select(x => x.Id);
            // This keeps only the rows whose portfolio is among the user's, so an idCarteira
            // outside that list yields an empty grid.
            importacoesRecentes = importacoesRecentes.Where(x => carteirasUsuario.Contains(x.IdCarteira));
            
            return PartialView("_GridFilaImportacao", importacoesRecentes);
        }

        public ActionResult ConsultaGridResumoCargas(DateTime dataInicial, DateTime dataFim, int idCarteira)
        {
            var headers = ConsultarResumido(idCarteira, dataInicial, dataFim).ToList();
            return PartialView("_GridResumoCargas", headers);
        }
        [HttpPost]
        public ActionResult ConsultaGridRejeitados(int idHeader, string tipo)
        {
            var importacaoNegocio = new ImportacaoNegocio();
            var idCarteira = IdCarteiraHeaderRemessa(importacaoNegocio, idHeader, tipo);
            // The permission check runs only when the header resolves to a portfolio id, and it is
            // skipped when UsuarioSat() is true. A denied user gets a 403 before any records are
            // read.
            if (idCarteira != null && !UsuarioSat() && !new UsuarioCarteiraNegocio().ConsultaCarteirasUsuario(GetUsuario().Id).Contains(idCarteira.Value))
                return new HttpStatusCodeResult(403, "Carteira não autorizada.");

            var registros = importacaoNegocio.ConsultaRegistroRejeitados(idHeader, tipo);

            return View("_GridRejeitados", registros);
        }
    }
}
