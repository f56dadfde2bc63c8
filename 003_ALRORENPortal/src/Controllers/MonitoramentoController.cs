/*
 * Serves the portfolio ("carteira") monitoring page. It lists the portfolios a user may see,
 * returns grid partials of monitoring results for one date or a date range, and renders a PDF
 * report for a range. The PDF takes two requests that share the static list
 * _dadosExportarMonitoramentos. ChamarGeracaoRelatorio runs the query, stores the sorted rows
 * under a new Guid and returns that Guid as JSON. GerarRelatorio then looks up the Guid, builds
 * RDLC parameters and data tables from the stored rows, renders the PDF and removes the entry, so
 * it only works after ChamarGeracaoRelatorio has run in the same process. Where access is checked,
 * users for whom UsuarioSat() is true see every portfolio, and others see only the ids returned by
 * ConsultaCarteirasUsuario.
 */
using Atlas.Rec.Utils.Utils;
using ALROREN.Model;
using ALROREN.Model.ViewModel;
using EvraTix;
using Microsoft.Reporting.WebForms;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Web.Hosting;
using System.Web.Mvc;
using System.Web.UI.WebControls;

namespace ALROREN.Portal.Controllers
{
    public class MonitoramentoController : BaseController
    {
        // GET: Monitoramento
        public ActionResult Index()
        {
            // The combo list is already narrowed to the current user's portfolios by
            // ConsultaCarteiras.
            ViewBag.Carteiras = ConsultaCarteiras();
            return View();
        }

        [HttpPost]
        public ActionResult ConsultaMonitoramento(DateTime dataConsulta)
        {
            // Queries a single date, and the second argument is a fixed 0 rather than a portfolio
            // chosen by the caller.
            IEnumerable<MonitoramentoVM> result = new DashBoardNegocio().ConsultaMonitoramento(dataConsulta, 0);

            return PartialView("_GridMonitoramento", result);
        }

        [HttpPost]
        public ActionResult ConsultaMonitoramentoPeriodo(DateTime dataInicial, DateTime dataFim, int idCarteira)
        {
            // Returns 403 before any query when the user is not a UsuarioSat user and idCarteira
            // is not among the portfolio ids linked to the user. The same check guards
            // ChamarGeracaoRelatorio.
            if (!UsuarioSat() && !new UsuarioCarteiraNegocio().ConsultaCarteirasUsuario(GetUsuario().Id).Contains(idCarteira))
                return new HttpStatusCodeResult(403);

            IEnumerable<MonitoramentoVM> result = new DashBoardNegocio().ConsultaMonitoramentoPeriodo(dataInicial, dataFim, idCarteira);

            return PartialView("_GridMonitoramento", result);
        }

        [HttpPost]
        public ActionResult CarregarModalMonitoramento(string dados)
        {
            // The modal is built from a MonitoramentoVM sent back by the client as a JSON string,
            // so no lookup is made. The JSON property names must map onto MonitoramentoVM for
            // Newtonsoft.Json to fill it.
            var model = JsonConvert.DeserializeObject<MonitoramentoVM>(dados);

            return PartialView("_ModalMonitoramento", model);
        }

        /// <summary>
        /// Because it is static, one list is shared by every controller instance and request in the
        /// application process, and every read and write locks on the list itself. Entries live
        /// from ChamarGeracaoRelatorio until GerarRelatorio removes them, and they exist only in
        /// memory.
        /// </summary>
        public static List<DadosExportarMonitoramento> _dadosExportarMonitoramentos = new List<DadosExportarMonitoramento>();

