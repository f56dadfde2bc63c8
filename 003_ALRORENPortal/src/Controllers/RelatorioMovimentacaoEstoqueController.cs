/*
 * Produces a stock movement report for one portfolio and date, as PDF or Excel, through a
 * three-step client exchange kept in the static _listExportacao. ChamarExportar checks portfolio
 * access and queues a request under a new Guid. GerarArquivo renders it through ExportarInforme,
 * which loads the data, fills the RDLC header parameters and data sources, writes a temporary file
 * under ~/Reports and reads it back. DownloadArquivo then returns the bytes once and removes the
 * entry. Every access to the shared list is made under a lock on the list itself, since all
 * requests and controller instances use it.
 */
using Atlas.Rec.Utils.Utils;
using ALROREN.Model;
using ALROREN.Model.RelatorioMovimentacao;
using EvraTix;
using ALROREN.Portal.Fitros;
using Microsoft.Reporting.WebForms;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace ALROREN.Portal.Controllers
{
    public class RelatorioMovimentacaoEstoqueController : BaseController
    {
        /// <summary>
        /// Static, so a Guid queued by one request is visible to the later GerarArquivo and
        /// DownloadArquivo requests, which run on other controller instances.
        /// </summary>
        public static List<RelatorioMovimentacaoEstoqueExportacao> _listExportacao = new List<RelatorioMovimentacaoEstoqueExportacao>();

        private readonly string _reportPath = "~/Reports";
        /// <summary>
        /// Built once per controller instance as yyyyMMddHHmmss, then an underscore and the 32 hex
        /// digits of a new Guid, so temporary report files from concurrent requests get distinct
        /// names.
        /// </summary>
        private readonly string _dataHoje = DateTime.Now.ToString("yyyyMMddHHmmss") + "_" + Guid.NewGuid().ToString("N");
        /// <summary>
        /// Set by ExportarInforme from the mapped ~/Reports path before GerarLaminaGenerica reads
        /// it.
        /// </summary>
        private string _rootReport;

        [RecAuthorize("RelatorioMovimentacaoEstoque", Atlas.Rec.Utils.PermissionType.Read)]
        public ActionResult Index()
        {
            ViewBag.Carteiras = ListCarteiras();
            return View();
        }

        [HttpPost]
        public JsonResult ChamarExportar(int idCarteira, DateTime dataBase, int excel = 0)
        {
            // Non-UsuarioSat users can queue only portfolios returned by ConsultaCarteirasUsuario
            // for their own id, the same rule ListCarteiras applies when listing portfolios.
            if (!this.UsuarioSat() && !new UsuarioCarteiraNegocio().ConsultaCarteirasUsuario(GetUsuario().Id).Contains(idCarteira))
                return Json(new { sucesso = false, message = "Carteira não autorizada." });

            var guid = Guid.NewGuid();

            lock (_listExportacao)
            {
                // Only the request parameters are stored; Bytes stays unset until GerarArquivo
                // fills it. excel is compared with 1, so any other value, e.g. 2, yields a PDF.
                _listExportacao.Add(new RelatorioMovimentacaoEstoqueExportacao()
                {
                    Guid = guid,
                    IdCarteira = idCarteira,
                    DataBase = dataBase,
                    Excel = excel == 1
                });
            }

            return Json(new { guid = guid });
        }

        [HttpPost]
        public JsonResult ConsultaUltimoDiaPosicao(int idCarteira)
        {
            var negocio = new PosicaoNegocio();
            var ultimoDiaPosicao = negocio.ConsultaUltimoDiaPosicao(idCarteira);

            // Formatted as yyyy-MM-dd so the client gets a calendar date without a time part.
            return Json(new { primeiroDia = ultimoDiaPosicao.ToString("yyyy-MM-dd") });
        }

        [HttpPost]
        public JsonResult GerarArquivo(string guid)
        {
            RelatorioMovimentacaoEstoqueExportacao itemExportar;
            // The entry is captured before rendering because ExportarInforme removes it from the
            // list; an unknown guid leaves this null, ExportarInforme then throws, and the catch
            // turns that into sucesso false.
            lock (_listExportacao) itemExportar = _listExportacao.FirstOrDefault(x => x.Guid.ToString() == guid);

            try
            {
                var bytesArquivo = ExportarInforme(guid);
                // Removing and re-adding the captured entry, now with Bytes set, puts it back in
                // the list for DownloadArquivo; the RemoveAll also clears any entry still listed
                // under that guid.
                lock (_listExportacao) _listExportacao.RemoveAll(x => x.Guid.ToString() == guid);

                itemExportar.Bytes = bytesArquivo;
                lock (_listExportacao) _listExportacao.Add(itemExportar);

                return Json(new { sucesso = true, guid });

            }
            catch (Exception e)
            {
                // On failure the queued request is dropped, so the client must call ChamarExportar
                // again to retry.
                lock (_listExportacao) _listExportacao.RemoveAll(x => x.Guid.ToString() == guid);
                return Json(new { sucesso = false, message = e.Message });
            }

        }

        public FileResult DownloadArquivo(string guid)
        {
            RelatorioMovimentacaoEstoqueExportacao itemExportar;
            // Lookup and removal happen under one lock, so two download calls for the same guid
            // cannot both receive the file; the second finds nothing and throws.
            lock (_listExportacao)
            {
                itemExportar = _listExportacao.FirstOrDefault(x => x.Guid.ToString() == guid);
                _listExportacao.RemoveAll(x => x.Guid.ToString() == guid);
            }

            if (itemExportar == null)
                throw new Exception("Arquivo não encontrado ou já baixado.");

            // Excel replies get a name built from the portfolio id, e.g. IdCarteira 7 gives
            // Relatorio_Movimentacao_7.xls; the PDF reply is sent without a file name.
            if (itemExportar.Excel)
                return File(itemExportar.Bytes, "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet", string.Format("Relatorio_Movimentacao_{0}.xls", itemExportar.IdCarteira));
            else
                return File(itemExportar.Bytes, "application/pdf");
        }

        #region [ Métodos Privados ]

        IEnumerable<CarteiraModel> ListCarteiras()
        {
            // ListarCarteirasFilhas supplies the candidates; UsuarioSat users get all of them,
            // others only those whose Id is in their allowed list.
            using (var _CarteiraNegocio = new CarteiraNegocio())
            {
                var carteiras = _CarteiraNegocio.ListarCarteirasFilhas();

                if (this.UsuarioSat())
                    return carteiras;

                var carteirasLiberadas = new UsuarioCarteiraNegocio().ConsultaCarteirasUsuario(GetUsuario().Id);

                return carteiras.Where(x => carteirasLiberadas.Contains(x.Id)).ToList();
            }
        }

        private RelatorioMovimentacaoVM ConsultaDadosInforme(RelatorioMovimentacaoEstoqueExportacao dadosExportar)
        {
            var dadosNegocio = new RelatorioMovimentacaoNegocio();
            return dadosNegocio.MontarRelatorio(dadosExportar.DataBase, dadosExportar.IdCarteira);
        }

        private string GerarLaminaGenerica(string nomeLamina, RelatorioMovimentacaoVM model, RelatorioMovimentacaoEstoqueExportacao dadosExportar)
        {
            var parametros = this.MontarParametrosCabecalho(dadosExportar);
            // The template is nomeLamina.rdlc and the output is nomeLamina_ plus _dataHoje with
            // .xlsx or .pdf, both inside _rootReport, which must already be set.
            var reportPath = _rootReport + "\\" + nomeLamina + ".rdlc";
            var filePath = dadosExportar.Excel ?
                _rootReport + "\\" + nomeLamina + "_" + _dataHoje + ".xlsx" :
                _rootReport + "\\" + nomeLamina + "_" + _dataHoje + ".pdf";

            return this.MontarReport(parametros, reportPath, filePath, model, dadosExportar.Excel);
        }

        private List<ReportParameter> MontarParametrosCabecalho(RelatorioMovimentacaoEstoqueExportacao model)
        {
            var parametros = new List<ReportParameter>();

            #region [ Logo ]

            // Only the first DadosParametros row is used for logo and disclaimer. A missing logo
            // becomes an empty string, and its type is always declared as image/jpeg.
            var parametros_ = new DadosParametrosNegocio().Listar().FirstOrDefault();
            var logoCcb = parametros_?.Logo != null ? Convert.ToBase64String(parametros_.Logo, 0, parametros_.Logo.Length) : "";
            var tipoCcb = "image/jpeg";

            parametros.Add(new ReportParameter("LogoLamina", logoCcb));
            parametros.Add(new ReportParameter("LogoLaminaTipoArquivo", tipoCcb));

            #endregion

            #region [ Disclaimer ]
            var disClaimer = parametros_.Disclaimer == null ? "" : parametros_.Disclaimer;
            parametros.Add(new ReportParameter("Disclaimer", disClaimer));
            #endregion

            #region [ Data ]
            parametros.Add(new ReportParameter("DataDia", model.DataBase.ToShortDateString()));
            #endregion

            #region [ Fonte ]
            parametros.Add(new ReportParameter("Fonte", "Arial"));
            #endregion

            #region [ Carteira ]

            var carteira = new CarteiraNegocio().GetCarteiraById(model.IdCarteira);
            // Shown as id and name, e.g. Id 12 with a null Nome gives "12 - ".
            parametros.Add(new ReportParameter("Carteira", string.Format("{0} - {1}", carteira.Id, carteira.Nome ?? "")));
            #endregion

            // DataDia is the requested base date, while DataEmissao is the server's current date,
            // both in the short date format of the current culture.
            parametros.Add(new ReportParameter("DataEmissao", DateTime.Now.ToShortDateString()));

            return parametros;
        }

        private byte[] ExportarInforme(string guid)
        {
            RelatorioMovimentacaoEstoqueExportacao itemExportar;
            lock (_listExportacao) itemExportar = _listExportacao.FirstOrDefault(x => x.Guid.ToString() == guid);
            // Must run before GerarLaminaGenerica, which builds its template and output paths from
            // _rootReport.
            _rootReport = System.Web.Hosting.HostingEnvironment.MapPath(_reportPath);
            // This second path lacks the report name and receives the rewritten PDF, so the
            // rendered file can be deleted while the copy is saved; the Excel branch does not use
            // it.
            var filePath = itemExportar.Excel ? _rootReport + "\\" + _dataHoje + ".xlsx" : _rootReport + "\\" + _dataHoje + ".pdf";

            var report = ConsultaDadosInforme(itemExportar);
            var arquivoOriginal = GerarLaminaGenerica("RelatorioMovimentacaoEstoque", report, itemExportar);

            if (itemExportar.Excel)
            {
                // The Excel file is read back whole into memory and then deleted, so nothing stays
                // on disk once the bytes are returned.
                FileStream SourceStream1 = System.IO.File.OpenRead(arquivoOriginal);
                byte[] bytesExcel = new byte[SourceStream1.Length];
                SourceStream1.Read(bytesExcel, 0, bytesExcel.Length);
                SourceStream1.Close();

                lock (_listExportacao) _listExportacao.RemoveAll(x => x.Guid.ToString() == guid);

                if (System.IO.File.Exists(arquivoOriginal)) { System.IO.File.Delete(arquivoOriginal); }

                return bytesExcel;
            }
            else
            {
                // The rendered PDF is opened in import mode and handed with a new document to
                // CopyPages; the new document is then saved to filePath.
                using (PdfSharp.Pdf.PdfDocument one = PdfSharp.Pdf.IO.PdfReader.Open(arquivoOriginal, PdfSharp.Pdf.IO.PdfDocumentOpenMode.Import))
                {
                    using (PdfSharp.Pdf.PdfDocument two = new PdfSharp.Pdf.PdfDocument())
                    {
                        CopyPages(one, two);
                        if (System.IO.File.Exists(arquivoOriginal))
                            System.IO.File.Delete(arquivoOriginal);

                        two.Save(filePath);
                    }
                }

                FileStream SourceStream = System.IO.File.OpenRead(filePath);
                byte[] bytesPdf = new byte[SourceStream.Length];
                SourceStream.Read(bytesPdf, 0, bytesPdf.Length);
                SourceStream.Close();

                if (System.IO.File.Exists(filePath)) { System.IO.File.Delete(filePath); }

                // The entry is removed here as well, which is why GerarArquivo keeps its own
                // reference and re-adds it with the bytes.
                lock (_listExportacao) _listExportacao.RemoveAll(x => x.Guid.ToString() == guid);

                return bytesPdf;
            }
        }

        private string MontarReport(List<ReportParameter> reportParameters, string masterReportPath, string fileReportPath, RelatorioMovimentacaoVM model, bool gerarExcel)
        {
            // Local processing mode renders from the .rdlc file and the data sources added below,
            // without a report server.
            var rptViewer = new ReportViewer
            {
                ProcessingMode = ProcessingMode.Local,
                SizeToReportContent = false,
                AsyncRendering = false,
                Width = System.Web.UI.WebControls.Unit.Percentage(100),
                Height = System.Web.UI.WebControls.Unit.Percentage(100),
                BorderWidth = System.Web.UI.WebControls.Unit.Pixel(0),
                BorderStyle = System.Web.UI.WebControls.BorderStyle.None
            };

            rptViewer.LocalReport.ReportPath = masterReportPath;

            // Each data source name must match a dataset in the .rdlc; a null collection is
            // replaced with an empty list so the dataset is empty rather than null.
            rptViewer.LocalReport.DataSources.Add(new ReportDataSource("Header", model.RelatorioMovimentacaoHeader ?? new List<RelatorioMovimentacaoAcaoVM>()));
            rptViewer.LocalReport.DataSources.Add(new ReportDataSource("Vencer", model.DireitosCreditoriosVencer ?? new List<RelatorioMovimentacaoAcaoVM>()));
            rptViewer.LocalReport.DataSources.Add(new ReportDataSource("VencidosNaoPagos", model.DireitosCreditoriosVencidosNaoPagos ?? new List<RelatorioMovimentacaoAcaoVM>()));
            rptViewer.LocalReport.DataSources.Add(new ReportDataSource("LiquidezFuturo", model.LiquidezFuturo ?? new List<DadosLiquidezFuturo>()));
            rptViewer.LocalReport.DataSources.Add(new ReportDataSource("PDD", model.FaixaPdd ?? new List<RelatorioMovimentacaoQuadroPdd>()));

            // Parameters are set before Refresh and Export so the rendered file carries the header
            // values built by MontarParametrosCabecalho.
            rptViewer.LocalReport.SetParameters(reportParameters);
            rptViewer.LocalReport.Refresh();
            Export(rptViewer.LocalReport, fileReportPath, gerarExcel);
            rptViewer.LocalReport.Dispose();
            rptViewer.LocalReport.ReportPath = "";

            return fileReportPath;
        }

        private void Export(LocalReport rpt, string filePath, bool gerarExcel = false)
        {
            try
            {
                byte[] bytes;

                if (gerarExcel)
                {
                    bytes = rpt.Render("Excel");

                    using (FileStream fs = System.IO.File.OpenWrite(filePath))
                    {
                        fs.Write(bytes, 0, bytes.Length);
                    }

                    return;
                }

                // An existing PDF is deleted first because File.OpenWrite does not truncate, so
                // bytes from a longer earlier file would otherwise remain after the new content.
                if (System.IO.File.Exists(filePath))
                {
                    System.IO.File.Delete(filePath);
                }

                //Export the RDLC Report to Byte Array.
                bytes = rpt.Render("PDF");

                //Write the contents of Byte Array to PDF file.
                using (FileStream fs = System.IO.File.OpenWrite(filePath))
                {
                    fs.Write(bytes, 0, bytes.Length);
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        #endregion
    }
}
