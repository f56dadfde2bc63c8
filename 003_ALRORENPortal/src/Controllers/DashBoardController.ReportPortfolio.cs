/*
 * Builds the portfolio dashboard outputs: an RDLC summary report rendered into a memory stream,
 * the stored summary text as JSON, a position-exists check, six concentration partial views and
 * the registration of a concentration export. The report method turns the portfolio GUID into its
 * numeric carteira id and checks the user's access. It then collects scalar values as report
 * parameters and copies helper query results into DataTables, which it attaches as named report
 * data sources before exporting. The six partial-view actions share one pattern: a null portfolio
 * becomes 0, and DashBoardNegocio receives the same fixed 20 each time. The export action records
 * a request in a controller list and returns the new GUID it created for it.
 */
using Atlas.Rec.Utils;
using ALROREN.Model;
using ALROREN.Model.ViewModel;
using EvraTix;
using ALROREN.Portal.Models;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Hosting;
using System.Web.Mvc;
using HttpPostAttribute = System.Web.Mvc.HttpPostAttribute;
using Microsoft.Reporting.WebForms;
using ALROREN.Model.Dashboards;
using System.Data;
using System.Data.SqlClient;
using NPOI.Util;

namespace ALROREN.Portal.Controllers
{
    public partial class DashBoardController : BaseController
    {
        #region Métodos

