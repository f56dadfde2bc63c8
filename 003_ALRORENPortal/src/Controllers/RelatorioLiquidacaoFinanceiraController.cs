/*
 * Exports a settlement report for one portfolio and date range, as PDF or Excel, in three client
 * calls. ChamarExportar checks the portfolio against the user's allowed list and queues a request
 * under a new GUID. GerarArquivo renders that request into bytes and stores them on it.
 * DownloadArquivo returns the bytes once and drops the request. Requests live in a static list
 * shared by every request to this controller, and each access to it is made under a lock on the
 * list. Rendering fills an RDLC template through a local ReportViewer and writes temporary files
 * under ~/Reports, which are read back and deleted.
 */
using Atlas.Rec.Utils;
using ALROREN.Model.RelatorioLiquidacaoFinanceira;
using EvraTix;
using Microsoft.Reporting.WebForms;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Hosting;
using System.Web.Mvc;
using System.Security.Cryptography;
using ALROREN.Model;

namespace ALROREN.Portal.Controllers
{
    /// <summary>
    /// Pending export request kept in the shared list between the three calls; Bytes stays null
    /// until GerarArquivo has rendered the report.
    /// </summary>
    public class RelatorioLiquidacaoFinanceiraExportacao
    {
        public Guid Guid { get; set; }
        public int IdCarteira { get; set; }
        public DateTime DataInicio { get; set; }
        public DateTime DataFim { get; set; }
        /// <summary>
        /// True only when the client passed excel = 1; it selects Excel rendering instead of PDF.
        /// </summary>
        public bool Excel { get; set; }
        public byte[] Bytes { get; set; }
    }

    public class RelatorioLiquidacaoFinanceiraController : BaseController
    {
        /// <summary>
        /// Virtual path mapped to a disk folder in ExportarInforme; that folder holds the .rdlc
        /// template and the temporary output files.
        /// </summary>
        private readonly string _reportPath = "~/Reports";
        /// <summary>
        /// Physical report folder; it is null until ExportarInforme sets it, and
        /// GerarLaminaGenerica builds its paths from it, so it must be set first.
        /// </summary>
        private string _rootReport = null;
        /// <summary>
        /// Suffix for temporary file names: 14 digits of local time, an underscore and 32 hex
        /// digits of a new GUID, fixed when the controller is constructed, so two renders in the
        /// same second still get different names.
        /// </summary>
        private readonly string _dataHoje = DateTime.Now.ToString("yyyyMMddHHmmss") + "_" + Guid.NewGuid().ToString("N");

        /// <summary>
        /// Shared across requests and threads; every read or change below locks on the list itself.
        /// ChamarExportar adds entries; a render or download removes them.
        /// </summary>
        public static List<RelatorioLiquidacaoFinanceiraExportacao> _listExportacao = new List<RelatorioLiquidacaoFinanceiraExportacao>();

        [RecAuthorize("RelatorioLiquidacaoFinanceira", PermissionType.RouteAccess)]
        public ActionResult Index()
        {
            // Same filtered portfolio list that ChamarExportar later checks against.
            ViewBag.Carteiras = ListCarteiras();           
            return View();
        }

        [HttpPost]
        public JsonResult ChamarExportar(int idCarteira, DateTime dataInicio, DateTime dataFim, int excel = 0)
        {
            // A portfolio outside the user's allowed list is rejected with HTTP 403 before
            // anything is queued.
            if (!ListCarteiras().Any(x => x.Id == idCarteira))
                throw new HttpException(403, "Acesso negado à carteira.");

            // Later lookups compare against Guid.ToString(), the hyphenated lower-case form, so
            // the client must send the value back in that form.
            var guid = Guid.NewGuid();
            lock (_listExportacao)
            {
                // Any value of excel other than 1, including the default 0, means PDF.
                _listExportacao.Add(new RelatorioLiquidacaoFinanceiraExportacao()
                {
                    Guid = guid,
                    IdCarteira = idCarteira,
                    DataInicio = dataInicio,
                    DataFim = dataFim,
                    Excel = (excel == 1)
                });
            }
            return Json(new { resultado = guid });
        }

        [HttpPost]
        public JsonResult ConsultaUltimoDiaPosicao(int idCarteira)
        {            
            var retorno = new PosicaoNegocio().ConsultaUltimoDiaPosicao(idCarteira);            
            // The date is sent as yyyy-MM-dd whatever the server culture is.
            return Json(new { Resultado = retorno.ToString("yyyy-MM-dd") });
        }

        [HttpPost]
        public JsonResult GerarArquivo(string guid)
        {
            RelatorioLiquidacaoFinanceiraExportacao exportar;
            // The reference is taken before rendering because ExportarInforme removes the entry
            // from the list; this same object is re-added below with its bytes.
            lock (_listExportacao) exportar = _listExportacao.FirstOrDefault(x => x.Guid.ToString() == guid);

            try
            {
                var bytes = ExportarInforme(guid);
                lock (_listExportacao)
                {
                    // RemoveAll before Add keeps at most one entry per GUID.
                    _listExportacao.RemoveAll(x => x.Guid.ToString() == guid);
                    exportar.Bytes = bytes;
                    _listExportacao.Add(exportar);
                }
                return Json(new { Sucesso = true, guid = guid });
            }
            catch (Exception ex)
            {
                // On failure the request is dropped, so the client has to call ChamarExportar
                // again; the exception message goes back in Erro.
                lock (_listExportacao) _listExportacao.RemoveAll(x => x.Guid.ToString() == guid);
                return Json(new { Sucesso = false, Erro = ex.Message });
            }
        }

