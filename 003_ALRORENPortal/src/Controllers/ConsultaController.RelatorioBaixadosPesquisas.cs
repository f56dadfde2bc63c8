/*
 * Serves the PDF export of calculated positions for settled items and the JSON lookups behind the
 * search boxes. The export finds a queued entry by guid in the shared _listaExportacaoCalculada
 * list under a lock, fills report parameters from the first business parameter record, the
 * matching carteira and the entry's filter, binds calculated rows, renders through Export, then
 * removes the entry under the same lock. Most lookups split a "term|date" string on '|' and pass
 * both parts to PosicaoNegocio, returning Text/Value pairs.
 */
using ALROREN.Model;
using ALROREN.Model.ViewModel;
using EvraTix;
using Microsoft.Reporting.WebForms;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Web.UI.WebControls;

namespace ALROREN.Portal.Controllers
{
    public partial class ConsultaController : BaseController
    {
        /// <summary>
        /// Builds the PDF for an export entry queued under guid, then drops that entry, so each
        /// guid can be exported only once; a second request finds nothing and gets a
        /// not-found response.
        /// </summary>
        public FileResult ExportarRelatorioPosicaoCalculadaBaixados(string guid)
        {
            ExportarConsultaDiaria dadosExportar;
            // The list is shared across requests, so it is read under a lock. Guid.ToString()
            // gives the lowercase hyphenated form, so a guid sent in another format finds no
            // entry.
            lock (_listaExportacaoCalculada) dadosExportar = _listaExportacaoCalculada.FirstOrDefault(x => x.Guid.ToString() == guid);
            if (dadosExportar == null)
                throw new HttpException(404, "Not Found");
            var reportParameterCollection = new List<ReportParameter>();

            // Local mode loads and renders the RDLC file in this process. The size and border
            // settings only affect on-screen display, since the output comes from
            // LocalReport.Render.
            var reportViewer = new ReportViewer
            {
                ProcessingMode = Microsoft.Reporting.WebForms.ProcessingMode.Local,
                SizeToReportContent = false,
                AsyncRendering = false,
                Width = Unit.Percentage(100),
                Height = Unit.Percentage(100),
                BorderWidth = 0,
                BorderStyle = BorderStyle.None
            };

            var reportPath = "~/Reports";
            var rptPath = System.Web.Hosting.HostingEnvironment.MapPath(reportPath);
            var reportName = "PosicaoDiariaBaixados";
            // This resolves to the app's Reports folder plus "\PosicaoDiariaBaixados.rdlc". The
            // report must declare every parameter name added below.
            reportViewer.LocalReport.ReportPath = rptPath + @"\" + reportName + ".rdlc";
            
            var parametro = new DadosParametrosNegocio().Listar().FirstOrDefault();


            // The logo bytes are sent as base64 text so the report can embed them as an image.
            // With no record or no logo the parameter is the empty string.
            var imageLogo = parametro?.Logo != null ? Convert.ToBase64String(parametro.Logo, 0, parametro.Logo.Length) : "";
            reportParameterCollection.Add(new ReportParameter("LogoLamina", imageLogo));

            string typeFile = @"image/jpeg";
            reportParameterCollection.Add(new ReportParameter("LogoLaminaTipoArquivo", typeFile));

            string disclaimer = parametro.Disclaimer ?? "";
            reportParameterCollection.Add(new ReportParameter("Disclaimer", disclaimer));

            reportParameterCollection.Add(new ReportParameter("Fonte", "Arial"));
            // ToShortDateString follows the current thread culture. DataDia joins start and end
            // with " - ".
            var dataInicio = dadosExportar.Filtro.Data.ToShortDateString();
            var dataFim = dadosExportar.Filtro.DataFim.ToShortDateString();

            reportParameterCollection.Add(new ReportParameter("DataDia", dataInicio + " - " + dataFim));

            var carteira = ConsultaCarteiras().FirstOrDefault(x => x.Id == dadosExportar.Filtro.IdCarteira);

            // This produces "Id - Nome"; for example, Id 12 with a null Nome gives "12 - ".
            reportParameterCollection.Add(new ReportParameter("NomeCarteira", $"{carteira.Id} - {carteira.Nome ?? ""}"));

            reportParameterCollection.Add(new ReportParameter("DataEmissao", DateTime.Now.ToShortDateString()));


            var dadosBaixaCalculada = ConsultaInfoCalculadaBaixados(dadosExportar.Filtro);


            // The name "PosicaoDiaria" must match the dataset name inside the RDLC, or rendering
            // fails.
            reportViewer.LocalReport.DataSources.Add(new ReportDataSource("PosicaoDiaria", dadosBaixaCalculada));

            reportViewer.LocalReport.SetParameters(reportParameterCollection);            

            MemoryStream stream = this.Export(reportViewer.LocalReport);
            // Export has already copied the rendered bytes into the stream, so disposing the
            // report here does not affect the response.
            reportViewer.LocalReport.Dispose();
            reportViewer.LocalReport.ReportPath = "";

            // Removal happens only after rendering succeeds, so an exception above leaves the
            // entry queued for another request.
            lock (_listaExportacaoCalculada) _listaExportacaoCalculada.RemoveAll(x => x.Guid.ToString() == guid);

            return new FileStreamResult(stream, "application/pdf");
        }