        [HttpPost]
        public ActionResult ChamarGeracaoRelatorio(DateTime dataInicial, DateTime dataFim, int idCarteira)
        {
            if (!UsuarioSat() && !new UsuarioCarteiraNegocio().ConsultaCarteirasUsuario(GetUsuario().Id).Contains(idCarteira))
                return new HttpStatusCodeResult(403);

            // This Guid is the only key that links this request to the later GerarRelatorio call.
            var guid = Guid.NewGuid();

            IEnumerable<MonitoramentoVM> result = new DashBoardNegocio().ConsultaMonitoramentoPeriodo(dataInicial, dataFim, idCarteira);

            // Rows are sorted by DataProcessamento here, so the detail rows in the report come out
            // in date order. ToList fixes the result, so GerarRelatorio works from this stored
            // copy instead of querying again.
            lock (_dadosExportarMonitoramentos) _dadosExportarMonitoramentos.Add(new DadosExportarMonitoramento
            {
                Guid= guid,
                DataInicio = dataInicial,
                DataFim = dataFim,
                IdCarteira = idCarteira,
                Dados = result.OrderBy(x=>x.DataProcessamento).ToList()
            });

            // GerarRelatorio receives this Guid back as a string to find the stored rows.
            return Json(new GuidResult<Guid>(guid));
        }

