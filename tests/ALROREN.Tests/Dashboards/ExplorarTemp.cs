using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Web.Mvc;
using ALROREN.Portal.Controllers;
using ALROREN.Tests.Portal;
using Newtonsoft.Json;
using Xunit;

namespace ALROREN.Tests.Dashboards
{
    public class ExplorarTemp
    {
        [Fact]
        public void Explorar()
        {
            ContextoWeb.ManterAppConfig();
            var p = new CarteiraProcessada(new DateTime(2026, 3, 16));
            var g = p.Carteira.Guid.ToString(); var id = p.Carteira.Id; var d = p.Data;
            var log = new StringWriter();
            void T(string nome, Func<object> f)
            {
                try
                {
                    var c = f();
                    string s;
                    if (c is JsonResult j) s = JsonConvert.SerializeObject(j.Data);
                    else if (c is PartialViewResult pv) s = pv.ViewName + " " + JsonConvert.SerializeObject(pv.Model);
                    else if (c is ViewResult v) s = v.ViewName + " " + JsonConvert.SerializeObject(v.Model);
                    else if (c is FileContentResult fc) s = fc.ContentType + " " + fc.FileContents.Length + " " + System.Text.Encoding.ASCII.GetString(fc.FileContents.Take(5).ToArray());
                    else if (c is FileStreamResult fs) { var ms = new MemoryStream(); fs.FileStream.CopyTo(ms); s = fs.ContentType + " " + ms.Length + " " + System.Text.Encoding.ASCII.GetString(ms.ToArray().Take(5).ToArray()); }
                    else s = c?.GetType().Name + " " + JsonConvert.SerializeObject(c);
                    log.WriteLine("OK " + nome + ": " + (s.Length > 400 ? s.Substring(0, 400) : s));
                }
                catch (Exception e) { log.WriteLine("ERR " + nome + ": " + e.GetType().Name + " " + e.Message + " @ " + string.Join(" / ", (e.StackTrace ?? "").Split((char)10).Take(4))); }
            }
            DashBoardController C() => CarteiraProcessada.Controller(new DashBoardController(), "DashBoard/X");
            T("ExportarEvolucaoPatrimonialPdf", () => C().ExportarEvolucaoPatrimonialPdf(g, d.AddMonths(-2), d, null));
            T("CarregarModalPDD", () => C().CarregarModalPDD(g, d));
            if (false) {
            T("Processar", () => C().Processar(id, d));
            T("ConsultaExistePosicao", () => C().ConsultaExistePosicao(g, d));
            T("ResumoGeral", () => C().ResumoGeral());
            T("ResumoPorftolio", () => C().ResumoPorftolio());
            T("ResumoConcentracao", () => C().ResumoConcentracao());
            T("Risco", () => C().Risco());
            T("Book", () => C().Book());
            T("EvolucaoPatrimonial", () => C().EvolucaoPatrimonial());
            T("QuadrosIniciaisGeral", () => C().QuadrosIniciaisGeral());
            T("QuadroDireitosCreditorios", () => C().QuadroDireitosCreditorios(g, d));
            T("QuadroVencidosNaoPagos", () => C().QuadroVencidosNaoPagos(g, d));
            T("QuadroPDD", () => C().QuadroPDD(g, d));
            T("QuadroPatrimonioTotal", () => C().QuadroPatrimonioTotal(g, d));
            T("ConsultaDados12Meses", () => C().ConsultaDados12Meses(g, d));
            T("ConsultaInadimplencia", () => C().ConsultaInadimplencia(g, d));
            T("ConsultaGraficoPDD", () => C().ConsultaGraficoPDD(g, d));
            T("ConsultaTaxaInadimplencia", () => C().ConsultaTaxaInadimplencia(g, d));
            T("ConsultaTaxaDevedoresDuvidos", () => C().ConsultaTaxaDevedoresDuvidos(g, d));
            T("ConsultaTaxaMedia12M", () => C().ConsultaTaxaMedia12M(g, d));
            T("ConsultaTaxaMediaFull", () => C().ConsultaTaxaMediaFull(g, d));
            T("ConsultaReceitaFinanceira", () => C().ConsultaReceitaFinanceira(g, d));
            T("ConsultaPrevisaoTaxaInadimplencia", () => C().ConsultaPrevisaoTaxaInadimplencia(g, d));
            T("ConsultaValorPresentePorTitulo", () => C().ConsultaValorPresentePorTitulo(g, d));
            T("ConsultaValorPresentePorTituloGeral", () => C().ConsultaValorPresentePorTitulo("", d));
            T("ConsultaDadosPortfolios", () => C().ConsultaDadosPortfolios(d));
            T("ConsultaDadosCedente", () => C().ConsultaDadosCedente(g, d));
            T("ConsultaDadosSacado", () => C().ConsultaDadosSacado(g, d));
            T("ConsultaDadosCedenteGeral", () => C().ConsultaDadosCedente("", d));
            T("ConsultaMinimoDireitoCreditorios", () => C().ConsultaMinimoDireitoCreditorios(g, d));
            T("ConsultaMaximoPDD", () => C().ConsultaMaximoPDD(g, d));
            T("ConsultaUltimaDataProcessada", () => C().ConsultaUltimaDataProcessada());
            T("ConsultaUltimoDiaPosicao", () => C().ConsultaUltimoDiaPosicao(g));
            T("ConsultaQuadroPortfolioTodasCarteiras", () => C().ConsultaQuadroPortfolioTodasCarteiras());
            T("ConsultaQuadroPortfolio", () => C().ConsultaQuadroPortfolio(d));
            T("ConsultaQuadroCedente", () => C().ConsultaQuadroCedente(g, d));
            T("ConsultaQuadroSacado", () => C().ConsultaQuadroSacado(g, d));
            T("ConsultaQuadroCedenteGeral", () => C().ConsultaQuadroCedente("", d));
            T("ConsultaQuadroSacadoGeral", () => C().ConsultaQuadroSacado("", d));
            T("ConsultaLiquidezFuturo", () => C().ConsultaLiquidezFuturo(g, d));
            T("ConsultaAtivosCarteira", () => C().ConsultaAtivosCarteira(g, d));
            T("CarregarModalPDD", () => C().CarregarModalPDD(g, d));
            T("InserirComentario", () => C().InserirComentario(g, d, "comentário 1"));
            T("ConsultaDadosPortfolio", () => C().ConsultaDadosPortfolio(g, d));
            T("ConcLiqCed", () => C().ConsultaQuadroConcentracaoLiquidezCedente(id, d));
            T("ConcLiqSac", () => C().ConsultaQuadroConcentracaoLiquidezSacado(id, d));
            T("ConcInaCed", () => C().ConsultaQuadroConcentracaoInadimplenciaCedente(id, d));
            T("ConcInaSac", () => C().ConsultaQuadroConcentracaoInadimplenciaSacado(id, d));
            T("ConcPddCed", () => C().ConsultaQuadroConcentracaoPDDCedente(id, d));
            T("ConcPddSac", () => C().ConsultaQuadroConcentracaoPDDSacado(id, d));
            T("ConsultaExistePosicaoResumoConcentracao", () => C().ConsultaExistePosicaoResumoConcentracao(id, d));
            var guidExp = "";
            T("ChamarExportacaoResumoConcentracao", () => { var r = C().ChamarExportacaoResumoConcentracao(d, id); guidExp = new System.Web.Routing.RouteValueDictionary(r.Data)["Guid"].ToString(); return r; });
            T("RelatorioResumoConcentracaoReport", () => C().RelatorioResumoConcentracaoReport(guidExp));
            T("RelatorioResumoConcentracaoExcel", () => C().RelatorioResumoConcentracaoExcel(guidExp));
            T("ProcessarDadosRisco", () => C().ProcessarDadosRisco(g, d));
            T("ConsultaDadosRisco", () => C().ConsultaDadosRisco(g, d.ToString("yyyy-MM-dd")));
            T("ConsultaUltimaDataRisco", () => C().ConsultaUltimaDataRisco(g));
            T("ProcessarDadosRiscoPeriodo", () => C().ProcessarDadosRiscoPeriodo(g, d.AddDays(-3), d));
            T("GerarPDFRisco", () => C().GerarPDFRisco(g, d.ToString("yyyy-MM-dd")));
            T("MontarRiscoReport", () => C().MontarRiscoReport(g, d).Length);
            T("MontarReportPortfolio", () => C().MontarReportPortfolio(d, g).Length);
            T("RelatorioGeralReport", () => C().RelatorioGeralReport(d));
            T("GerarRelatorioBook0", () => C().GerarRelatorioBook(g, d, false, false));
            T("GerarRelatorioBook", () => C().GerarRelatorioBook(g, d, true, true));
            T("RelatorioRiscoReport", () => C().RelatorioRiscoReport(g, d));
            T("ObterAjudaRisco", () => C().ObterAjudaRisco());
            T("ConsultarEvolucaoPatrimonial", () => C().ConsultarEvolucaoPatrimonial(g, d.AddMonths(-2), d));
            T("ExportarEvolucaoPatrimonialExcel", () => C().ExportarEvolucaoPatrimonialExcel(g, d.AddMonths(-2).ToString("yyyy-MM-dd"), d.ToString("yyyy-MM-dd")));
            T("ExportarEvolucaoPatrimonialPdf", () => C().ExportarEvolucaoPatrimonialPdf(g, d.AddMonths(-2), d, null));
            }
            File.WriteAllText("/tmp/dash-explorar.txt", log.ToString());
        }
    }
}