        private MemoryStream Export(LocalReport rpt)
        {
            MemoryStream stream = new MemoryStream();
            try
            {

                // Render returns the whole PDF as one array. Position is reset to 0 so the
                // response is read from the start; otherwise it would be empty.
                byte[] bytes = rpt.Render("PDF");
                stream.Write(bytes, 0, bytes.Length);
                stream.Position = 0;

                return stream;
            }
            catch (Exception)
            {
                throw;
            }
        }

        public JsonResult ProcurarCedente(string search)
        {
            // For "abc|x", searchFind is "abc" and dataFind is "x". With no '|', the whole string
            // is the term and dataFind stays "". With three or more parts, dataFind also stays "".
            string searchFind = search.Split('|')[0];
            var dataFind = "";

            if (search.Split('|').Count() == 2)
            {
                dataFind = search.Split('|')[1];
            }

            // Each pair's Key becomes Text and its Value becomes Value. AllowGet is needed because
            // MVC blocks JSON responses to GET requests by default.
            return Json(new PosicaoNegocio().ConsultaTodosNomeCedentePorNome(searchFind, dataFind).Select(s => new { Text = s.Key, Value = s.Value }).ToArray(), JsonRequestBehavior.AllowGet);
        }

        public JsonResult ProcurarSacado(string search)
        {
            string searchFind = search.Split('|')[0];
            var dataFind = "";

            if (search.Split('|').Count() == 2)
            {
                dataFind = search.Split('|')[1];
            }

            return Json(new PosicaoNegocio().ConsultaTodosNomeSacadoPorNome(searchFind, dataFind).Select(s => new { Text = s.Key, Value = s.Value }).ToArray(), JsonRequestBehavior.AllowGet);
        }

        public JsonResult ProcurarTipoTitulo(string search)
        {
            // The search string is passed unsplit, so a '|' stays part of the term.
            return Json(new PosicaoNegocio().ConsultaTodosNomeTipoTitulosPorNome(search).Select(s => new { Text = s.Key, Value = s.Value }).ToArray(), JsonRequestBehavior.AllowGet);
        }

        public JsonResult ProcurarNumeroDocumento(string search)
        {
            string searchFind = search.Split('|')[0];
            var dataFind = "";

            if (search.Split('|').Count() == 2)
            {
                dataFind = search.Split('|')[1];
            }

            // The lookup yields plain strings, so each one serves as both Text and Value.
            return Json(new PosicaoNegocio().ConsultaTodosTitulosPorNomeData(searchFind, dataFind).Select(s => new { Text = s, Value = s }).ToArray(), JsonRequestBehavior.AllowGet);
        }

        public JsonResult ListarSeuNumero(string search)
        {
            string searchFind = search.Split('|')[0];
            var dataFind = "";

            if (search.Split('|').Count() == 2)
            {
                dataFind = search.Split('|')[1];
            }

            return Json(new PosicaoNegocio().ConsultaSeuNumeroPorNomeData(searchFind, dataFind).Select(s => new { Text = s, Value = s }).ToArray(), JsonRequestBehavior.AllowGet);
        }

        public JsonResult ProcurarColunas(string search)
        {
            string searchFind = search.Split('|')[0];
            var dataFind = "";

            if (search.Split('|').Count() == 2)
            {
                dataFind = search.Split('|')[1];
            }

            // The list comes from ColunasExportacao alone, so the response is the same for any
            // search.
            return Json(ColunasExportacao().Select(s => new { Text = s, Value = s }).ToArray(), JsonRequestBehavior.AllowGet);
        }

        public JsonResult ProcurarNumeroDocumentoPorNome(string search)
        {
            // The whole search string is used as the name, with no date part.
            return Json(new PosicaoNegocio().ConsultaTodosTitulosPorNome(search).Select(s => new { Text = s, Value = s }).ToArray(), JsonRequestBehavior.AllowGet);
        }
    }
}