        /// <summary>
        /// Download is one-shot: the entry is removed under the same lock as the lookup, so a
        /// second call with the same GUID finds nothing.
        /// </summary>
        public FileResult DownloadArquivo(string guid)
        {
            RelatorioLiquidacaoFinanceiraExportacao exportar;
            lock (_listExportacao)
            {
                exportar = _listExportacao.FirstOrDefault(x => x.Guid.ToString() == guid);
                _listExportacao.RemoveAll(x => x.Guid.ToString() == guid);
            }

            if(exportar.Excel)
            {
                var arquivo = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";

                // Excel output is sent as an attachment named with the portfolio id; the PDF below
                // is sent with no file name.
                return File(exportar.Bytes, arquivo, string.Format($"Liquidação Financeira_{exportar.IdCarteira}.xls"));
            }
            else
                return File(exportar.Bytes, "application/pdf");
        }

        /// <summary>
        /// Users for whom UsuarioSat is true get every child portfolio; others get only the ids
        /// that ConsultaCarteirasUsuario returns for the current user.
        /// </summary>
        private IEnumerable<CarteiraModel> ListCarteiras()
        {
            using (CarteiraNegocio carteiraNegocio = new CarteiraNegocio())
            {
                var retorno = carteiraNegocio.ListarCarteirasFilhas();

                if (UsuarioSat())
                    return retorno;

                //filtrando carteiras conforme usuário
                var carteirasLiberadas = new UsuarioCarteiraNegocio().ConsultaCarteirasUsuario(base.GetUsuario().Id);
                retorno = retorno.Where(x => carteirasLiberadas.Contains(x.Id)).ToList();

                return retorno;
            }
        }

        #region Cabeçalho
        private  List<ALROREN.Model.RelatorioLiquidacaoFinanceira.RelatorioLiquidacaoFinanceiraVM> ConsultaDadosInforme(RelatorioLiquidacaoFinanceiraExportacao dadosExportar)
        {            
            // The arguments go in this order: start date, end date, portfolio id.
            return new RelatorioLiquidacaoFinanceiraNegocio().MontarRelatorio(dadosExportar.DataInicio, dadosExportar.DataFim, dadosExportar.IdCarteira);
        }

        private string GerarLaminaGenerica(string nomeLamina, List<ALROREN.Model.RelatorioLiquidacaoFinanceira.RelatorioLiquidacaoFinanceiraVM> model, RelatorioLiquidacaoFinanceiraExportacao dadosExportar)
        {

            var reportParameters = MontarParametrosCabecalho(dadosExportar);
            // Template path is <report folder>\<nomeLamina>.rdlc; for example,
            // "RelatorioLiquidacaoFinanceira" gives RelatorioLiquidacaoFinanceira.rdlc in the
            // mapped ~/Reports folder.
            string masterReport = _rootReport + "\\" + nomeLamina + ".rdlc";
            // The rendered output goes next to the template as <nomeLamina>_<_dataHoje>.xlsx or
            // .pdf.
            string fileReport = dadosExportar.Excel ? _rootReport + "\\" + nomeLamina + "_" + _dataHoje + ".xlsx" :  _rootReport + "\\" + nomeLamina + "_" + _dataHoje + ".pdf";            

            return MontarReport(reportParameters, masterReport, fileReport, model, dadosExportar.Excel);
        }

        private List<ReportParameter> MontarParametrosCabecalho(RelatorioLiquidacaoFinanceiraExportacao model)
        {
            // These parameter names must match the ones declared in the template, since
            // SetParameters receives all five.
            List<ReportParameter> listReportParameter = new List<ReportParameter>();
            // Only the first row of the parameters table is used.
            var dadosParametros = new DadosParametrosNegocio().Listar().FirstOrDefault();

            // Logo bytes reach the report as Base64 text; a missing row or a null logo gives an
            // empty string.
            string b64 = dadosParametros?.Logo != null ? Convert.ToBase64String(dadosParametros.Logo, 0, dadosParametros.Logo.Length) : "";
            listReportParameter.Add(new ReportParameter("LogoLamina", b64));
            // The logo content type is always image/jpeg.
            var tipoArquivoLogo = "image/jpeg";
            listReportParameter.Add(new ReportParameter("LogoLaminaTipoArquivo", tipoArquivoLogo));
            // Both dates use the server's current-culture short date format.
            string periodo = "Período: " + model.DataInicio.ToShortDateString() + " até " + model.DataFim.ToShortDateString();
            listReportParameter.Add(new ReportParameter("DataDia", periodo));
            listReportParameter.Add(new ReportParameter("Fonte", "Arial"));
            // The emission date is the server's current local date.
            listReportParameter.Add(new ReportParameter("DataEmissao", DateTime.Now.ToShortDateString()));

            return listReportParameter;
        }
        #endregion