        /// <summary>
        /// Builds the ResumoPortfolioPatrimonio report for a portfolio given by GUID string at the
        /// given date and returns the stream that Export produces. LocalReport binds by name, so
        /// every ReportDataSource name and ReportParameter name here must match what the RDLC
        /// declares. Parameters are only gathered in a list and are applied in one SetParameters
        /// call near the end.
        /// </summary>
        public MemoryStream MontarReportPortfolio(DateTime data, string portfolio)
        {
            // From here on portfolio holds the numeric carteira id as a decimal string, not the
            // GUID. Every int.Parse below therefore succeeds, and the helpers that take a string
            // receive the id; a GUID that resolves to carteira 57 turns portfolio into "57".
            portfolio = new CarteiraNegocio().ConsultaCarteiraPorGuidCompleto(portfolio).Id.ToString();
            // Users for whom UsuarioSat() is true skip the check. Any other user must have this id
            // among their linked carteiras, or a 403 HttpException stops the method before any
            // report work begins.
            if (!UsuarioSat() && !new UsuarioCarteiraNegocio().ConsultaCarteirasUsuario(GetUsuario().Id).Contains(int.Parse(portfolio)))
                throw new HttpException(403, "Carteira não autorizada.");

            // Local processing renders the RDLC in process from the data sources attached below;
            // the viewer control serves only as the holder of its LocalReport.
            var reportViewer = new ReportViewer();
            reportViewer.ProcessingMode = ProcessingMode.Local;
            reportViewer.SizeToReportContent = false;
            reportViewer.AsyncRendering = false;
            reportViewer.Width = System.Web.UI.WebControls.Unit.Percentage(100);
            reportViewer.Height = System.Web.UI.WebControls.Unit.Percentage(100);
            reportViewer.BorderWidth = System.Web.UI.WebControls.Unit.Pixel(0);
            reportViewer.BorderStyle = System.Web.UI.WebControls.BorderStyle.None;

            // The report file is read from the application's ~/Reports folder on disk, so the RDLC
            // must be deployed there under this exact file name.
            var serverPath = HostingEnvironment.MapPath(@"~/Reports");
            string rsPath = serverPath + "\\ResumoPortfolioPatrimonio.rdlc";

            reportViewer.LocalReport.ReportPath = rsPath;
            List<ReportParameter> listaParametros = new List<ReportParameter>();

            // The headline amounts and percentages formatted below all come from this single
            // result for the id and date.
            var resultado = new DashBoardQuadrosIniciasNegocio().ListarPorIdCarteiraData(int.Parse(portfolio), data);
            // Only the first parameters row, if there is one, supplies the logo and disclaimer;
            // the null-conditional reads below turn a missing row into empty strings.
            var dadosParametros = new DadosParametrosNegocio().Listar().FirstOrDefault();

            // The logo is passed to the report as Base64 text and declared as image/jpeg just
            // below; with no parameters row, or one without a logo, it is empty.
            var convertedFile = dadosParametros?.Logo != null ? System.Convert.ToBase64String(dadosParametros.Logo, 0, dadosParametros.Logo.Length) : "";
            listaParametros.Add(new ReportParameter("LogoLamina", convertedFile));

            var tipoArquivo = "image/jpeg";
            listaParametros.Add(new ReportParameter("LogoLaminaTipoArquivo", tipoArquivo));

            var disclaimer = dadosParametros?.Disclaimer != null ? dadosParametros.Disclaimer : "";
            listaParametros.Add(new ReportParameter("Disclaimer", disclaimer));

            // Amounts use pt-BR grouping and the default two decimals of N, so 1234567.5 becomes
            // "1.234.567,50".
            var valorDC = string.Format(CultureInfo.GetCultureInfo("pt-BR"), "{0:N}", resultado.DireitosCreditorios);
            listaParametros.Add(new ReportParameter("DireitoCreditorios", valorDC));

            // decimal.Round uses banker's rounding, so 12.345 becomes 12.34 and 12.355 becomes
            // 12.36. The rounded value is then concatenated, which formats it with the current
            // thread culture rather than pt-BR, unlike the amounts.
            var valorDCPorcento = decimal.Round(resultado.PercentualDireitosCreditorios, 2) + "%";
            listaParametros.Add(new ReportParameter("DireitosCreditoriosPerc", valorDCPorcento));

            var valorVencidos = string.Format(CultureInfo.GetCultureInfo("pt-BR"), "{0:N}", resultado.VencidosNaoPagos);
            listaParametros.Add(new ReportParameter("VencidosNaoPagos", valorVencidos));

            var valorVencidosPorcento = decimal.Round(resultado.PercentualVencidosNaoPagos, 2) + "%";
            listaParametros.Add(new ReportParameter("VencidosNaoPagosPerc", valorVencidosPorcento));

            var valorPDD = string.Format(CultureInfo.GetCultureInfo("pt-BR"), "{0:N}", resultado.Pdd);
            listaParametros.Add(new ReportParameter("ValorPDD", valorPDD));

            var valorPDDPorcento = decimal.Round(resultado.PercentualPdd, 2) + "%";
            listaParametros.Add(new ReportParameter("ValorPddPerc", valorPDDPorcento));

            var valorPatrimonio = string.Format(CultureInfo.GetCultureInfo("pt-BR"), "{0:N}", resultado.Patrimonio);
            listaParametros.Add(new ReportParameter("PatrimonioTotal", valorPatrimonio));

            listaParametros.Add(new ReportParameter("Fonte", "Arial"));

            // DataDia and DataEmissao use the short date pattern of the current thread culture;
            // DataEmissao is the server's local date at render time.
            var dataDia = data.ToShortDateString();
            listaParametros.Add(new ReportParameter("DataDia", dataDia));

            var carteira = new CarteiraNegocio().GetCarteiraById(int.Parse(portfolio));
            // A null Nome leaves the label as the id followed by " - ".
            listaParametros.Add(new ReportParameter("Carteira", $"{carteira.Id} - {carteira.Nome ?? ""}"));

            listaParametros.Add(new ReportParameter("DataEmissao", $"{DateTime.Now.ToShortDateString()}"));

            ResumoPortfolio resumoPortfolio = new ResumoPortfolio();

            // The negócio object is disposed right after the lookup; a null result makes
            // RespostaGestor an empty string.
            using (ResumoPortfolioNegocio resumoPortfolioNegocio = new ResumoPortfolioNegocio()) resumoPortfolio = resumoPortfolioNegocio.GetCarteiraByPortfolioData(portfolio, data);

            listaParametros.Add(new ReportParameter("RespostaGestor", resumoPortfolio == null ? "" : resumoPortfolio.Descricao));

            // Each flag becomes "SIM" only when it equals exactly 1; zero and every other value
            // give "NÃO". The report receives the flags as text.
            ConfiguracaoRelatorio configuracao = new ConfiguracaoRelatorioNegocio().ListarPrimeiro();
            listaParametros.Add(new ReportParameter("ExibirDireitosCreditorios", configuracao.ExibirDireitosCreditorios == 1 ? "SIM" : "NÃO"));
            listaParametros.Add(new ReportParameter("ExibirDireitosCreditoriosVencer", configuracao.ExibirDireitosCreditoriosVencer == 1 ? "SIM" : "NÃO"));
            listaParametros.Add(new ReportParameter("ExibirVencidosNaoPagos", configuracao.ExibirVencidosNaoPagos == 1 ? "SIM" : "NÃO"));
            listaParametros.Add(new ReportParameter("ExibirPdd", configuracao.ExibirPdd == 1 ? "SIM" : "NÃO"));
            listaParametros.Add(new ReportParameter("ExibirPatrimonio", configuracao.ExibirPatrimonio == 1 ? "SIM" : "NÃO"));

            listaParametros.Add(new ReportParameter("Exibir12Meses", configuracao.Exibir12Meses == 1 ? "SIM" : "NÃO"));
            listaParametros.Add(new ReportParameter("ExibirFluxoLiquidezFuturo", configuracao.ExibirFluxoLiquidezFuturo == 1 ? "SIM" : "NÃO"));
            listaParametros.Add(new ReportParameter("ExibirEvolucaoInadimplecia", configuracao.ExibirEvolucaoInadimplecia == 1 ? "SIM" : "NÃO"));
            listaParametros.Add(new ReportParameter("ExibirEvolucaoPDD", configuracao.ExibirEvolucaoPDD == 1 ? "SIM" : "NÃO"));
            listaParametros.Add(new ReportParameter("ExibirQuadroTaxas", configuracao.ExibirQuadroTaxas == 1 ? "SIM" : "NÃO"));
            listaParametros.Add(new ReportParameter("ExibirConcentracaoPortfolio", configuracao.ExibirConcentracaoPortfolio == 1 ? "SIM" : "NÃO"));
            listaParametros.Add(new ReportParameter("ExibirConcentracaoCedente", configuracao.ExibirConcentracaoCedente == 1 ? "SIM" : "NÃO"));
            listaParametros.Add(new ReportParameter("ExibirConcentracaoSacado", configuracao.ExibirConcentracaoSacado == 1 ? "SIM" : "NÃO"));
            listaParametros.Add(new ReportParameter("ExibirConcentracaoTipoRecebivel", configuracao.ExibirConcentracaoTipoRecebivel == 1 ? "SIM" : "NÃO"));
            listaParametros.Add(new ReportParameter("ExibirGrafico10MaioresPortfolios", configuracao.ExibirGrafico10MaioresPortfolios == 1 ? "SIM" : "NÃO"));
            listaParametros.Add(new ReportParameter("ExibirGrafico10MaioresCedentes", configuracao.ExibirGrafico10MaioresCedentes == 1 ? "SIM" : "NÃO"));
            listaParametros.Add(new ReportParameter("ExibirGrafico10MaioresSacados", configuracao.ExibirGrafico10MaioresSacados == 1 ? "SIM" : "NÃO"));
            listaParametros.Add(new ReportParameter("ExibirGraficoMinimoDC", configuracao.ExibirGraficoMinimoDC == 1 ? "SIM" : "NÃO"));
            listaParametros.Add(new ReportParameter("ExibirGraficoMaximoPdd", configuracao.ExibirGraficoMaximoPdd == 1 ? "SIM" : "NÃO"));


            // Each table block below follows one pattern: take a DataTable from a fresh Teste
            // instance, clear it, add one row per helper record using column names that must exist
            // in that table, then give the report a table taken from the owning DataSet.
            var dadosGrafico12Meses = MountDadosGrafico12MesesReport(portfolio, data).ToList();
            Teste t = new Teste();

            var graficosEvolucao = t.GraficosEvolucao;
            graficosEvolucao.Clear();

            foreach (var reg in dadosGrafico12Meses)
            {
                DataRow dr = graficosEvolucao.NewRow();
                dr["DescricaoDireitos"] = reg.DescricaoDireitos;
                dr["DescricaoVencidos"] = reg.DescricaoVencidos;
                dr["DescricaoPDD"] = reg.DescricaoPDD;
                dr["ValorDireitos"] = reg.ValorDireitos;
                dr["ValorVencidos"] = reg.ValorVencidos;
                dr["ValorPDD"] = reg.ValorPDD;
                dr["Patrimonio"] = reg.Patrimonio;
                graficosEvolucao.Rows.Add(dr);
            }
            // The source is chosen by position, Tables[4] of the DataSet that owns
            // graficosEvolucao. The rows added above reach the report only while that position
            // holds this same table, so reordering the DataSet's tables changes what gets bound.
            reportViewer.LocalReport.DataSources.Add(new ReportDataSource("GraficoEvolucao", graficosEvolucao.DataSet.Tables[4]));

            var vencidos = ConsultaVencidos();
            Teste v = new Teste();

            var vt = v.Vencidos;
            vt.Clear();

            foreach (var reg in vencidos)
            {
                DataRow dr = vt.NewRow();
                dr["Faixa"] = reg.Faixa;
                dr["Valor"] = reg.Valor;
                vt.Rows.Add(dr);
            }
            // This is also a positional pick, Tables[0], so the same ordering rule applies.
            reportViewer.LocalReport.DataSources.Add(new ReportDataSource("VencimentoNaoPagos", vt.DataSet.Tables[0]));

            var pdd = MountPDDReport(int.Parse(portfolio), data);

            Teste p = new Teste();

            var pdt = p.DadosPdd;

            // Amounts are written as N2 text in the current thread culture; under en-US, 1500
            // becomes "1,500.00". Risco is stored as it comes.
            foreach (var reg in pdd)
            {
                DataRow dr = pdt.NewRow();
                dr["Faixa"] = reg.DescricaoFaixa;
                dr["ValorNaoVencidos"] = reg.ValorNaoVencidos.ToString("N2");
                dr["ValorVencidos"] = reg.ValorVencidos.ToString("N2");
                dr["Total"] = reg.Total.ToString("N2");
                dr["Risco"] = reg.Risco;
                dr["Percentual"] = reg.Perc.ToString("N2");
                pdt.Rows.Add(dr);
            }
            // This source and the other name-based ones look the table up by its name in the
            // DataSet, so they do not depend on table order.
            reportViewer.LocalReport.DataSources.Add(new ReportDataSource("DadosPdd", pdt.DataSet.Tables["DadosPdd"]));

            var evolInadim = MountEvolucaoInadimplencia(portfolio, data);

            Teste ei = new Teste();
            var eit = ei.EvolucaoInadiplemencia;
            // A running counter starting at 1 is appended to each description in row order, so
            // three rows described "X" become "X1", "X2" and "X3", and the labels differ even when
            // the source repeats them.
            int contaDescricao = 1;
            foreach (var reg in evolInadim)
            {
                DataRow dr = eit.NewRow();

                dr["Ordem"] = reg.Ordem;
                dr["Descricao"] = reg.Descricao + contaDescricao;
                dr["Valor"] = reg.Valor;
                eit.Rows.Add(dr);
                contaDescricao++;
            }

            reportViewer.LocalReport.DataSources.Add(new ReportDataSource("EvolucaoInadimplecia", eit.DataSet.Tables["EvolucaoInadiplemencia"]));


            // This uses the same counter scheme as the block above, with its own counter
            // restarting at 1 for this list.
            var evolPDD = MountEvolucaoPDD(portfolio, data);

            Teste p2 = new Teste();
            var ppd = p2.EvolucaoPDD;
            int contaDescricao2 = 1;
            foreach (var reg in evolPDD)
            {
                DataRow dr = ppd.NewRow();
                dr["Ordem"] = reg.Ordem;
                dr["Descricao"] = reg.Descricao + contaDescricao2;
                dr["Valor"] = reg.Valor;
                ppd.Rows.Add(dr);
                contaDescricao2++;
            }

            reportViewer.LocalReport.DataSources.Add(new ReportDataSource("EvolucaoPDD", ppd.DataSet.Tables["EvolucaoPDD"]));

            // Revenue figures become N2 text in the current culture. Rates are rounded to two
            // places and then given a % suffix, so 3.456 becomes "3.46%" under en-US.
            var quadroTaxas = new DashBoardQuadrosTaxasReceitaNegocio().ListarPorIdCarteiraData(int.Parse(portfolio), data);

            listaParametros.Add(new ReportParameter("ReceitaFinanceiraMes", quadroTaxas.ReceitaFinanceiraMes.ToString("N2")));
            listaParametros.Add(new ReportParameter("ReceitaFinanceiraAno", quadroTaxas.ReceitaFinanceiraAno.ToString("N2")));
            listaParametros.Add(new ReportParameter("ReceitaFinanceira12Meses", quadroTaxas.ReceitaFinanceira12Meses.ToString("N2")));
            listaParametros.Add(new ReportParameter("TaxaMediaInadimplencia", $"{Math.Round(quadroTaxas.TaxaInadimplencia, 2).ToString("N2")}%"));
            listaParametros.Add(new ReportParameter("TaxaMediaPDD", $"{Math.Round(quadroTaxas.TaxaMediaDevedoresDuvidosos, 2).ToString("N2")}%"));

            var previsao = Math.Round(quadroTaxas.PrevisaoInadimplencia12Meses, 2);
            // AcumuladoInadimplencia, AcumuladoPDD and PercMaioresPortfolio receive neither the
            // portfolio nor the date from this method, and their strings go into the parameters
            // unchanged.
            var acumulado = AcumuladoInadimplencia();

            listaParametros.Add(new ReportParameter("PrevisaoInadimplencia12Meses", previsao.ToString("N2")));
            listaParametros.Add(new ReportParameter("AcumuladoInadimplencia", acumulado));
            listaParametros.Add(new ReportParameter("TaxaMediaRetorno12Meses", $"{Math.Round(quadroTaxas.TaxaRetorno12Meses, 2).ToString("N2")}%"));
            listaParametros.Add(new ReportParameter("TaxaMediaRetornoDesdeInicio", $"{  Math.Round(quadroTaxas.TaxaRetornoDesdeInicio, 2).ToString("N2")}%"));
            listaParametros.Add(new ReportParameter("AcumuladoPDD", AcumuladoPDD()));

            var listaAtivosCarteira = ObtemDadosConsultaAtivosCarteira(portfolio, data);

            Teste atCar = new Teste();
            var act = atCar.ConcentracaoCarteira;
            act.Clear();

            foreach (var reg in listaAtivosCarteira)
            {
                DataRow dr = act.NewRow();
                dr["Descricao"] = reg.Descricao;
                dr["Valor"] = reg.ValorAtual;
                dr["IdCarteira"] = reg.IdCarteira;
                act.Rows.Add(dr);
            }
            // This is a positional pick, Tables[11]; the rows added above are bound only if that
            // index is the ConcentracaoCarteira table.
            reportViewer.LocalReport.DataSources.Add(new ReportDataSource("ConcentracaoPorCarteira", act.DataSet.Tables[11]));

            var camposQuadroConcentracaoCedente = MountQuadroConcentracaoCedente(int.Parse(portfolio), data);

            Teste qcc = new Teste();
            var cc = qcc.ConcentracaoPorCedente;
            cc.Clear();

            foreach (var reg in camposQuadroConcentracaoCedente)
            {
                DataRow dr = cc.NewRow();

                dr["Id"] = reg.Id;
                dr["Descricao"] = reg.Descricao;
                dr["Valor"] = reg.Valor;
                dr["Porcentagem"] = reg.Porcentagem;

                cc.Rows.Add(dr);
            }
            // This is a positional pick, Tables[6], under the same ordering rule.
            reportViewer.LocalReport.DataSources.Add(new ReportDataSource("ConcentracaoPorCedente", cc.DataSet.Tables[6]));


            var camposQuadroConcentracaoSacado = MountQuadroConcentracaoSacado(int.Parse(portfolio), data);

            Teste qs = new Teste();
            var cs = qs.ConcentracaoPorSacado;
            cs.Clear();

            foreach (var reg in camposQuadroConcentracaoSacado)
            {
                DataRow dr = cs.NewRow();

                dr["Id"] = reg.Id;
                dr["Descricao"] = reg.Descricao;
                dr["Valor"] = reg.Valor;
                dr["Porcentagem"] = reg.Porcentagem;

                cs.Rows.Add(dr);
            }

            // This is a positional pick, Tables[5], under the same ordering rule.
            reportViewer.LocalReport.DataSources.Add(new ReportDataSource("ConcentracaoPorSacado", cs.DataSet.Tables[5]));

            // The percentages for the top sacado and cedente charts are computed apart from the
            // chart rows filled below, from the same id and date.
            listaParametros.Add(new ReportParameter("PercMaioresSacados", PercentualMaioresSacadoGrafico(int.Parse(portfolio), data)));
            listaParametros.Add(new ReportParameter("PercMaioresCedentes", PercentualMaioresCedentesGrafico(int.Parse(portfolio), data)));
            listaParametros.Add(new ReportParameter("PercMaioresPortfolio", PercMaioresPortfolio()));

            var dadosSacado = MountDadosSacadoGrafico(int.Parse(portfolio), data);

            Teste mSac = new Teste();
            var ms = mSac.MaioresSacados;
            ms.Clear();

            foreach (var reg in dadosSacado)
            {
                DataRow dr = ms.NewRow();

                dr["Valor"] = reg.Valor;
                dr["Descricao"] = reg.Descricao;

                ms.Rows.Add(dr);
            }


            // This is a positional pick, Tables[9], under the same ordering rule.
            reportViewer.LocalReport.DataSources.Add(new ReportDataSource("MaioresSacados", ms.DataSet.Tables[9]));

            var dadosCedente = MountDadosCedenteGrafico(int.Parse(portfolio), data);

            Teste mCed = new Teste();
            var mc = mCed.MaioresCedentes;
            mc.Clear();

            foreach (var reg in dadosCedente)
            {
                DataRow dr = mc.NewRow();

                dr["Valor"] = reg.Valor;
                dr["Descricao"] = reg.Descricao;

                mc.Rows.Add(dr);
            }
            // This is a positional pick, Tables[10], under the same ordering rule.
            reportViewer.LocalReport.DataSources.Add(new ReportDataSource("MaioresCedentes", mc.DataSet.Tables[10]));

            var dadosTitulo = MountDadosTItulosGrafico(int.Parse(portfolio), data);
            // Titulos, GraficoDC and GraficoPDD pass the helper results directly as the data
            // source value, with no copy into a DataTable.
            reportViewer.LocalReport.DataSources.Add(new ReportDataSource("Titulos", dadosTitulo));

            // This helper takes the date first and the id string second, the reverse of the
            // neighbouring calls.
            var dadosLiquidezFuturo = ConsultaDadosLiquidezFuturo(data, portfolio);
            Teste lf = new Teste();

            var res = lf.LiquidezFuturo;
            res.Clear();

            foreach (var re in dadosLiquidezFuturo)
            {
                DataRow dr = res.NewRow();
                dr["Descricao"] = re.Descricao;
                dr["Valor"] = re.Valor;
                dr["Percentual"] = re.Percentual;
                dr["Ordem"] = re.Ordem;
                res.Rows.Add(dr);
            }
            reportViewer.LocalReport.DataSources.Add(new ReportDataSource("LiquidezFuturo", res.DataSet.Tables["LiquidezFuturo"]));


            var dadosDC = ConsultaMinimoDireitoCreditoriosGrafico( int.Parse(portfolio), data);
            reportViewer.LocalReport.DataSources.Add(new ReportDataSource("GraficoDC", dadosDC));

            var dadosPDD = ConsultaMaximoPDDGrafico(int.Parse(portfolio), data);
            reportViewer.LocalReport.DataSources.Add(new ReportDataSource("GraficoPDD", dadosPDD));


            // Every parameter is applied here at once, after all data sources are attached; a name
            // in the list that the RDLC does not declare makes this call throw.
            reportViewer.LocalReport.SetParameters(listaParametros);

            // Export runs before the LocalReport is disposed, because rendering needs the report.
            // The returned stream is not touched after that point.
            MemoryStream retorno = Export(reportViewer.LocalReport);
            reportViewer.LocalReport.Dispose();
            reportViewer.LocalReport.ReportPath = "";

            return retorno;
        }