        /// <summary>
        /// Renders the rows stored under guid as a PDF from Reports\RelatorioMonitoramento.rdlc and
        /// then drops the entry, so each Guid yields one report. The parameter names and the two
        /// data source names below must match those declared in that RDLC file.
        /// </summary>
        public FileResult GerarRelatorio(string guid)
        {
            DadosExportarMonitoramento dados;
            // Matches against Guid.ToString(), which gives the lowercase, hyphenated 36-character
            // form. A guid sent in braces or in upper case finds no entry.
            lock (_dadosExportarMonitoramentos) dados = _dadosExportarMonitoramentos.FirstOrDefault(x => x.Guid.ToString() == guid);
            var result = dados.Dados;
            var parameters = new List<ReportParameter>();
            var viewer = new ReportViewer();
            viewer.ProcessingMode = ProcessingMode.Local;
            viewer.SizeToReportContent = false;
            viewer.AsyncRendering = false;
            viewer.Width = Unit.Percentage(100);
            viewer.Height = Unit.Percentage(100);
            viewer.BorderWidth = Unit.Pixel(0);
            viewer.BorderStyle = BorderStyle.None;

            var pathRelatorios = "~/Reports";
            var rptPath = HostingEnvironment.MapPath(pathRelatorios);
            var rdlc = $"RelatorioMonitoramento";
            // MapPath turns ~/Reports into a physical folder, and the RDLC file name is joined to
            // it with a backslash.
            viewer.LocalReport.ReportPath = rptPath + @"\" + rdlc + ".rdlc";

            // Only the first record returned by Listar() supplies the logo and the disclaimer.
            var parametros = new DadosParametrosNegocio().Listar().FirstOrDefault();
            // The logo reaches the report as a Base64 string, or as an empty string when there is
            // no parameter record or no logo bytes. LogoLaminaTipoArquivo always declares it as
            // JPEG.
            var LogoLamina = parametros?.Logo != null ? Convert.ToBase64String(parametros.Logo, 0, parametros.Logo.Length) : "";
            parameters.Add(new ReportParameter("LogoLamina", LogoLamina));
            parameters.Add(new ReportParameter("Fonte", "Arial"));
            var LogoLaminaTipoArquivo = "image/jpeg";
            parameters.Add(new ReportParameter("LogoLaminaTipoArquivo", LogoLaminaTipoArquivo));

            var DisclaimerValue = parametros.Disclaimer ?? "";
            parameters.Add(new ReportParameter("Disclaimer", DisclaimerValue));

            var Carteira = new CarteiraNegocio().GetCarteiraById(dados.IdCarteira);
            parameters.Add(new ReportParameter("Carteira", Carteira.Nome));

            // ToShortDateString follows the server's current culture, and the period reads as
            // start date, " à ", end date.
            parameters.Add(new ReportParameter("DataDia", $"{dados.DataInicio.ToShortDateString()} à {dados.DataFim.ToShortDateString()}"));
            parameters.Add(new ReportParameter("DataEmissao", DateTime.Now.ToShortDateString()));

            // Counts are taken over the stored rows. For example, with 10 rows where 2 have
            // StatusGlobal "Desenquadrado" and 3 contain "Alerta", the results are TotalDias 10,
            // DiasDesenquadrados 2, DiasAlertas 3 and DiasEnquadrados 8.
            parameters.Add(new ReportParameter("TotalDias", result.Count().ToString()));
            var diasDesenquadrados = result.Count(x => x.StatusGlobal == "Desenquadrado");
            parameters.Add(new ReportParameter("DiasDesenquadrados", diasDesenquadrados.ToString()));
            // "Alerta" is matched as a substring, while "Desenquadrado" must match exactly.
            var diasAlertas = result.Count(x => x.StatusGlobal.Contains("Alerta"));
            parameters.Add(new ReportParameter("DiasAlertas", diasAlertas.ToString()));
            // Any status other than exactly "Desenquadrado" counts here, alert days included, so
            // DiasEnquadrados plus DiasDesenquadrados always equals TotalDias.
            var diasEnquadrados = result.Count(x => x.StatusGlobal != "Desenquadrado");
            parameters.Add(new ReportParameter("DiasEnquadrados", diasEnquadrados.ToString()));

            // A rule is listed once if at least one stored row has its Validar flag set. With no
            // rows, every Any is false and the rule table stays empty.
            var regrasMonitoradas = new List<string>();
            var verificacaoDC = result.Any(x => x.ValidarDc);
            var verificacaoPDD = result.Any(x => x.ValidarPdd);
            var verificacaoConcentracaoCedente = result.Any(x => x.ValidarConcentracaoCedente);
            var verificacaoConcentracaoSacado = result.Any(x => x.ValidarConcentracaoSacado);
            var verificacaoPrazoMedio = result.Any(x => x.ValidarPrazoMedio);
            var verificacaoConcentracaoSacadoAgrupado = result.Any(x => x.ValidarConcentracaoSacadoAgrupado);
            var verificacaoConcentracaoMaximaCoobrigacao = result.Any(x => x.ValidarConcentracaoMaximaCoobrigacao);
            var verificacaoConcentracaoMaximaGrupoEconomico = result.Any(x => x.ValidarConcentracaoMaximaGrupoEconomico);
            var verificacaoConcentracaoMaximaCoobrigacaoAgrupado= result.Any(x => x.ValidarConcentracaoMaximaCoobrigacaoAgrupado);
            var verificacaoConcentracaoMaximaGrupoEconomicoAgrupado = result.Any(x => x.ValidarConcentracaoMaximaGrupoEconomicoAgrupado);


            // The labels match those written to the Regra column of the detail rows below, and
            // they appear in this fixed order.
            if (verificacaoDC) regrasMonitoradas.Add("Mínimo Direitos Creditórios");
            if (verificacaoPDD) regrasMonitoradas.Add("Máximo PDD");
            if (verificacaoConcentracaoCedente) regrasMonitoradas.Add("Máximo Concentração Cedente");
            if (verificacaoConcentracaoSacado) regrasMonitoradas.Add("Máximo Concentração Sacado");
            if (verificacaoPrazoMedio) regrasMonitoradas.Add("Máximo Dias Prazo Média");
            if (verificacaoConcentracaoSacadoAgrupado) regrasMonitoradas.Add("Máximo Concentração Sacado Agrupado");
            if (verificacaoConcentracaoMaximaCoobrigacao) regrasMonitoradas.Add("Máximo Concentração Coobrigação");
            if (verificacaoConcentracaoMaximaGrupoEconomico) regrasMonitoradas.Add("Máximo Concentração Grupo Econômico");
            if (verificacaoConcentracaoMaximaCoobrigacaoAgrupado) regrasMonitoradas.Add("Máximo Concentração Coobrigação Agrupado");
            if (verificacaoConcentracaoMaximaGrupoEconomicoAgrupado) regrasMonitoradas.Add("Máximo Concentração Grupo Econômico Agrupado");

            // Each table comes from a new instance of the typed data set Teste, and Clear empties
            // it before rows are added.
            Teste.MonitoramentoRegrasDataTable dTRegrasSelecionadas = new Teste().MonitoramentoRegras;
            dTRegrasSelecionadas.Clear();

            foreach (var regra in regrasMonitoradas)
            {
                var row = dTRegrasSelecionadas.NewRow();
                row["Regra"] = regra;
                dTRegrasSelecionadas.Rows.Add(row);
            }

            // "MonitoramentoRegras" must equal the dataset name in the RDLC, and the table is read
            // back from its DataSet under the same name.
            viewer.LocalReport.DataSources.Add(
                    new ReportDataSource("MonitoramentoRegras", dTRegrasSelecionadas.DataSet.Tables["MonitoramentoRegras"]));

            Teste.MonitoramentoCarteiraDataTable dt = new Teste().MonitoramentoCarteira;
            dt.Clear();

            // Each stored row adds one detail row per rule flagged on it, with the limit in
            // ConcentracaoCarteira and the measured value in ConcentracaoApurada. For example, 5
            // rows that each validate DC and PDD give 10 detail rows, with DC before PDD within
            // each day.
            foreach (var regra in result)
            {
                if (regra.ValidarDc)
                {
                    var row = dt.NewRow();
                    row["IdCarteira"] = regra.IdCarteira;
                    row["Data"] = regra.DataProcessamentoDescricao;
                    row["Regra"] = "Mínimo Direitos Creditórios";
                    // Limits and measured values become strings through
                    // NumberUtils.ConvertToPercentual, except for the average-term rule.
                    row["ConcentracaoCarteira"] = NumberUtils.ConvertToPercentual(regra.ValorDcMinimo);
                    row["ConcentracaoApurada"] = NumberUtils.ConvertToPercentual(regra.ValorDcApurado);
                    row["Status"] = regra.StatusDc;
                    dt.Rows.Add(row);
                }

                if (regra.ValidarPdd)
                {
                    var row = dt.NewRow();
                    row["IdCarteira"] = regra.IdCarteira;
                    row["Data"] = regra.DataProcessamentoDescricao;
                    row["Regra"] = "Máximo PDD";
                    row["ConcentracaoCarteira"] = NumberUtils.ConvertToPercentual(regra.ValorPddMaximo);
                    row["ConcentracaoApurada"] = NumberUtils.ConvertToPercentual(regra.ValorPddApurado);
                    row["Status"] = regra.StatusPdd;
                    dt.Rows.Add(row);
                }

                if (regra.ValidarConcentracaoCedente)
                {
                    var row = dt.NewRow();
                    row["IdCarteira"] = regra.IdCarteira;
                    row["Data"] = regra.DataProcessamentoDescricao;
                    row["Regra"] = "Máximo Concentração Cedente";
                    row["ConcentracaoCarteira"] = NumberUtils.ConvertToPercentual(regra.ValorConcentracaoCedente);
                    row["ConcentracaoApurada"] = NumberUtils.ConvertToPercentual(regra.ValorConcentracaoCedenteApurado);
                    row["Status"] = regra.StatusMaximoCedente;
                    dt.Rows.Add(row);
                }

                if (regra.ValidarConcentracaoSacado)
                {
                    var row = dt.NewRow();
                    row["IdCarteira"] = regra.IdCarteira;
                    row["Data"] = regra.DataProcessamentoDescricao;
                    row["Regra"] = "Máximo Concentração Sacado";
                    row["ConcentracaoCarteira"] = NumberUtils.ConvertToPercentual(regra.ValorConcentracaoSacado);
                    row["ConcentracaoApurada"] = NumberUtils.ConvertToPercentual(regra.ValorConcentracaoSacadoApurado);
                    row["Status"] = regra.StatusMaximoSacado;
                    dt.Rows.Add(row);
                }

                if (regra.ValidarPrazoMedio)
                {
                    var row = dt.NewRow();
                    row["IdCarteira"] = regra.IdCarteira;
                    row["Data"] = regra.DataProcessamentoDescricao;
                    row["Regra"] = "Máximo Dias Prazo Média";
                    // The average-term rule is formatted with N2 (two decimals in the current
                    // culture) instead of through ConvertToPercentual.
                    row["ConcentracaoCarteira"] = regra.ValorPrazoMedio.ToString("N2");
                    row["ConcentracaoApurada"] = regra.ValorPrazoMedioApurado.ToString("N2");
                    row["Status"] = regra.StatusPrazoMedio;
                    dt.Rows.Add(row);
                }

                if (regra.ValidarConcentracaoSacadoAgrupado)
                {
                    var row = dt.NewRow();
                    row["IdCarteira"] = regra.IdCarteira;
                    row["Data"] = regra.DataProcessamentoDescricao;
                    row["Regra"] = "Máximo Concentração Sacado Agrupado";
                    row["ConcentracaoCarteira"] = NumberUtils.ConvertToPercentual(regra.ConcentracaoSacadoAgrupado);
                    row["ConcentracaoApurada"] = NumberUtils.ConvertToPercentual(regra.ConcentracaoSacadoAgrupadoApurado);
                    row["Status"] = regra.StatusConcentracaoSacadoAgrupado;
                    dt.Rows.Add(row);
                }

                if (regra.ValidarConcentracaoMaximaCoobrigacao)
                {
                    var row = dt.NewRow();
                    row["IdCarteira"] = regra.IdCarteira;
                    row["Data"] = regra.DataProcessamentoDescricao;
                    row["Regra"] = "Máximo Concentração Coobrigação";
                    row["ConcentracaoCarteira"] = NumberUtils.ConvertToPercentual(regra.ConcentracaoMaximaCoobrigacao);
                    row["ConcentracaoApurada"] = NumberUtils.ConvertToPercentual(regra.MaximaCoobrigacaoApurado);
                    row["Status"] = regra.StatusMaximaCoobrigacao;
                    dt.Rows.Add(row);
                };

                if (regra.ValidarConcentracaoMaximaGrupoEconomico)
                {
                    var row = dt.NewRow();
                    row["IdCarteira"] = regra.IdCarteira;
                    row["Data"] = regra.DataProcessamentoDescricao;
                    row["Regra"] = "Máximo Concentração Grupo Econômico";
                    row["ConcentracaoCarteira"] = NumberUtils.ConvertToPercentual(regra.ConcentracaoMaximaGrupoEconomico);
                    row["ConcentracaoApurada"] = NumberUtils.ConvertToPercentual(regra.ConcentracaoMaximaGrupoEconomicoApurado);
                    row["Status"] = regra.StatusConcentracaoMaximaGrupoEconomico;
                    dt.Rows.Add(row);
                }

                if (regra.ValidarConcentracaoMaximaCoobrigacaoAgrupado)
                {
                    var row = dt.NewRow();
                    row["IdCarteira"] = regra.IdCarteira;
                    row["Data"] = regra.DataProcessamentoDescricao;
                    row["Regra"] = "Máximo Concentração Coobrigação Agrupado";
                    row["ConcentracaoCarteira"] = NumberUtils.ConvertToPercentual(regra.ConcentracaoMaximaCoobrigacaoAgrupado);
                    row["ConcentracaoApurada"] = NumberUtils.ConvertToPercentual(regra.MaximaCoobrigacaoApuradoAgrupado);
                    row["Status"] = regra.StatusMaximaCoobrigacaoAgrupado;
                    dt.Rows.Add(row);
                }

                if (regra.ValidarConcentracaoMaximaGrupoEconomicoAgrupado)
                {
                    var row = dt.NewRow();
                    row["IdCarteira"] = regra.IdCarteira;
                    row["Data"] = regra.DataProcessamentoDescricao;
                    row["Regra"] = "Máximo Concentração Grupo Econômico Agrupado";
                    row["ConcentracaoCarteira"] = NumberUtils.ConvertToPercentual(regra.ConcentracaoMaximaGrupoEconomicoAgrupado);
                    row["ConcentracaoApurada"] = NumberUtils.ConvertToPercentual(regra.ConcentracaoMaximaGrupoEconomicoApuradoAgrupado);
                    row["Status"] = regra.StatusConcentracaoMaximaGrupoEconomicoAgrupado;
                    dt.Rows.Add(row);
                }
            }
            // "MonitoramentoCarteira" follows the same rule and must match the dataset name in the
            // RDLC.
            viewer.LocalReport.DataSources.Add(
                    new ReportDataSource("MonitoramentoCarteira", dt.DataSet.Tables["MonitoramentoCarteira"]));

            // All parameters are applied in a single call, once both data sources are attached.
            viewer.LocalReport.SetParameters(parameters);

            var stream = Export(viewer.LocalReport);

            // Export has already copied the PDF bytes into its own MemoryStream, so disposing the
            // LocalReport and clearing its path leaves the returned stream intact.
            viewer.LocalReport.Dispose();
            viewer.LocalReport.ReportPath = "";

            // The entry is removed only when every step above completes. If any step throws, the
            // entry stays in the list and the same Guid can be requested again.
            lock (_dadosExportarMonitoramentos) _dadosExportarMonitoramentos.RemoveAll(x => x.Guid.ToString() == guid);

            // FileStreamResult copies the stream into the response. No download file name is set.
            return new FileStreamResult(stream, "application/pdf");
        }