        private byte[] ExportarInforme(string guid)
        {
            RelatorioLiquidacaoFinanceiraExportacao dadosExportar;
            lock (_listExportacao) dadosExportar = _listExportacao.FirstOrDefault(x => x.Guid.ToString() == guid);
            // This must run before GerarLaminaGenerica, because the template and output paths are
            // built from _rootReport.
            _rootReport = HostingEnvironment.MapPath(_reportPath);
            // Second temporary path, used only on the PDF branch for the file that PdfSharp saves.
            string filePathPDF = dadosExportar.Excel ? _rootReport + "\\" + _dataHoje + ".xlsx" :_rootReport + "\\" + _dataHoje + ".pdf";

            var model = ConsultaDadosInforme(dadosExportar);

            // Returns the path of the file the renderer wrote.
            var pathReport = GerarLaminaGenerica("RelatorioLiquidacaoFinanceira", model, dadosExportar);

            if (dadosExportar.Excel)
            {
                // Excel branch: the rendered file is read whole into memory, the request entry is
                // dropped and the file is deleted.
                FileStream fs1 = System.IO.File.OpenRead(pathReport);
                byte[] bytes = new byte[fs1.Length];
                fs1.Read(bytes, 0, bytes.Length);
                fs1.Close();
                // Because the entry is removed here, GerarArquivo keeps its own reference and
                // re-adds it.
                lock (_listExportacao) _listExportacao.RemoveAll(x => x.Guid.ToString() == guid);
                if (System.IO.File.Exists(pathReport)) System.IO.File.Delete(pathReport);
                return bytes;
            }

            // PDF branch: the rendered PDF is opened for import and passed with a new empty
            // document to CopyPages; the new document is then saved under filePathPDF.
            using (PdfDocument one = PdfReader.Open(pathReport, PdfDocumentOpenMode.Import))
            {
                using (PdfDocument two = new PdfDocument())
                {
                    CopyPages(one, two);
                    // The rendered file is deleted after CopyPages returns and before the new
                    // document is written.
                    if (System.IO.File.Exists(pathReport)) System.IO.File.Delete(pathReport);
                    two.Save(filePathPDF);
                }
            }

            // The saved PDF is read back into memory, deleted, and its bytes returned.
            FileStream fs = System.IO.File.OpenRead(filePathPDF);
            var byteArray = new byte[fs.Length];
            fs.Read(byteArray, 0, byteArray.Length);
            fs.Close();
            if (System.IO.File.Exists(filePathPDF)) System.IO.File.Delete(filePathPDF);
            lock (_listExportacao) _listExportacao.RemoveAll(x => x.Guid.ToString() == guid);
            return byteArray;
        }

        private string MontarReport(List<ReportParameter> reportParameters, string masterReportPath, string fileReportPath, List<ALROREN.Model.RelatorioLiquidacaoFinanceira.RelatorioLiquidacaoFinanceiraVM> model, bool gerarExcel)
        {
            // Only the viewer's LocalReport is used below; nothing is shown on a page.
            ReportViewer viewer = new ReportViewer()
            {
                ProcessingMode = ProcessingMode.Local,
                SizeToReportContent = false,
                AsyncRendering = false,
                Width = System.Web.UI.WebControls.Unit.Percentage(100),
                Height = System.Web.UI.WebControls.Unit.Percentage(100),
                BorderWidth = System.Web.UI.WebControls.Unit.Pixel(0),
                BorderStyle = System.Web.UI.WebControls.BorderStyle.None
            };

            viewer.LocalReport.ReportPath = masterReportPath;
            // The data source name must match the dataset name inside the .rdlc template.
            viewer.LocalReport.DataSources.Add(new ReportDataSource("RelatorioLiquidacaoFinanceira", model));
            viewer.LocalReport.SetParameters(reportParameters);
            viewer.LocalReport.Refresh();
            Export(viewer.LocalReport, fileReportPath, gerarExcel);
            // The report is disposed once Export has written the file, and its path is cleared.
            viewer.LocalReport.Dispose();
            viewer.LocalReport.ReportPath = "";
            return fileReportPath;
        }

        private void Export(LocalReport rpt, string filePath, bool gerarExcel = false)
        {
            try
            {
                if (gerarExcel)
                {
                    // "Excel" is the renderer format name passed to LocalReport.Render.
                    byte[] bytesExc = rpt.Render("Excel");
                    using (FileStream fs = System.IO.File.OpenWrite(filePath))
                    {
                        fs.Write(bytesExc, 0, bytesExc.Length);
                    }

                    return;
                }

                // OpenWrite does not truncate an existing file, so an old file at this path is
                // deleted first, leaving no stale bytes after the new content.
                if (System.IO.File.Exists(filePath))
                {
                    System.IO.File.Delete(filePath);
                }

                byte[] bytes = rpt.Render("PDF");
                using (FileStream fs = System.IO.File.OpenWrite(filePath))
                {
                    fs.Write(bytes, 0, bytes.Length);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

    }
}