        /// <summary>
        /// Resolves the GUID to the carteira id string, loads the stored summary for that id and
        /// date, and returns its Descricao as Texto, or an empty string when there is none. GET
        /// requests are allowed.
        /// </summary>
        public JsonResult ConsultaDadosPortfolio(string portfolio, DateTime data)
        {
            portfolio = new CarteiraNegocio().ConsultaCarteiraPorGuidCompleto(portfolio).Id.ToString();

            ResumoPortfolio resumoPortfolio = new ResumoPortfolio();

            using (ResumoPortfolioNegocio resumoPortfolioNegocio = new ResumoPortfolioNegocio()) resumoPortfolio = resumoPortfolioNegocio.GetCarteiraByPortfolioData(portfolio, data);

            return Json(new
            {
                Texto = resumoPortfolio == null ? "" : resumoPortfolio.Descricao
            }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Accepts only POST and returns the PosicaoNegocio result as existe, always together with
        /// a message. An idCarteira of -1 selects the text that mentions only the day; any other id
        /// selects the text that mentions both the day and the carteira.
        /// </summary>
        [HttpPostAttribute]
        public JsonResult ConsultaExistePosicaoResumoConcentracao(int idCarteira, DateTime data)
        {
            var existePosicao = new PosicaoNegocio().ConsultaExistePosicao(idCarteira, data);
            return Json(new
            {
                existe = existePosicao,
                mensagem = idCarteira == -1 ? "Não existe posição para esse dia informado." : "Não existe posição para esse dia e carteira informados."
            });
        }

        /// <summary>
        /// Renders the cedente liquidity concentration partial. A missing portfolio becomes 0, and
        /// an omitted date arrives as DateTime.MinValue; both go to DashBoardNegocio with the fixed
        /// 20 that all six concentration actions pass. The negócio object is disposed when the
        /// using block exits, after the view result is created.
        /// </summary>
        public ActionResult ConsultaQuadroConcentracaoLiquidezCedente(int? portfolio, DateTime data = new DateTime())
        {
            var idPortfolio = portfolio.GetValueOrDefault();
            using (var dashboardNegocio = new DashBoardNegocio())
            {
                var dados = dashboardNegocio.ConsultaQuadroConcentracaoLiquidezCedente(data, idPortfolio, 20);
                return PartialView("QuadroConcentracaoLiquidezCedente", dados);
            }
        }

        /// <summary>
        /// Follows the same pattern as the cedente liquidity action, for sacado liquidity
        /// concentration.
        /// </summary>
        public ActionResult ConsultaQuadroConcentracaoLiquidezSacado(int? portfolio, DateTime data = new DateTime())
        {
            var idPortfolio = portfolio.GetValueOrDefault();
            using (var dashboardNegocio = new DashBoardNegocio())
            {
                var dados = dashboardNegocio.ConsultaQuadroConcentracaoLiquidezSacado(data, idPortfolio, 20);
                return PartialView("QuadroConcentracaoLiquidezSacado", dados);
            }
        }

        /// <summary>
        /// Follows the same pattern, calling the cedente default-rate concentration query and its
        /// partial view.
        /// </summary>
        public ActionResult ConsultaQuadroConcentracaoInadimplenciaCedente(int? portfolio, DateTime data = new DateTime())
        {
            var idPortfolio = portfolio.GetValueOrDefault();
            using (var dashboardNegocio = new DashBoardNegocio())
            {
                var dados = dashboardNegocio.ConsultaQuadroConcentracaoInadimplenciaCedente(data, idPortfolio, 20);
                return PartialView("QuadroConcentracaoInadimplenciaCedente", dados);
            }
        }

        /// <summary>
        /// Follows the same pattern, calling the sacado default-rate concentration query and its
        /// partial view.
        /// </summary>
        public ActionResult ConsultaQuadroConcentracaoInadimplenciaSacado(int? portfolio, DateTime data = new DateTime())
        {
            var idPortfolio = portfolio.GetValueOrDefault();
            using (var dashboardNegocio = new DashBoardNegocio())
            {
                var dados = dashboardNegocio.ConsultaQuadroConcentracaoInadimplenciaSacado(data, idPortfolio, 20);
                return PartialView("QuadroConcentracaoInadimplenciaSacado", dados);
            }
        }

        /// <summary>
        /// Follows the same pattern, calling the cedente PDD concentration query and its partial
        /// view.
        /// </summary>
        public ActionResult ConsultaQuadroConcentracaoPDDCedente(int? portfolio, DateTime data = new DateTime())
        {
            var idPortfolio = portfolio.GetValueOrDefault();
            using (var dashboardNegocio = new DashBoardNegocio())
            {
                var dados = dashboardNegocio.ConsultaQuadroConcentracaoPDDCedente(data, idPortfolio, 20);
                return PartialView("QuadroConcentracaoPDDCedente", dados);
            }
        }

        /// <summary>
        /// Follows the same pattern, calling the sacado PDD concentration query and its partial
        /// view.
        /// </summary>
        public ActionResult ConsultaQuadroConcentracaoPDDSacado(int? portfolio, DateTime data = new DateTime())
        {
            var idPortfolio = portfolio.GetValueOrDefault();
            using (var dashboardNegocio = new DashBoardNegocio())
            {
                var dados = dashboardNegocio.ConsultaQuadroConcentracaoPDDSacado(data, idPortfolio, 20);
                return PartialView("QuadroConcentracaoPDDSacado", dados);
            }
        }
        #endregion
        /// <summary>
        /// Unlike MontarReportPortfolio, this action takes the numeric id and answers a denied user
        /// with JSON carrying sucesso false instead of a 403. An allowed request is added to
        /// _listExportacaoRelatorioResumoConcentracao under a freshly generated GUID, together with
        /// its date and id. The response returns only that GUID, which is the caller's sole handle
        /// on the entry.
        /// </summary>
        public JsonResult ChamarExportacaoResumoConcentracao(DateTime data, int portfolio)
        {
            if (!UsuarioSat() && !new UsuarioCarteiraNegocio().ConsultaCarteirasUsuario(GetUsuario().Id).Contains(portfolio))
                return Json(new { sucesso = false, message = "Carteira não autorizada." });

            Guid guid = Guid.NewGuid();

            _listExportacaoRelatorioResumoConcentracao.Add(new ExportacaoRelatorioResumoConcentracao { Data = data, Guid = guid, IdCarteira = portfolio });

            return Json(new { Guid = guid });
        }
    }
}