        /// <summary>
        /// Renders the whole report to PDF bytes in memory and copies them into a new MemoryStream
        /// that the caller then owns.
        /// </summary>
        private MemoryStream Export(LocalReport rpt)
        {
            var fileStream = new MemoryStream();
            try
            {
                byte[] bytes = rpt.Render("PDF");
                fileStream.Write(bytes, 0, bytes.Length);
                // Write leaves the position at the end of the stream, so without this rewind the
                // response would read no bytes.
                fileStream.Position = 0;
                return (fileStream);
            }
            catch (Exception)
            {
                // The catch only rethrows with the original stack trace, so rendering errors reach
                // the caller unchanged.
                throw;
            }
        }

        /// <summary>
        /// Loads the portfolio combo list and, for users who are not UsuarioSat users, keeps only
        /// portfolios whose Id is among the user's allowed ids. The using block disposes
        /// CarteiraNegocio once the list is returned.
        /// </summary>
        private IEnumerable<CarteiraModel> ConsultaCarteiras()
        {
            using (CarteiraNegocio c = new CarteiraNegocio())
            {
                var carteiras = c.ListarCarteirasCombo();

                if (!UsuarioSat())
                {
                    var carteirasLiberadas = new UsuarioCarteiraNegocio().ConsultaCarteirasUsuario(GetUsuario().Id);
                    // ToList runs the filter right away, inside the using block.
                    carteiras = carteiras.Where(x => carteirasLiberadas.Contains(x.Id)).ToList();
                }

                return carteiras;
            }
        }
    }

    /// <summary>
    /// Holds one Guid's snapshot in _dadosExportarMonitoramentos between ChamarGeracaoRelatorio and
    /// GerarRelatorio: the period, the portfolio id used to look up the name, and the sorted rows.
    /// </summary>
    public class DadosExportarMonitoramento
    {
        public Guid Guid { get; set; }
        public int IdCarteira { get; set; }
        public DateTime DataConsulta { get; set; }
        public DateTime DataInicio { get; set; }
        public DateTime DataFim { get; set; }
        public List<MonitoramentoVM> Dados { get; set; }
    }
}
