/*
 * Builds the general summary PDF for a chosen date by filling a local RDLC report with formatted
 * parameters and chart tables, and serves a per-portfolio PDF through a separate builder.
 * RelatorioGeralReport gathers top-box totals, portal parameters and the display configuration
 * into a list of ReportParameter values. It then queries each dashboard series, copies the series
 * row by row into a DataTable taken from a new Teste instance, and registers that DataSet's table,
 * by position or by name, as a named report data source. Parameters are set only after every
 * source is added; the report is then exported to a stream, disposed, and returned with an
 * application/pdf content type.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Web.Mvc;
using System.Web.UI.WebControls;
using ALROREN.Model;
using ALROREN.Model.Dashboards;
using EvraTix;
using ALROREN.Portal.Models;
using Microsoft.Reporting.WebForms;
using Unit = System.Web.UI.WebControls.Unit;
using System.Collections.Generic;
using System.Web.Hosting;
using System.Data;
using System.Dynamic;
using System.Linq;
using System.Web;
using Microsoft.Reporting.WebForms;
using System.Web;
using System.Web.Mvc;
using Newtonsoft.Json;
using Atlas.Rec.Utils;
using System.Web.UI;
using NPOI.XSSF.UserModel; //Formato do XLSX  
using NPOI.HSSF.UserModel; //Format do XLS
using NPOI.SS.UserModel; //Formatos do Excel
using System.ServiceModel.Activation;

namespace ALROREN.Portal.Controllers
{
    public partial class DashBoardController : BaseController
    {
        /// <summary>
        /// Every parameter and data source name used here must match one declared in
        /// ResumoGeralPatrimonio.rdlc. The date drives most queries, but DadosQuadrosIniciaisGeral,
        /// ConsultaVencidos and the two accumulated figures are called with no date argument.
        /// </summary>
        public FileResult RelatorioGeralReport(DateTime data)
        {
            // Local processing mode renders the RDLC in-process, from the file and data sources
            // supplied below, rather than from a report server.
            var reportViewer = new ReportViewer
            {
                ProcessingMode = ProcessingMode.Local,
                SizeToReportContent = false,
                AsyncRendering = false,
                Width = Unit.Percentage(100),
                Height = Unit.Percentage(100),
                BorderWidth = 0,
                BorderStyle = System.Web.UI.WebControls.BorderStyle.None
            };

            // MapPath resolves the virtual ~/Reports folder to a physical path, and the file name
            // is appended with a backslash separator, so the resulting path has a Windows form.
            var reportPath = System.Web.Hosting.HostingEnvironment.MapPath("~/Reports");
            var reportPathRdl = reportPath + "\\ResumoGeralPatrimonio.rdlc";

            reportViewer.LocalReport.ReportPath = reportPathRdl;
            var listaParametros = new List<ReportParameter>();

            // The top-box values are fetched first because every amount and percentage parameter
            // below reads from this one object.
            var quadroTopo = DadosQuadrosIniciaisGeral();
            // Only the first portal parameter record is used. On an empty list FirstOrDefault
            // yields null, and the null-conditional reads below turn that into an empty logo and
            // an empty disclaimer.
            var parametros = new DadosParametrosNegocio().Listar().FirstOrDefault();

            // With no portal parameters, or none with a logo, the logo is empty. The logo goes to
            // the report as Base64 text, and the report is told it is a JPEG.
            var logoBase64 = parametros?.Logo != null ? Convert.ToBase64String(parametros.Logo, 0, parametros.Logo.Length) : "";

            listaParametros.Add(new ReportParameter("LogoLamina", logoBase64));
            listaParametros.Add(new ReportParameter("LogoLaminaTipoArquivo", "image/jpeg"));

            // The disclaimer becomes an empty string when either the record or its Disclaimer is
            // null.
            string Disclaimer = parametros?.Disclaimer != null ? parametros.Disclaimer : "";

            listaParametros.Add(new ReportParameter("Disclaimer", Disclaimer));



            // Amounts are formatted with the pt-BR culture whatever the server culture is. N with
            // no precision gives two decimals, so 1234567.891 becomes "1.234.567,89".
            var valorDireitosCreditorios =
                string.Format(CultureInfo.GetCultureInfo("pt-BR"), "{0:N}", quadroTopo.ValorDireitosCreditorios);
            listaParametros.Add(new ReportParameter("DireitoCreditorios", valorDireitosCreditorios));

            // decimal.Round uses banker's rounding, and the result prints in the current thread
            // culture rather than pt-BR. So 12.345 becomes 12.34 and then "12.34%" or "12,34%"
            // depending on that culture, and 5 prints as "5%" with no padded decimals.
            string perDireitoCreditorios = decimal.Round(quadroTopo.PercDireitosCreditorios, 2).ToString() + "%";
            listaParametros.Add(new ReportParameter("DireitosCreditoriosPerc", perDireitoCreditorios));

            var valorVencidosNaoPagos =
                string.Format(CultureInfo.GetCultureInfo("pt-BR"), "{0:N}", quadroTopo.ValorVencidosNaoPagos);
            listaParametros.Add(new ReportParameter("VencidosNaoPagos", valorVencidosNaoPagos));

            string percVencidosNaoPagos = decimal.Round(quadroTopo.PercVencidosNaoPagos, 2).ToString() + "%";
            listaParametros.Add(new ReportParameter("VencidosNaoPagosPerc", percVencidosNaoPagos));

            var pdd = string.Format(CultureInfo.GetCultureInfo("pt-BR"), "{0:N}", quadroTopo.ValorPdd);
            listaParametros.Add(new ReportParameter("ValorPDD", pdd));

            string percPdd = decimal.Round(quadroTopo.PercPdd, 2).ToString() + "%";
            listaParametros.Add(new ReportParameter("ValorPddPerc", percPdd));

            var patrimonio = string.Format(CultureInfo.GetCultureInfo("pt-BR"), "{0:N}", quadroTopo.ValorPatrimonio);
            listaParametros.Add(new ReportParameter("PatrimonioTotal", patrimonio));

            // The report gets its font family as a parameter, fixed here to Arial.
            listaParametros.Add(new ReportParameter("Fonte", "Arial"));

            // Both dates use the server's current-culture short date pattern, not pt-BR.
            // DataEmissao is the server's local date at the moment of the request.
            var dataDia = data.ToShortDateString();
            listaParametros.Add(new ReportParameter("DataDia", dataDia));

            listaParametros.Add(new ReportParameter("DataEmissao", DateTime.Now.ToShortDateString()));

            // ListarPrimeiro must return a record, because every flag below is read from it
            // without a null check. Each flag becomes "SIM" only when it equals 1; 0 or any other
            // number becomes "NÃO".
            var configuracaoRelatorio = new ConfiguracaoRelatorioNegocio().ListarPrimeiro();

            listaParametros.Add(new ReportParameter("ExibirDireitosCreditorios",
                configuracaoRelatorio.ExibirDireitosCreditorios == 1 ? "SIM" : "NÃO"));
            listaParametros.Add(new ReportParameter("ExibirDireitosCreditoriosVencer",
                configuracaoRelatorio.ExibirDireitosCreditoriosVencer == 1 ? "SIM" : "NÃO"));
            listaParametros.Add(new ReportParameter("ExibirVencidosNaoPagos",
                configuracaoRelatorio.ExibirVencidosNaoPagos == 1 ? "SIM" : "NÃO"));
            listaParametros.Add(new ReportParameter("ExibirPdd",
                configuracaoRelatorio.ExibirPdd == 1 ? "SIM" : "NÃO"));
            listaParametros.Add(new ReportParameter("ExibirPatrimonio",
                configuracaoRelatorio.ExibirPatrimonio == 1 ? "SIM" : "NÃO"));
            listaParametros.Add(new ReportParameter("Exibir12Meses",
                configuracaoRelatorio.Exibir12Meses == 1 ? "SIM" : "NÃO"));
            listaParametros.Add(new ReportParameter("ExibirFluxoLiquidezFuturo",
                configuracaoRelatorio.ExibirFluxoLiquidezFuturo == 1 ? "SIM" : "NÃO"));
            listaParametros.Add(new ReportParameter("ExibirEvolucaoInadimplecia",
                configuracaoRelatorio.ExibirEvolucaoInadimplecia == 1 ? "SIM" : "NÃO"));
            listaParametros.Add(new ReportParameter("ExibirEvolucaoPDD",
                configuracaoRelatorio.ExibirEvolucaoPDD == 1 ? "SIM" : "NÃO"));
            listaParametros.Add(new ReportParameter("ExibirQuadroTaxas",
                configuracaoRelatorio.ExibirQuadroTaxas == 1 ? "SIM" : "NÃO"));
            listaParametros.Add(new ReportParameter("ExibirConcentracaoPortfolio",
                configuracaoRelatorio.ExibirConcentracaoPortfolio == 1 ? "SIM" : "NÃO"));
            listaParametros.Add(new ReportParameter("ExibirConcentracaoCedente",
                configuracaoRelatorio.ExibirConcentracaoCedente == 1 ? "SIM" : "NÃO"));
            listaParametros.Add(new ReportParameter("ExibirConcentracaoSacado",
                configuracaoRelatorio.ExibirConcentracaoSacado == 1 ? "SIM" : "NÃO"));
            listaParametros.Add(new ReportParameter("ExibirConcentracaoTipoRecebivel",
                configuracaoRelatorio.ExibirConcentracaoTipoRecebivel == 1 ? "SIM" : "NÃO"));
            listaParametros.Add(new ReportParameter("ExibirGrafico10MaioresPortfolios",
                configuracaoRelatorio.ExibirGrafico10MaioresPortfolios == 1 ? "SIM" : "NÃO"));
            listaParametros.Add(new ReportParameter("ExibirGrafico10MaioresCedentes",
                configuracaoRelatorio.ExibirGrafico10MaioresCedentes == 1 ? "SIM" : "NÃO"));
            listaParametros.Add(new ReportParameter("ExibirGrafico10MaioresSacados",
                configuracaoRelatorio.ExibirGrafico10MaioresSacados == 1 ? "SIM" : "NÃO"));
            listaParametros.Add(new ReportParameter("ExibirGraficoMinimoDC",
            configuracaoRelatorio.ExibirGraficoMinimoDC == 1 ? "SIM" : "NÃO"));
            listaParametros.Add(new ReportParameter("ExibirGraficoMaximoPdd",
                configuracaoRelatorio.ExibirGraficoMaximoPdd == 1 ? "SIM" : "NÃO"));

            //Gráfico de evolução

            var listaEvolucao = MountDadosGrafico12MesesReport("0", data);

            // The evolution series is materialised once with ToList before it is copied into the
            // chart table.
            var lineChartData = listaEvolucao.ToList();

            // A fresh Teste instance supplies the typed table, and Clear removes any rows it
            // already holds, so only this request's rows reach the report.
            var dtDadosGrafico12Meses = new Teste().GraficosEvolucao;
            dtDadosGrafico12Meses.Clear();

            // Each item becomes one row. Every column name written here must exist in the table's
            // schema, or the DataRow indexer throws ArgumentException.
            foreach (var item in lineChartData)
            {
                var row = dtDadosGrafico12Meses.NewRow();
                row["DescricaoDireitos"] = @item.DescricaoDireitos;
                row["DescricaoVencidos"] = @item.DescricaoVencidos;
                row["DescricaoPDD"] = @item.DescricaoPDD;
                row["ValorDireitos"] = @item.ValorDireitos;
                row["ValorVencidos"] = @item.ValorVencidos;
                row["ValorPDD"] = @item.ValorPDD;
                row["Patrimonio"] = @item.Patrimonio;
                dtDadosGrafico12Meses.Rows.Add(row);
            }

            // The source is registered by position in the owning DataSet, so index 4 must be the
            // table filled above; reordering the DataSet's tables would feed this chart a
            // different table.
            reportViewer.LocalReport.DataSources.Add(new ReportDataSource("GraficoEvolucao",
                dtDadosGrafico12Meses.DataSet.Tables[4]));

            //Gráfico de Vencidos
            var quadroVencimento = ConsultaVencidos();

            var dtQuadroVencidosNaoPagos = new Teste().Vencidos;

            dtQuadroVencidosNaoPagos.Clear();

            // Each overdue bracket contributes only its Faixa label and its Valor.
            foreach (var item in quadroVencimento)
            {
                var row = dtQuadroVencidosNaoPagos.NewRow();
                row["Faixa"] = @item.Faixa;
                row["Valor"] = @item.Valor;
                dtQuadroVencidosNaoPagos.Rows.Add(row);
            }
            // Index 0 of the DataSet is taken as the overdue table.
            reportViewer.LocalReport.DataSources.Add(new ReportDataSource("VencimentoNaoPagos",
                dtQuadroVencidosNaoPagos.DataSet.Tables[0]));

            //Gráfico da PDD
            var listaQuadroPdd = MountPDDReport(0, data);
            var dtQuadroPdd = new Teste().DadosPdd;

            // The monetary and percentage values are turned into two-decimal N2 strings in the
            // current culture before assignment. For example, 1500.5 becomes "1,500.50" under
            // en-US.
            foreach (var item in listaQuadroPdd)
            {
                var row = dtQuadroPdd.NewRow();
                row["Faixa"] = @item.DescricaoFaixa;
                row["ValorNaoVencidos"] = @item.ValorNaoVencidos.ToString("N2");
                row["ValorVencidos"] = @item.ValorVencidos.ToString("N2");
                row["Total"] = @item.Total.ToString("N2");
                row["Risco"] = @item.Risco;
                row["Percentual"] = @item.Perc.ToString("N2");
                row["IdCarteira"] = @item.IdCarteira;
                dtQuadroPdd.Rows.Add(row);
            }

            // This source is looked up by the table name DadosPdd, not by position.
            reportViewer.LocalReport.DataSources.Add(new ReportDataSource("DadosPdd",
                dtQuadroPdd.DataSet.Tables["DadosPdd"]));

            var listaInadimplencia = MountEvolucaoInadimplencia("0", data);

            var dtGraficoInadimplencia = new Teste().EvolucaoInadiplemencia;

            // A running counter, starting at 1, is appended to each description, so two items
            // described "X" become "X1" and "X2" and each chart point gets a distinct label.
            int descricao = 1;
            foreach (var item in listaInadimplencia)
            {
                var row = dtGraficoInadimplencia.NewRow();
                row["Ordem"] = @item.Ordem;
                row["Descricao"] = @item.Descricao + @descricao;
                row["Valor"] = @item.Valor;
                dtGraficoInadimplencia.Rows.Add(row);
                descricao++;
            }

            // Index 2 of the DataSet is taken as the delinquency evolution table.
            reportViewer.LocalReport.DataSources.Add(new ReportDataSource("EvolucaoInadimplecia",
                  dtGraficoInadimplencia.DataSet.Tables[2]));

            var listaPDD = MountEvolucaoPDD("0", data);

            var dtGraficoPdd = new Teste().EvolucaoPDD;

            // The counter is reset so the PDD evolution labels also start at 1.
            descricao = 1;
            foreach (var item in listaPDD)
            {
                var row = dtGraficoPdd.NewRow();
                row["Ordem"] = @item.Ordem;
                row["Descricao"] = @item.Descricao + @descricao;
                row["Valor"] = @item.Valor;
                dtGraficoPdd.Rows.Add(row);
                descricao++;

            }

            // Index 3 of the DataSet is taken as the PDD evolution table.
            reportViewer.LocalReport.DataSources.Add(new ReportDataSource("EvolucaoPDD",
                  dtGraficoPdd.DataSet.Tables[3]));

            //Quadro Taxas

            var quadroTaxa = new DashBoardQuadrosTaxasReceitaNegocio().ListarPorData(data);

            // The rate-box figures come from ListarPorData for the same date. Income amounts are
            // N2 strings in the current culture, with no percent sign.
            listaParametros.Add(new ReportParameter("ReceitaFinanceiraMes",
                quadroTaxa.ReceitaFinanceiraMes.ToString("N2")));
            listaParametros.Add(new ReportParameter("ReceitaFinanceiraAno",
                quadroTaxa.ReceitaFinanceiraAno.ToString("N2")));
            listaParametros.Add(new ReportParameter("ReceitaFinanceira12Meses",
                quadroTaxa.ReceitaFinanceira12Meses.ToString("N2")));
            // Each rate is rounded to two places with Math.Round and then formatted with N2 plus a
            // percent sign. The twelve-month forecast just below gets no percent sign.
            listaParametros.Add(new ReportParameter("TaxaMediaInadimplencia",
                Math.Round(quadroTaxa.TaxaInadimplencia, 2).ToString("N2") + "%"));
            listaParametros.Add(new ReportParameter("TaxaMediaPDD",
                Math.Round(quadroTaxa.TaxaMediaDevedoresDuvidosos, 2).ToString("N2") + "%"));
            listaParametros.Add(new ReportParameter("PrevisaoInadimplencia12Meses",
                Math.Round(quadroTaxa.PrevisaoInadimplencia12Meses, 2).ToString("N2")));
            // The accumulated figures come from helper methods already as text and are passed
            // straight through.
            listaParametros.Add(new ReportParameter("AcumuladoInadimplencia", AcumuladoInadimplencia()));
            listaParametros.Add(new ReportParameter("TaxaMediaRetorno12Meses",
                Math.Round(quadroTaxa.TaxaRetorno12Meses, 2).ToString("N2") + "%"));
            listaParametros.Add(new ReportParameter("TaxaMediaRetornoDesdeInicio",
                Math.Round(quadroTaxa.TaxaRetornoDesdeInicio, 2).ToString("N2") + "%"));
            listaParametros.Add(new ReportParameter("AcumuladoPDD", AcumuladoPDD()));

            // Fluxo de liquidez futuro
            var liquidezFuturoDados = ConsultaDadosLiquidezFuturo(data, "");

            // Each liquidity bucket carries its Ordem along with Descricao, Valor and Percentual,
            // and the table is registered below under the name LiquidezFuturo.
            var dtLiquidezFuturo = new Teste().LiquidezFuturo;

            dtLiquidezFuturo.Clear();

            foreach (var item in liquidezFuturoDados)
            {
                var row = dtLiquidezFuturo.NewRow();
                row["Descricao"] = @item.Descricao;
                row["Valor"] = @item.Valor;
                row["Percentual"] = @item.Percentual;
                row["Ordem"] = @item.Ordem;
                dtLiquidezFuturo.Rows.Add(row);
            }
            reportViewer.LocalReport.DataSources.Add(new ReportDataSource("LiquidezFuturo",
                dtLiquidezFuturo.DataSet.Tables["LiquidezFuturo"]));

            //Quadro de Concentração
            //Sacado
            var listaSacado = MountQuadroConcentracaoSacado(0, data);

            // The three concentration tables share the Id, Descricao, Valor, Porcentagem layout.
            // They are registered at DataSet positions 5, 6 and 7, so those indices must match the
            // sacado, cedente and portfolio tables.
            var dtConcentracaoPorSacado = new Teste().ConcentracaoPorSacado;
            dtConcentracaoPorSacado.Clear();

            foreach (var item in listaSacado)
            {
                var row = dtConcentracaoPorSacado.NewRow();
                row["Id"] = @item.Id;
                row["Descricao"] = @item.Descricao;
                row["Valor"] = @item.Valor;
                row["Porcentagem"] = @item.Porcentagem;
                dtConcentracaoPorSacado.Rows.Add(row);
            }
            reportViewer.LocalReport.DataSources.Add(new ReportDataSource("ConcentracaoPorSacado",
                dtConcentracaoPorSacado.DataSet.Tables[5]));

            //Cedente
            var listaCedente = MountQuadroConcentracaoCedente(0, data);

            var dtConcentracaoPorCedente = new Teste().ConcentracaoPorCedente;
            dtConcentracaoPorCedente.Clear();

            foreach (var item in listaCedente)
            {
                var row = dtConcentracaoPorCedente.NewRow();
                row["Id"] = @item.Id;
                row["Descricao"] = @item.Descricao;
                row["Valor"] = @item.Valor;
                row["Porcentagem"] = @item.Porcentagem;
                dtConcentracaoPorCedente.Rows.Add(row);
            }
            reportViewer.LocalReport.DataSources.Add(new ReportDataSource("ConcentracaoPorCedente",
                dtConcentracaoPorCedente.DataSet.Tables[6]));

            //Portfólio
            var listaPortfolio = MountQuadroConcentracaoPortfolios(data);

            var dtConcentracaoPorPortfolio = new Teste().ConcentracaoPorPortfolio;
            dtConcentracaoPorPortfolio.Clear();

            foreach (var item in listaPortfolio)
            {
                var row = dtConcentracaoPorPortfolio.NewRow();
                row["Id"] = @item.Id;
                row["Descricao"] = @item.Descricao;
                row["Valor"] = @item.Valor;
                row["Porcentagem"] = @item.Porcentagem;
                dtConcentracaoPorPortfolio.Rows.Add(row);
            }
            reportViewer.LocalReport.DataSources.Add(new ReportDataSource("ConcentracaoPorPortfolio",
                dtConcentracaoPorPortfolio.DataSet.Tables[7]));


            //Top 10 Maiores

            listaParametros.Add(new ReportParameter("PercMaioresSacados", PercentualMaioresSacadoGrafico(0, data)));
            // Each largest-items percentage is computed by its own helper for the same date and
            // passed as a ready-made string.
            listaParametros.Add(new ReportParameter("PercMaioresCedentes", PercentualMaioresCedentesGrafico(0, data)));
            listaParametros.Add(new ReportParameter("PercMaioresPortfolio", PercentualMaioresPortfoliosGrafico(data)));

            //Maiores Portfolios
            var listaMaioresPortfolios = MountDadosPortfolioGrafico(data);

            // The largest portfolio, sacado and cedente charts each copy only Valor and Descricao.
            // They are registered at positions 8, 9 and 10.
            var dtMaioresPortfolio = new Teste().MaioresPortfolio;
            dtMaioresPortfolio.Clear();

            foreach (var item in listaMaioresPortfolios)
            {
                var row = dtMaioresPortfolio.NewRow();
                row["Valor"] = @item.Valor;
                row["Descricao"] = @item.Descricao;
                dtMaioresPortfolio.Rows.Add(row);
            }
            reportViewer.LocalReport.DataSources.Add(new ReportDataSource("MaioresPortfolio",
                dtMaioresPortfolio.DataSet.Tables[8]));

            //Maiores Sacados
            var listaMaioresSacados = MountDadosSacadoGrafico(0, data);

            var dtMaioresSacados = new Teste().MaioresSacados;
            dtMaioresSacados.Clear();

            foreach (var item in listaMaioresSacados)
            {
                var row = dtMaioresSacados.NewRow();
                row["Valor"] = @item.Valor;
                row["Descricao"] = @item.Descricao;
                dtMaioresSacados.Rows.Add(row);
            }
            reportViewer.LocalReport.DataSources.Add(new ReportDataSource("MaioresSacados",
                dtMaioresSacados.DataSet.Tables[9]));

            //Maiores Cedentes
            var listaMaioresCedentes = MountDadosCedenteGrafico(0, data);

            var dtMaioresCedentes = new Teste().MaioresCedentes;
            dtMaioresCedentes.Clear();

            foreach (var item in listaMaioresCedentes)
            {
                var row = dtMaioresCedentes.NewRow();
                row["Valor"] = @item.Valor;
                row["Descricao"] = @item.Descricao;
                dtMaioresCedentes.Rows.Add(row);
            }
            reportViewer.LocalReport.DataSources.Add(new ReportDataSource("MaioresCedentes",
                dtMaioresCedentes.DataSet.Tables[10]));

            //Graficos Mínimo DC e Máximo PDD
            var lista = MountDadosTItulosGrafico(0, data);
            // The Titulos source gets the list from MountDadosTItulosGrafico directly, with no
            // DataTable copy, so that list's item properties must match the dataset fields the
            // report reads.
            reportViewer.LocalReport.DataSources.Add(new ReportDataSource("Titulos", lista));

            // Parameters are set after all data sources and before export. SetParameters checks
            // the names against the parameters declared in the RDLC, so a name the report does not
            // declare raises an exception and fails the request.
            reportViewer.LocalReport.SetParameters(listaParametros);
            // Export renders the local report and returns the stream that the FileStreamResult
            // below writes to the response.
            var stream = Export(reportViewer.LocalReport);
            // The report is disposed and its path cleared only after Export has produced the
            // stream. The stream stays open for FileStreamResult, which writes and closes it.
            reportViewer.LocalReport.Dispose();
            reportViewer.LocalReport.ReportPath = "";

            return new FileStreamResult(stream, "application/pdf");
        }

        /// <summary>
        /// The date and portfolio string go to MontarReportPortfolio, and the stream it returns is
        /// written to the response as application/pdf.
        /// </summary>
        public FileResult RelatorioPortfolioReport(DateTime data, string portfolio)
        {
            var stream = MontarReportPortfolio(data, portfolio);

            return new FileStreamResult(stream, "application/pdf");
        }
    }
}
