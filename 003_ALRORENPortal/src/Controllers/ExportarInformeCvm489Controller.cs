/*
 * Serves the page that queues, generates and downloads informe exports for the carteiras the user
 * may see. ChamarExportar or ChamarExportarMultiplo register a Guid with a carteira and base date
 * in the static _listExportacao. A background task in GerarExportacaoInformeXml then turns that
 * entry into a stored control record holding XML bytes, which DownloadArquivoXml or
 * DownloadMultiplos read back. GerarArquivo instead renders a PDF synchronously through
 * MontarReport and keeps its bytes in the list until DownloadArquivo takes them. The list is
 * shared by all requests and every access locks it, so a Guid must be registered before either
 * generator is called.
 */
using Atlas.Rec.ExternalServices.PAS;
using Atlas.Rec.Utils.Utils;
using ALROREN.Model;
using ALROREN.Model.Exportacao.InformeCvm489;
using ALROREN.Model.Exportacao.InformeCvm489Xml;
using ALROREN.Model.Exportacao.InformeCvmPdf;
using ALROREN.Model.IntegracaoPAS;
using EvraTix;
using Microsoft.Reporting.WebForms;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using System.Web.Hosting;
using System.Web.Mvc;

namespace ALROREN.Portal.Controllers
{
    /// <summary>
    /// Each request gets a new controller instance, so the per-instance fields below live for one
    /// request only. The static list is what carries work between requests and background tasks.
    /// </summary>
    public class ExportarInformeCvm489Controller : BaseController
    {
        /// <summary>
        /// Pending exports keyed by Guid, shared across all instances, requests and background
        /// tasks. Every read and write in this class locks on the list object itself. Entries are
        /// added by ChamarExportar and ChamarExportarMultiplo. They are removed by
        /// GerarExportacaoInformeXml, by ExportarInformeCvm489, by the catch in GerarArquivo, or by
        /// DownloadArquivo. GerarArquivo re-adds its entry with Bytes filled in.
        /// </summary>
        public static List<ExportarInformeCvm489Exportacao> _listExportacao = new List<ExportarInformeCvm489Exportacao>();

        /// <summary>
        /// Set only inside ExportarInformeCvm489 from HostingEnvironment.MapPath.
        /// GerarLaminaGenerica builds both the template path and the output path from it, so it
        /// must be assigned before any report is built.
        /// </summary>
        private string _rootReport;

        private readonly string _reportPath = "~/Reports";

        /// <summary>
        /// Evaluated once when the controller is constructed: fourteen digits of local date and
        /// time, an underscore, then a Guid in "N" format (32 hex digits, no hyphens). Temporary
        /// PDF names built from it stay distinct between concurrent requests even when they start
        /// in the same second.
        /// </summary>
        private readonly string _dataHoje = DateTime.Now.ToString("yyyyMMddHHmmss") + "_" + Guid.NewGuid().ToString("N");

        /// <summary>
        /// Integration credentials loaded by the constructor and handed to PASConsultasWS in
        /// MontarDesempenhoEsperado. Either one is "" when the parameter record has null in that
        /// column.
        /// </summary>
        private string _usuario = "";

        private string _senha = "";

        /// <summary>
        /// Runs for every request to this controller. Each of the two calls reads the parameter
        /// record again through ListarPrimeiro.
        /// </summary>
        public ExportarInformeCvm489Controller()
        {
            _usuario = pegaUsuarioSenhaConfiguracao("user");

            _senha = pegaUsuarioSenhaConfiguracao("pass");
        }

        /// <summary>
        /// Maps the key "user" to UsuarioIntegracao and "pass" to PsIntegracao, turning null
        /// columns into "". Any other key, including null, yields "". The database is read before
        /// the key is checked, so even an unknown key costs one query.
        /// </summary>
        private string pegaUsuarioSenhaConfiguracao(string info)
        {
            var bancoDados = new DadosParametrosNegocio().ListarPrimeiro();
            if (info == "user")
                info = bancoDados.UsuarioIntegracao ?? "";
            else if (info == "pass")
                info = bancoDados.PsIntegracao ?? "";
            else
                info = "";
            return info;
        }

        /// <summary>
        /// The carteira list placed in ViewBag comes from ListCarteiras. It is the same list that
        /// ChamarExportar and ChamarExportarMultiplo later use to validate ids sent back from the
        /// page.
        /// </summary>
        [RecAuthorize("ExportarInformeCvm489", Atlas.Rec.Utils.PermissionType.Listar)]
        public ActionResult Index()
        {
            ViewBag.Carteiras = ListCarteiras();
            return View();
        }

        /// <summary>
        /// Returns the last position date for the carteira in the fixed "yyyy-MM-dd" pattern. This
        /// gives the client a culture-independent string instead of the JSON serializer's default
        /// date format.
        /// </summary>
        [HttpPost]
        public JsonResult ConsultaUltimoDiaPosicao(int idCarteira)
        {
            var negocio = new PosicaoNegocio();
            var data = negocio.ConsultaUltimoDiaPosicao(idCarteira);
            return Json(new
            {
                Data = data.ToString("yyyy-MM-dd")
            });
        }

        /// <summary>
        /// Loads the modal with every export control record the user may see; ConsultaExportacoes
        /// applies the carteira permission filter.
        /// </summary>
        [RecAuthorize("ExportarInformeCvm489", Atlas.Rec.Utils.PermissionType.Listar)]
        public ActionResult CarregarModalExportacao()
        {
            var model = ConsultaExportacoes();
            return PartialView("_ModalExportacaoInforme", model);
        }

        [HttpPost]
        [RecAuthorize("ExportarInformeCvm489", Atlas.Rec.Utils.PermissionType.Listar)]
        public ActionResult CarregarModalExportacaoComFiltro(string dataInicial, string dataFinal)
        {
            DateTime? dataIni = null;
            DateTime? dataFim = null;

            if (!string.IsNullOrEmpty(dataInicial) && DateTime.TryParse(dataInicial, out DateTime dtIni))
            {
                dataIni = dtIni;
            }

            if (!string.IsNullOrEmpty(dataFinal) && DateTime.TryParse(dataFinal, out DateTime dtFim))
            {
                dataFim = dtFim;
            }

            var model = ConsultaExportacoesComFiltro(dataIni, dataFim);
            return PartialView("_ModalExportacaoInforme", model);
        }

        [HttpPost]
        public JsonResult GerarArquivoXml(string guid)
        {
            Task.Run(() => GerarExportacaoInformeXml(guid));
            return Json(new { Retorno = true, Guid = guid });
        }

        [HttpPost]
        public JsonResult ExcluirExportacaoInforme(string guid)
        {
            try
            {
                var negocio = new ControleExportacaoInformeCvmNegocio();
                negocio.Excluir(guid);
                return Json(new { Retorno = true });
            }
            catch (Exception)
            {
                return Json(new { Retorno = false });
            }
        }

        /// <summary>
        /// Reads the stored record by Guid and returns its bytes as XML. The file name combines
        /// carteira id and base date, for example carteira 12 gives "Informe-CVM_12_" followed by
        /// the base date as yyyy-MM-dd and ".xml".
        /// </summary>
        public FileResult DownloadArquivoXml(string guid)
        {
            var exportacao = new ControleExportacaoInformeCvmNegocio().ConsultaPorGuid(guid);

            return File(exportacao.FileBytes, "text/xml", $"Informe-CVM_{exportacao.IdCarteira}_{exportacao.DataBase:yyyy-MM-dd}.xml");
        }

        /// <summary>
        /// Builds one zip from a comma-separated list of Guids, trimming spaces around each one. A
        /// Guid whose record is missing or has no bytes is skipped. A Guid whose lookup or write
        /// throws is logged to debug output and skipped, so the zip can end up with fewer entries
        /// than requested, or none.
        /// </summary>
        [RecAuthorize("ExportarInformeCvm489", Atlas.Rec.Utils.PermissionType.Listar)]
        public FileResult DownloadMultiplos(string guids)
        {
            try
            {
                if (string.IsNullOrEmpty(guids))
                {
                    // Raised inside the outer try, so the caller sees it wrapped with the "Erro ao
                    // gerar arquivo ZIP: " prefix.
                    throw new Exception("Nenhum arquivo selecionado.");
                }

                var guidList = guids.Split(',').ToList();
                var negocio = new ControleExportacaoInformeCvmNegocio();

                using (var zipStream = new MemoryStream())
                {
                    // leaveOpen true keeps zipStream usable after the archive is disposed.
                    // Disposing the archive writes the zip central directory, so the bytes are
                    // read only after this inner using block closes.
                    using (var archive = new ZipArchive(zipStream, ZipArchiveMode.Create, true))
                    {
                        // Increments only when an entry is written, so entry numbers stay
                        // consecutive. For "a, b, c" where b has no bytes, a becomes 001 and c
                        // becomes 002.
                        int count = 1;
                        foreach (var guid in guidList)
                        {
                            try
                            {
                                var exportacao = negocio.ConsultaPorGuid(guid.Trim());

                                if (exportacao != null && exportacao.FileBytes != null && exportacao.FileBytes.Length > 0)
                                {
                                    // D3 pads the counter to three digits, so 7 becomes "007" and
                                    // 1000 becomes "1000". The counter keeps names unique when two
                                    // Guids share a carteira and base date.
                                    string entryName = $"InformeCVM_{count:D3}_Carteira{exportacao.IdCarteira}_{exportacao.DataBase:yyyy-MM-dd}.xml";

                                    var zipEntry = archive.CreateEntry(entryName, CompressionLevel.Optimal);

                                    using (var entryStream = zipEntry.Open())
                                    {
                                        entryStream.Write(exportacao.FileBytes, 0, exportacao.FileBytes.Length);
                                    }

                                    count++;
                                }
                            }
                            catch (Exception ex)
                            {
                                // Only goes to the debug listener; the client gets no indication
                                // that this Guid was left out.
                                Debug.WriteLine($"Erro ao processar GUID {guid}: {ex.Message}");
                            }
                        }
                    }

                    string nomeArquivoZip = $"Exportacoes_InformeCVM_{DateTime.Now:yyyyMMdd_HHmmss}.zip";

                    // Reached after the archive is disposed, so ToArray returns a complete zip
                    // even when it contains no entries.
                    return File(zipStream.ToArray(), "application/zip", nomeArquivoZip);
                }
            }
            catch (Exception ex)
            {
                // Any failure, including an empty guids argument, is rethrown as a new Exception
                // carrying the prefix plus the original message.
                throw new Exception("Erro ao gerar arquivo ZIP: " + ex.Message);
            }
        }

        /// <summary>
        /// Background worker behind GerarArquivoXml and ChamarExportarMultiplo. It first creates a
        /// control record with Status "Iniciado" so the export shows up while running. It then
        /// calls Processamento and records "Finalizado" with the bytes, or "Erro" with the
        /// exception message. The finally block always stamps DataFinalizacao, saves the record,
        /// and drops the pending entry.
        /// </summary>
        private void GerarExportacaoInformeXml(string guid)
        {
            ExportarInformeCvm489Exportacao model;
            lock (_listExportacao)
                model = _listExportacao.FirstOrDefault(x => x.Guid.ToString() == guid);
            // An unknown Guid, or one already consumed by an earlier run, ends here without
            // creating any control record.
            if (model == null) return;
            var controleExportacao = new ControleExportacaoInformeCvm()
            {
                DataBase = model.DataBase,
                DataIniciado = DateTime.Now,
                Status = "Iniciado",
                Observacao = "",
                IdCarteira = model.IdCarteira,
                Usuario = GetUsuarioLogin()
            };
            var controleExportacaoNegocio = new ControleExportacaoInformeCvmNegocio();
            // The instance returned by Criar replaces the local one, and Atualizar in the finally
            // block saves that returned instance.
            controleExportacao = controleExportacaoNegocio.Criar(controleExportacao);

            try
            {
                var negocio = new ProcessamentoCvmNegocio();
                string mensageErro = "";
                // Processamento can report a message through the out parameter and still return
                // bytes. The run is then marked "Finalizado" with that message as Observacao.
                byte[] informeCVM = negocio.Processamento(model.IdCarteira, model.DataBase, out mensageErro);

                controleExportacao.FileBytes = informeCVM;
                controleExportacao.Status = "Finalizado";
                // An empty message leaves Observacao as the "" set when the record was created.
                if (mensageErro != "")
                {

                    controleExportacao.Observacao = mensageErro;
                }
            }
            catch (Exception ex)
            {
                controleExportacao.Status = "Erro";
                controleExportacao.Observacao = ex.Message;
            }
            finally
            {
                // Runs after both success and the catch, so every record that reached Criar leaves
                // "Iniciado" and gets a finish time. Removing the entry makes a later call with
                // the same Guid return early at the null check.
                controleExportacao.DataFinalizacao = DateTime.Now;
                controleExportacaoNegocio.Atualizar(controleExportacao);
                lock (_listExportacao)
                    _listExportacao.RemoveAll(x => x.Guid.ToString() == guid);
            }
        }
        [HttpPost]
        public JsonResult ChamarExportar(int idCarteira, DateTime dataBase)
        {
            if (!ListCarteiras().Any(c => c.Id == idCarteira))
                return Json(new { Retorno = false });
            var guid = Guid.NewGuid();
            lock (_listExportacao)
                _listExportacao.Add(new ExportarInformeCvm489Exportacao() { Guid = guid, IdCarteira = idCarteira, DataBase = dataBase });
            return Json(new { Guid = guid });
        }
        [HttpPost]
        [RecAuthorize("ExportarInformeCvm489", Atlas.Rec.Utils.PermissionType.Listar)]
        public JsonResult ChamarExportarMultiplo(int[] idCarteiras, DateTime dataBase)
        {
            try
            {
                if (idCarteiras == null || idCarteiras.Length == 0)
                {
                    return Json(new { Retorno = false, Mensagem = "Nenhuma carteira selecionada." });
                }   
                
                var todasCarteiras = ListCarteiras().Select(c => c.Id).ToArray();
                // Intersect also removes duplicates and unseen ids. With input [3, 5, 5, 9] and
                // visible carteiras {3, 5, 7} the result is [3, 5]. With input [0, 9] the result
                // is [3, 5, 7].
                idCarteiras = idCarteiras.Contains(0) ? todasCarteiras : idCarteiras.Intersect(todasCarteiras).ToArray();

                // Every entry is added to the shared list before any task starts, so each task
                // finds its entry when it looks it up.
                var guidsGerados = new List<Guid>();

                foreach (int idCarteira in idCarteiras)
                {
                    var guid = Guid.NewGuid();
                    lock (_listExportacao)
                        _listExportacao.Add(new ExportarInformeCvm489Exportacao()
                        {
                            Guid = guid,
                            IdCarteira = idCarteira,
                            DataBase = dataBase
                        });

                    guidsGerados.Add(guid);
                }

                foreach (var guid in guidsGerados)
                {
                    // The foreach variable is a fresh variable per iteration, so each lambda
                    // captures its own Guid rather than the last one.
                    Task.Run(() => GerarExportacaoInformeXml(guid.ToString()));
                }

                // Returns as soon as the tasks are queued; QtdCarteiras counts carteiras queued,
                // not exports finished.
                return Json(new
                {
                    Retorno = true,
                    QtdCarteiras = idCarteiras.Length,
                    Guids = guidsGerados
                });
            }
            catch (Exception ex)
            {
                return Json(new { Retorno = false, Mensagem = ex.Message });
            }
        }

        [HttpPost]
        public JsonResult GerarArquivo(string guid)
        {
            ExportarInformeCvm489Exportacao carteira;
            lock (_listExportacao)
                carteira = _listExportacao.FirstOrDefault(x => x.Guid.ToString() == guid);
            try
            {
                byte[] pdfBytes = ExportarInformeCvm489(guid);
                carteira.Bytes = pdfBytes;
                lock (_listExportacao)
                {
                    // Removing before adding keeps a single entry per Guid, even if
                    // ExportarInformeCvm489 had left the entry in place.
                    _listExportacao.RemoveAll(x => x.Guid.ToString() == guid);
                    _listExportacao.Add(carteira);
                }
                return Json(new { Retorno = true, Guid = guid });
            }
            catch (Exception ex)
            {
                // On failure the entry is dropped, so the Guid must be registered again through
                // ChamarExportar before retrying.
                lock (_listExportacao)
                    _listExportacao.RemoveAll(x => x.Guid.ToString() == guid);
                return Json(new { Retorno = false, Message = ex.Message });
            }
        }

        /// <summary>
        /// Single use: the entry is read and removed under one lock, so a second download of the
        /// same Guid finds no entry. The PDF is returned without a download file name.
        /// </summary>
        public FileResult DownloadArquivo(string guid)
        {
            ExportarInformeCvm489Exportacao carteira;
            lock (_listExportacao)
            {
                carteira = _listExportacao.FirstOrDefault(x => x.Guid.ToString() == guid);
                _listExportacao.RemoveAll(x => x.Guid.ToString() == guid);
            }
            return File(carteira.Bytes, "application/pdf");
        }

        /// <summary>
        /// Carteiras the current user may work with. The list starts from ListarCarteirasFilhas;
        /// when UsuarioSat() is false it is cut down to the ids returned by
        /// ConsultaCarteirasUsuario for the logged-in user. Index uses it for display, and both
        /// ChamarExportar methods use it to validate ids.
        /// </summary>
        private IEnumerable<CarteiraModel> ListCarteiras()
        {
            using (var negocio = new CarteiraNegocio())
            {
                var model = negocio.ListarCarteirasFilhas();
                if (!UsuarioSat())
                {
                    var negocioUsuario = new UsuarioCarteiraNegocio();
                    var carteirasLiberadas = negocioUsuario.ConsultaCarteirasUsuario(GetUsuario().Id);
                    // ToList materializes the filter before the using block disposes negocio.
                    model = model.Where(x => carteirasLiberadas.Contains(x.Id)).ToList();
                }

                return model;
            }
        }

        /// <summary>
        /// Renders one RDLC template to a temporary PDF and returns that file's path. The template
        /// is {_rootReport}\{nomeLamina}.rdlc and the output is {nomeLamina}_{_dataHoje}.pdf in the
        /// same folder.
        /// </summary>
        private string GerarLaminaGenerica(
            string nomeLamina,
            string pagina,
            ArquivoXmlInformeCvmRoot model, int idCarteira, DateTime dataBase)
        {
            var reportParameters = MontarParametrosCabecalho();
            string masterReportPath = $"{_rootReport}\\{nomeLamina}.rdlc";
            var fileReportPath = $"{_rootReport}\\{nomeLamina}_{_dataHoje}.pdf";
            return MontarReport(reportParameters, masterReportPath, fileReportPath, model, idCarteira, dataBase);
        }

        /// <summary>
        /// Header parameters shared by the templates. The logo bytes from the first parameter
        /// record are sent as Base64, or "" when there is no record or no logo. The MIME type is
        /// always "image/jpeg", whatever format the stored bytes are in.
        /// </summary>
        private List<ReportParameter> MontarParametrosCabecalho()
        {
            var reportParameters = new List<ReportParameter>();

            var negocio = new DadosParametrosNegocio();
            var model = negocio.Listar().FirstOrDefault();
            string logoBase64 = model?.Logo != null ? Convert.ToBase64String(model.Logo, 0, model.Logo.Length) : "";
            reportParameters.Add(new ReportParameter("LogoLamina", logoBase64));
            string logoTipo = "image/jpeg";
            reportParameters.Add(new ReportParameter("LogoLaminaTipoArquivo", logoTipo));
            return reportParameters;
        }

        /// <summary>
        /// PDF pipeline for one pending entry. It resolves the Reports folder, rebuilds the bases
        /// with ProcessamentoBases, and builds the XML model with GerarXml, in that order. It then
        /// renders part 1 to a temporary file, copies it into a new document saved at a second
        /// temporary path, reads that file into memory, deletes both files, and removes the entry
        /// from the shared list.
        /// </summary>
        private byte[] ExportarInformeCvm489(string guid)
        {
            string mensageErro = "";
            _rootReport = HostingEnvironment.MapPath(_reportPath);
            // The final file name has no template prefix, so it never clashes with the part file
            // written by GerarLaminaGenerica in the same folder.
            var fileReportPath = $"{_rootReport}\\{_dataHoje}.pdf";
            ExportarInformeCvm489Exportacao model;
            lock (_listExportacao)
                model = _listExportacao.FirstOrDefault(x => x.Guid.ToString() == guid);
            var negocioExportacao = new ProcessamentoCvmNegocio();
            negocioExportacao.ProcessamentoBases(model.IdCarteira, model.DataBase);
            var xml = negocioExportacao.GerarXml(model.IdCarteira, model.DataBase, out mensageErro);
            var lamina1 = GerarLaminaGenerica("InformeCvm489Part1", "1", xml, model.IdCarteira, model.DataBase);
            // PdfSharp only allows pages to be added to another document when the source was
            // opened in Import mode.
            using (PdfDocument pdfDocument = PdfReader.Open(lamina1, PdfDocumentOpenMode.Import))
            {
                using (PdfDocument outputDocument = new PdfDocument())
                {
                    // CopyPages receives the imported part and the new output document; the part
                    // file is deleted before the output is saved.
                    CopyPages(pdfDocument, outputDocument);
                    if (System.IO.File.Exists(lamina1))
                        System.IO.File.Delete(lamina1);
                    outputDocument.Save(fileReportPath);
                }
            }
            // The whole output file is read into one array sized from the file length, then the
            // file is removed so no temporary PDF stays behind.
            FileStream fileStream = System.IO.File.OpenRead(fileReportPath);
            byte[] bytes = new byte[fileStream.Length];
            fileStream.Read(bytes, 0, bytes.Length);
            fileStream.Close();
            if (System.IO.File.Exists(fileReportPath))
                System.IO.File.Delete(fileReportPath);

            // GerarArquivo depends on this removal and re-adds the entry with Bytes set.
            lock (_listExportacao)
                _listExportacao.RemoveAll(x => x.Guid.ToString() == guid);
            return bytes;
        }

        /// <summary>
        /// Fills a local ReportViewer from the XML model and database rows, then exports it to
        /// fileReportPath as PDF. Each ReportDataSource name must match a dataset name in the RDLC
        /// template. Sections taken from the XML model are each wrapped in a one-element list. The
        /// "OutrasInformacoes" sections are lists of rows built by the Montar helpers. Parameters
        /// are applied after all data sources and before Refresh and Export.
        /// </summary>
        private string MontarReport(
            List<ReportParameter> reportParameters,
            string masterReportPath,
            string fileReportPath, ArquivoXmlInformeCvmRoot model, int idCarteira, DateTime dataBase)
        {
            // ProcessingMode.Local makes the viewer render the RDLC file at ReportPath with the
            // data sources added here; the viewer is only used to reach LocalReport.
            var rep = new ReportViewer
            {
                ProcessingMode = ProcessingMode.Local,
                SizeToReportContent = false,
                AsyncRendering = false,
                Width = System.Web.UI.WebControls.Unit.Percentage(100),
                Height = System.Web.UI.WebControls.Unit.Percentage(100),
                BorderWidth = 0,
                BorderStyle = System.Web.UI.WebControls.BorderStyle.None
            };

            rep.LocalReport.ReportPath = masterReportPath;
            // A null header is replaced by an empty object, so the header dataset still has
            // exactly one row.
            List<CabecalhoInformeCvm489> ds = new List<CabecalhoInformeCvm489> { model.CabecalhoInformeCvm489 ?? new CabecalhoInformeCvm489() };

            rep.LocalReport.DataSources.Add(new ReportDataSource("CabecalhoInformeCvm489", ds));
            // ArquivoXmlInformeCvmListaInformacoes is dereferenced for every section below, so the
            // model must carry that part.
            List<AplicacoesInformePdf> dsAplicacoes = new List<AplicacoesInformePdf>() { new AplicacoesInformePdf(model.ArquivoXmlInformeCvmListaInformacoes.AplicacoesInformeCvm489) };
            rep.LocalReport.DataSources.Add(new ReportDataSource("Aplicacoes", dsAplicacoes));

            List<CarteiraSegmentoInformePdf> dsCarteiraSegmentoInformePdf = new List<CarteiraSegmentoInformePdf>() { new CarteiraSegmentoInformePdf(model.ArquivoXmlInformeCvmListaInformacoes.CarteiraSegmentoInformeCvm489) };
            rep.LocalReport.DataSources.Add(new ReportDataSource("CarteiraSegmento", dsCarteiraSegmentoInformePdf));

            List<PassivoInformePdf> dsPassivo = new List<PassivoInformePdf>() { new PassivoInformePdf(model.ArquivoXmlInformeCvmListaInformacoes.PassivoInformeCvm489) };
            rep.LocalReport.DataSources.Add(new ReportDataSource("Passivo", dsPassivo));

            List<PatrimonioLiquidoInformePdf> dsPatrimonioLiquidoInformePdf = new List<PatrimonioLiquidoInformePdf>() { new PatrimonioLiquidoInformePdf(model.ArquivoXmlInformeCvmListaInformacoes.PatrimonioLiquidoInformeCvm489) };
            rep.LocalReport.DataSources.Add(new ReportDataSource("PatrimonioLiquido", dsPatrimonioLiquidoInformePdf));

            List<ComportamentoCarteiraAquisicaoInformePdf> dsComportamentoCarteiraAquisicaoInformePdf = new List<ComportamentoCarteiraAquisicaoInformePdf>() { new ComportamentoCarteiraAquisicaoInformePdf(model.ArquivoXmlInformeCvmListaInformacoes.ComportamentoCarteiraComAquisicaoInformeCvm489) };
            rep.LocalReport.DataSources.Add(new ReportDataSource("ComportamentoCarteiraComAquisicao", dsComportamentoCarteiraAquisicaoInformePdf));

            List<ComportamentoCarteiraAquisicaoInformePdf> dsComportamentoCarteiraSemAquisicaoInformePdf = new List<ComportamentoCarteiraAquisicaoInformePdf>() { new ComportamentoCarteiraAquisicaoInformePdf(model.ArquivoXmlInformeCvmListaInformacoes.ComportamentoCarteiraSemAquisicaoInformeCvm489) };
            rep.LocalReport.DataSources.Add(new ReportDataSource("ComportamentoCarteiraSemAquisicao", dsComportamentoCarteiraSemAquisicaoInformePdf));

            List<NegocioDcRealizadosInformePdf> dsNegocioDcRealizadosInformePdf = new List<NegocioDcRealizadosInformePdf>() { new NegocioDcRealizadosInformePdf(model.ArquivoXmlInformeCvmListaInformacoes.NegocioDcRealizadosMesInformeCvm489) };
            rep.LocalReport.DataSources.Add(new ReportDataSource("NegocioDcRealizados", dsNegocioDcRealizadosInformePdf));

            List<TaxasPraticadasInformePdf> dsTaxasPraticadasInformePdf = new List<TaxasPraticadasInformePdf>() { new TaxasPraticadasInformePdf(model.ArquivoXmlInformeCvmListaInformacoes.TaxasPraticadasNegociosDcInformeCvm489) };
            rep.LocalReport.DataSources.Add(new ReportDataSource("TaxasPraticadas", dsTaxasPraticadasInformePdf));

            List<OutrasInformacoesNumeroCotistasInformePdf> dsOutrasInformacoesNumeroCotistasInformePdf = new List<OutrasInformacoesNumeroCotistasInformePdf>() { new OutrasInformacoesNumeroCotistasInformePdf(model.ArquivoXmlInformeCvmListaInformacoes.OutrasInformacoesInformeCvm489) };
            rep.LocalReport.DataSources.Add(new ReportDataSource("OutrasInformacoesNumeroCotistas", dsOutrasInformacoesNumeroCotistasInformePdf));



            // One query supplies the rows for the class description, monthly return and captação
            // sections.
            List<ALROREN.Model.InformeCVM> dados = new ProcessamentoCvmNegocio().ConsultaDados(idCarteira, dataBase);

            // Rows for Classe Sênior; the next call builds the same layout for Classe Subordinada.
            List<OutrasInformacoesDescricaoClasseInformePdf> dsOutrasInformacoesDescricaoClasseInformePdf = MontarOutrasInformacoesDescricaoClasseSenior(dados);
            rep.LocalReport.DataSources.Add(new ReportDataSource("OutrasInformacoesDescricaoClasseSenior", dsOutrasInformacoesDescricaoClasseInformePdf));

            List<OutrasInformacoesDescricaoClasseInformePdf> dsOutrasInformacoesDescricaoClasseSubInformePdf = MontarOutrasInformacoesDescricaoClasseSubordinada(dados);
            rep.LocalReport.DataSources.Add(new ReportDataSource("OutrasInformacoesDescricaoClasseSubordinada", dsOutrasInformacoesDescricaoClasseSubInformePdf));

            List<OutrasInformacoesRentabilidadeApuradaMesInformePdf> dsOutrasInformacoesRentabilidadeApuradaMesInformePdf = MontarOutrasInformacoesRentabilidadeApuradaMes(dados);
            rep.LocalReport.DataSources.Add(new ReportDataSource("OutrasInformacoesRentabilidadeApuradaMes", dsOutrasInformacoesRentabilidadeApuradaMesInformePdf));

            //Montar outras informações captação
            List<OutrasInformacoesRentabilidadeApuradaMesInformePdf> dsOutrasInformacoesCaptacao = MontarOutrasInformacoesCaptacoes(dados);
            rep.LocalReport.DataSources.Add(new ReportDataSource("OutrasInformacoesCaptacao", dsOutrasInformacoesCaptacao));

            //Montar Outras informações sobre liquidez
            List<OutrasInformacoesRentabilidadeApuradaMesInformePdf> dsOutrasInformacoesLiquidez = MontarOutrasInformacoesLiquidez();
            rep.LocalReport.DataSources.Add(new ReportDataSource("OutrasInformacoesLiquidez", dsOutrasInformacoesLiquidez));

            //Montar Outras informações Desempenho Esperado
            List<OutrasInformacoesRentabilidadeApuradaMesInformePdf> dsOutrasInformacoesDesempenhoEsperado = MontarDesempenhoEsperado(idCarteira, dataBase);
            rep.LocalReport.DataSources.Add(new ReportDataSource("OutrasInformacoesDesempenhoEsperado", dsOutrasInformacoesDesempenhoEsperado));

            //Montar Outras informações garantias
            List<OutrasInformacoesRentabilidadeApuradaMesInformePdf> dsOutrasInformacoesGarantias = MontarOutrasInformacoesGarantias();
            rep.LocalReport.DataSources.Add(new ReportDataSource("OutrasInformacoesGarantias", dsOutrasInformacoesGarantias));

            rep.LocalReport.SetParameters(reportParameters);
            rep.LocalReport.Refresh();

            // Export overwrites any existing file at fileReportPath; the report's ReportPath is
            // cleared once the PDF is on disk.
            Export(rep.LocalReport, fileReportPath);
            rep.LocalReport.Dispose();
            rep.LocalReport.ReportPath = "";
            return fileReportPath;
        }
        /// <summary>
        /// Rows match only when Conta, SubConta, Detalhe1, Detalhe3, Detalhe4 and TagXML equal
        /// these exact strings, accents included. Each matching row becomes two report lines for
        /// the series in Detalhe2: quantity of cotas with eight decimal places, then cota value in
        /// reais. Two matching rows give four lines in row order.
        /// </summary>
        private List<OutrasInformacoesDescricaoClasseInformePdf> MontarOutrasInformacoesDescricaoClasseSenior(List<InformeCVM> dadosProcessados)
        {
            var registrosClasseSenior = dadosProcessados
                .Where(x =>
                    x.Conta == "X - Outras Informações" &&
                    x.SubConta == "2) Descrição da Série/Classe (separar por classe e série)" &&
                    x.Detalhe1 == "Classe Sênior" &&
                    x.Detalhe3 == "Quantidade de Cotas" &&
                    x.Detalhe4 == "Valor da Cota (R$)" &&
                    x.TagXML == "QT_COTAS"
                );

            // Returns an empty list at once when nothing matches; the loop would produce the same
            // empty result.
            if (!registrosClasseSenior.Any())
                return new List<OutrasInformacoesDescricaoClasseInformePdf>();

            var lista = new List<OutrasInformacoesDescricaoClasseInformePdf>();

            foreach (var registro in registrosClasseSenior)
            {
                lista.Add(new OutrasInformacoesDescricaoClasseInformePdf()
                {
                    Serie = registro.Detalhe2,
                    Descricao = "Quantidade de Cotas",
                    Quantidade = Atlas.Rec.Utils.Utils.NumberUtils.ConvertToNumberFormat8Places(registro.Quantidade)
                });
                lista.Add(new OutrasInformacoesDescricaoClasseInformePdf()
                {
                    Serie = registro.Detalhe2,
                    Descricao = "Valor da Cota (R$)",
                    Quantidade = Atlas.Rec.Utils.Utils.NumberUtils.ConverterStringValorReal(registro.Valor.ToString())
                });
            }


            return lista;
        }
        /// <summary>
        /// Same filter and two-line layout as the Senior method, but for "Classe Subordinada". The
        /// local variable named registrosClasseSenior holds subordinate rows here.
        /// </summary>
        private List<OutrasInformacoesDescricaoClasseInformePdf> MontarOutrasInformacoesDescricaoClasseSubordinada(List<InformeCVM> dadosProcessados)
        {
            var registrosClasseSenior = dadosProcessados
                .Where(x =>
                    x.Conta == "X - Outras Informações" &&
                    x.SubConta == "2) Descrição da Série/Classe (separar por classe e série)" &&
                    x.Detalhe1 == "Classe Subordinada" &&
                    x.Detalhe3 == "Quantidade de Cotas" &&
                    x.Detalhe4 == "Valor da Cota (R$)" &&
                    x.TagXML == "QT_COTAS"
                );

            if (!registrosClasseSenior.Any())
                return new List<OutrasInformacoesDescricaoClasseInformePdf>();

            var lista = new List<OutrasInformacoesDescricaoClasseInformePdf>();

            foreach (var registro in registrosClasseSenior)
            {
                lista.Add(new OutrasInformacoesDescricaoClasseInformePdf()
                {
                    Serie = registro.Detalhe2,
                    Descricao = "Quantidade de Cotas",
                    Quantidade = Atlas.Rec.Utils.Utils.NumberUtils.ConvertToNumberFormat8Places(registro.Quantidade)
                });
                lista.Add(new OutrasInformacoesDescricaoClasseInformePdf()
                {
                    Serie = registro.Detalhe2,
                    Descricao = "Valor da Cota (R$)",
                    Quantidade = Atlas.Rec.Utils.Utils.NumberUtils.ConverterStringValorReal(registro.Valor.ToString())
                });
            }


            return lista;
        }
        /// <summary>
        /// Lists monthly returns: Senior rows tagged RENT_CLASSE_SENIOR first, then subordinate
        /// rows tagged RENT_CLASSE_SUBORD. Each group is numbered from 1 in query order. With two
        /// Senior rows and one subordinate row the labels are "Classe Sênior 1", "Classe Sênior 2",
        /// "Classe Subordinada 1". Values are formatted as decimals with a comma.
        /// </summary>
        private List<OutrasInformacoesRentabilidadeApuradaMesInformePdf> MontarOutrasInformacoesRentabilidadeApuradaMes(List<InformeCVM> dadosProcessados)
        {
            var lista = new List<OutrasInformacoesRentabilidadeApuradaMesInformePdf>();

            var registros = dadosProcessados
                .Where(x =>
                    x.Conta == "X - Outras Informações" &&
                    x.SubConta == "3) Rentabilidade Apurada no Mês" &&
                    x.TagXML == "RENT_CLASSE_SENIOR"
                ).ToList() ?? new List<InformeCVM>();

            if (registros.Any())
            {
                // The loop index runs from 1 for the label, so the row is read at i - 1.
                for (int i = 1; i <= registros.Count(); i++)
                {
                    lista.Add(new OutrasInformacoesRentabilidadeApuradaMesInformePdf()
                    {
                        Descricao = $"Classe Sênior {i}",
                        Quantidade = Atlas.Rec.Utils.Utils.NumberUtils.ConverterDecimalEmStringComVirgula(registros[i - 1].Valor)
                    });
                }
            }
            var registrosSub = dadosProcessados
                .Where(x =>
                    x.Conta == "X - Outras Informações" &&
                    x.SubConta == "3) Rentabilidade Apurada no Mês" &&
                    x.TagXML == "RENT_CLASSE_SUBORD"
                ).ToList() ?? new List<InformeCVM>();

            if (registrosSub.Any())
            {
                for (int i = 1; i <= registrosSub.Count(); i++)
                {
                    lista.Add(new OutrasInformacoesRentabilidadeApuradaMesInformePdf()
                    {
                        Descricao = $"Classe Subordinada {i}",
                        Quantidade = Atlas.Rec.Utils.Utils.NumberUtils.ConverterDecimalEmStringComVirgula(registrosSub[i - 1].Valor)
                    });
                }
            }

            return lista;
        }
        /// <summary>
        /// Builds section 4 as an indented outline: "4.x" headers at 20pt, class headers and row
        /// titles at 30pt, value lines at 40pt. Ordem increases by one per line so the report can
        /// sort them. All eight headers are emitted even when no rows match. Each matching row adds
        /// three lines: Detalhe3 as title, a value line and a quantity line.
        /// </summary>
        private List<OutrasInformacoesRentabilidadeApuradaMesInformePdf> MontarOutrasInformacoesCaptacoes(List<InformeCVM> dadosProcessados)
        {
            var lista = new List<OutrasInformacoesRentabilidadeApuradaMesInformePdf>();
            lista.Add(new OutrasInformacoesRentabilidadeApuradaMesInformePdf()
            {
                Ordem = 1,
                Descricao = $"4.1) Captações no Mês",
                Quantidade = "",
                Padding = "20pt"
            });
            lista.Add(new OutrasInformacoesRentabilidadeApuradaMesInformePdf()
            {
                Ordem = 2,
                Descricao = $"4.1.1) Classe Sênior",
                Quantidade = "",
                Padding = "30pt"
            });
            // Numbering continues from the two fixed headers. One Senior captação row takes Ordem
            // 3, 4 and 5, so "4.1.2" gets 6; with no Senior rows it gets 3.
            var index = 3;
            // Each block is selected by exact equality on Conta, SubConta, Detalhe1, Detalhe2 and
            // TagXML; any change in the stored text drops the rows silently.
            var captacoesClasseSenior = dadosProcessados
                .Where(x =>
                    x.Conta == "X - Outras Informações" &&
                    x.SubConta == "4) Captações, Resgates e Amortizações" &&
                    x.Detalhe1 == "4.1) Captações no Mês (valor total captado, em R$, e quantidade de cotas emitidas)" &&
                    x.Detalhe2 == "4.1.1) Classe Sênior" &&
                    x.TagXML == "CLASSE_SENIOR"
                ) ?? new List<InformeCVM>();
            foreach (var item in captacoesClasseSenior)
            {
                lista.Add(new OutrasInformacoesRentabilidadeApuradaMesInformePdf()
                {
                    Ordem = index,
                    Descricao = $"{item.Detalhe3}",
                    Quantidade = "",
                    Padding = "30pt"
                });
                index++;
                lista.Add(new OutrasInformacoesRentabilidadeApuradaMesInformePdf()
                {
                    Ordem = index,
                    Descricao = $"Valor Total Captado",
                    Quantidade = Atlas.Rec.Utils.Utils.NumberUtils.ConverterStringValorReal(item.Valor.ToString()),
                    Padding = "40pt"
                });
                index++;
                lista.Add(new OutrasInformacoesRentabilidadeApuradaMesInformePdf()
                {
                    Ordem = index,
                    Descricao = $"Quantidade de Cotas Emitidas",
                    Quantidade = Atlas.Rec.Utils.Utils.NumberUtils.ConvertToNumberFormat8Places(item.Quantidade),
                    Padding = "40pt"
                });
                index++;
            }
            lista.Add(new OutrasInformacoesRentabilidadeApuradaMesInformePdf()
            {
                Ordem = index,
                Descricao = $"4.1.2) Classe Subordinada",
                Quantidade = "",
                Padding = "30pt"
            });
            index++;
            var captacoesClasseSubord = dadosProcessados
                .Where(x =>
                    x.Conta == "X - Outras Informações" &&
                    x.SubConta == "4) Captações, Resgates e Amortizações" &&
                    x.Detalhe1 == "4.1) Captações no Mês (valor total captado, em R$, e quantidade de cotas emitidas)" &&
                    x.Detalhe2 == "4.1.2) Classe Subordinada" &&
                    x.TagXML == "CLASSE_SUBORD"
                ) ?? new List<InformeCVM>();
            foreach (var item in captacoesClasseSubord)
            {
                lista.Add(new OutrasInformacoesRentabilidadeApuradaMesInformePdf()
                {
                    Ordem = index,
                    Descricao = $"{item.Detalhe3}",
                    Quantidade = "",
                    Padding = "30pt"
                });
                index++;
                lista.Add(new OutrasInformacoesRentabilidadeApuradaMesInformePdf()
                {
                    Ordem = index,
                    Descricao = $"Valor Total Captado",
                    Quantidade = Atlas.Rec.Utils.Utils.NumberUtils.ConverterStringValorReal(item.Valor.ToString()),
                    Padding = "40pt"
                });
                index++;
                lista.Add(new OutrasInformacoesRentabilidadeApuradaMesInformePdf()
                {
                    Ordem = index,
                    Descricao = $"Quantidade de Cotas Emitidas",
                    Quantidade = Atlas.Rec.Utils.Utils.NumberUtils.ConvertToNumberFormat8Places(item.Quantidade),
                    Padding = "40pt"
                });
                index++;
            }


            // Resgates reuse the three-line layout with "Valor Total dos Resgates" and "Quantidade
            // de Cotas Resgatadas".
            lista.Add(new OutrasInformacoesRentabilidadeApuradaMesInformePdf()
            {
                Ordem = index,
                Descricao = $"4.2) Resgates no Mês",
                Quantidade = "",
                Padding = "20pt"
            });
            index++;
            lista.Add(new OutrasInformacoesRentabilidadeApuradaMesInformePdf()
            {
                Ordem = index,
                Descricao = $"4.2.1) Classe Sênior",
                Quantidade = "",
                Padding = "30pt"
            });
            index++;
            var ResgatesClasseSenior = dadosProcessados
                .Where(x =>
                    x.Conta == "X - Outras Informações" &&
                    x.SubConta == "4) Captações, Resgates e Amortizações" &&
                    x.Detalhe1 == "4.2) Resgates no Mês (FIDC aberto - quantidade de cotas resgatadas e valor total do resgate, em R$)" &&
                    x.Detalhe2 == "4.2.1) Classe Sênior" &&
                    x.TagXML == "CLASSE_SENIOR"
                ) ?? new List<InformeCVM>();
            foreach (var item in ResgatesClasseSenior)
            {
                lista.Add(new OutrasInformacoesRentabilidadeApuradaMesInformePdf()
                {
                    Ordem = index,
                    Descricao = $"{item.Detalhe3}",
                    Quantidade = "",
                    Padding = "30pt"
                });
                index++;
                lista.Add(new OutrasInformacoesRentabilidadeApuradaMesInformePdf()
                {
                    Ordem = index,
                    Descricao = $"Valor Total dos Resgates",
                    Quantidade = Atlas.Rec.Utils.Utils.NumberUtils.ConverterStringValorReal(item.Valor.ToString()),
                    Padding = "40pt"
                });
                index++;
                lista.Add(new OutrasInformacoesRentabilidadeApuradaMesInformePdf()
                {
                    Ordem = index,
                    Descricao = $"Quantidade de Cotas Resgatadas",
                    Quantidade = Atlas.Rec.Utils.Utils.NumberUtils.ConvertToNumberFormat8Places(item.Quantidade),
                    Padding = "40pt"
                });
                index++;
            }
            lista.Add(new OutrasInformacoesRentabilidadeApuradaMesInformePdf()
            {
                Ordem = index,
                Descricao = $"4.2.2) Classe Subordinada",
                Quantidade = "",
                Padding = "30pt"
            });
            index++;
            var ResgatesClasseSubord = dadosProcessados
                .Where(x =>
                    x.Conta == "X - Outras Informações" &&
                    x.SubConta == "4) Captações, Resgates e Amortizações" &&
                    x.Detalhe1 == "4.2) Resgates no Mês (FIDC aberto - quantidade de cotas resgatadas e valor total do resgate, em R$)" &&
                    x.Detalhe2 == "4.2.2) Classe Subordinada" &&
                    x.TagXML == "CLASSE_SUBORD"
                ) ?? new List<InformeCVM>();
            foreach (var item in ResgatesClasseSubord)
            {
                lista.Add(new OutrasInformacoesRentabilidadeApuradaMesInformePdf()
                {
                    Ordem = index,
                    Descricao = $"{item.Detalhe3}",
                    Quantidade = "",
                    Padding = "30pt"
                });
                index++;
                lista.Add(new OutrasInformacoesRentabilidadeApuradaMesInformePdf()
                {
                    Ordem = index,
                    Descricao = $"Valor Total dos Resgates",
                    Quantidade = Atlas.Rec.Utils.Utils.NumberUtils.ConverterStringValorReal(item.Valor.ToString()),
                    Padding = "40pt"
                });
                index++;
                lista.Add(new OutrasInformacoesRentabilidadeApuradaMesInformePdf()
                {
                    Ordem = index,
                    Descricao = $"Quantidade de Cotas Resgatadas",
                    Quantidade = Atlas.Rec.Utils.Utils.NumberUtils.ConvertToNumberFormat8Places(item.Quantidade),
                    Padding = "40pt"
                });
                index++;
            }



            // Pending redemptions use "Valor a ser Pago " and "Quantidade de Cotas a serem
            // Resgatadas" for the two value lines.
            lista.Add(new OutrasInformacoesRentabilidadeApuradaMesInformePdf()
            {
                Ordem = index,
                Descricao = $"4.3) Resgates Solicitados e Ainda Não Pagos",
                Quantidade = "",
                Padding = "20pt"
            });
            index++;
            lista.Add(new OutrasInformacoesRentabilidadeApuradaMesInformePdf()
            {
                Ordem = index,
                Descricao = $"4.3.1) Classe Sênior",
                Quantidade = "",
                Padding = "30pt"
            });
            index++;
            var ResgatesPendentesClasseSenior = dadosProcessados
                .Where(x =>
                    x.Conta == "X - Outras Informações" &&
                    x.SubConta == "4) Captações, Resgates e Amortizações" &&
                    x.Detalhe1 == "4.3) Resgates no Mês (FIDC aberto - quantidade de cotas resgatadas e valor total do resgate, em R$)" &&
                    x.Detalhe2 == "4.2.1) Classe Sênior" &&
                    x.TagXML == "CLASSE_SENIOR"
                ) ?? new List<InformeCVM>();
            foreach (var item in ResgatesPendentesClasseSenior)
            {
                lista.Add(new OutrasInformacoesRentabilidadeApuradaMesInformePdf()
                {
                    Ordem = index,
                    Descricao = $"{item.Detalhe3}",
                    Quantidade = "",
                    Padding = "30pt"
                });
                index++;
                lista.Add(new OutrasInformacoesRentabilidadeApuradaMesInformePdf()
                {
                    Ordem = index,
                    Descricao = $"Valor a ser Pago ",
                    Quantidade = Atlas.Rec.Utils.Utils.NumberUtils.ConverterStringValorReal(item.Valor.ToString()),
                    Padding = "40pt"
                });
                index++;
                lista.Add(new OutrasInformacoesRentabilidadeApuradaMesInformePdf()
                {
                    Ordem = index,
                    Descricao = $"Quantidade de Cotas a serem Resgatadas",
                    Quantidade = Atlas.Rec.Utils.Utils.NumberUtils.ConvertToNumberFormat8Places(item.Quantidade),
                    Padding = "40pt"
                });
                index++;
            }
            lista.Add(new OutrasInformacoesRentabilidadeApuradaMesInformePdf()
            {
                Ordem = index,
                Descricao = $"4.3.2) Classe Subordinada",
                Quantidade = "",
                Padding = "30pt"
            });
            index++;
            var ResgatesPendentesClasseSubord = dadosProcessados
                .Where(x =>
                    x.Conta == "X - Outras Informações" &&
                    x.SubConta == "4) Captações, Resgates e Amortizações" &&
                    x.Detalhe1 == "4.3) Resgates no Mês (FIDC aberto - quantidade de cotas resgatadas e valor total do resgate, em R$)" &&
                    x.Detalhe2 == "4.2.2) Classe Subordinada" &&
                    x.TagXML == "CLASSE_SUBORD"
                ) ?? new List<InformeCVM>();
            foreach (var item in ResgatesPendentesClasseSubord)
            {
                lista.Add(new OutrasInformacoesRentabilidadeApuradaMesInformePdf()
                {
                    Ordem = index,
                    Descricao = $"{item.Detalhe3}",
                    Quantidade = "",
                    Padding = "30pt"
                });
                index++;
                lista.Add(new OutrasInformacoesRentabilidadeApuradaMesInformePdf()
                {
                    Ordem = index,
                    Descricao = $"Valor a ser Pago ",
                    Quantidade = Atlas.Rec.Utils.Utils.NumberUtils.ConverterStringValorReal(item.Valor.ToString()),
                    Padding = "40pt"
                });
                index++;
                lista.Add(new OutrasInformacoesRentabilidadeApuradaMesInformePdf()
                {
                    Ordem = index,
                    Descricao = $"Quantidade de Cotas a serem Resgatadas",
                    Quantidade = Atlas.Rec.Utils.Utils.NumberUtils.ConvertToNumberFormat8Places(item.Quantidade),
                    Padding = "40pt"
                });
                index++;
            }


            // The amortization block is built the same way but formats both lines with eight
            // decimal places.
            lista.Add(new OutrasInformacoesRentabilidadeApuradaMesInformePdf()
            {
                Ordem = index,
                Descricao = $"4.4) Amortizações",
                Quantidade = "",
                Padding = "20pt"
            });
            index++;
            lista.Add(new OutrasInformacoesRentabilidadeApuradaMesInformePdf()
            {
                Ordem = index,
                Descricao = $"4.4.1) Classe Sênior",
                Quantidade = "",
                Padding = "30pt"
            });
            index++;
            var AmortizacoesClasseSenior = dadosProcessados
                .Where(x =>
                    x.Conta == "X - Outras Informações" &&
                    x.SubConta == "4) Captações, Resgates e Amortizações" &&
                    x.Detalhe1 == "4.4) Amortizações (Informar valor amortizado por cota e valor da amortização total, em R$)" &&
                    x.Detalhe2 == "4.4.1) Classe Sênior" &&
                    x.TagXML == "CLASSE_SENIOR"
                ) ?? new List<InformeCVM>();
            foreach (var item in AmortizacoesClasseSenior)
            {
                lista.Add(new OutrasInformacoesRentabilidadeApuradaMesInformePdf()
                {
                    Ordem = index,
                    Descricao = $"{item.Detalhe3}",
                    Quantidade = "",
                    Padding = "30pt"
                });
                index++;
                // Valor is shown as the amount per cota and Quantidade as the total amortized,
                // both with ConvertToNumberFormat8Places rather than the currency conversion used
                // in the other blocks.
                lista.Add(new OutrasInformacoesRentabilidadeApuradaMesInformePdf()
                {
                    Ordem = index,
                    Descricao = $"Valor Amortizado por Cota",
                    Quantidade = Atlas.Rec.Utils.Utils.NumberUtils.ConvertToNumberFormat8Places(item.Valor),
                    Padding = "40pt"
                });
                index++;
                lista.Add(new OutrasInformacoesRentabilidadeApuradaMesInformePdf()
                {
                    Ordem = index,
                    Descricao = $"Valor Total das Amortizações",
                    Quantidade = Atlas.Rec.Utils.Utils.NumberUtils.ConvertToNumberFormat8Places(item.Quantidade),
                    Padding = "40pt"
                });
                index++;
            }
            lista.Add(new OutrasInformacoesRentabilidadeApuradaMesInformePdf()
            {
                Ordem = index,
                Descricao = $"4.4.2) Classe Subordinada",
                Quantidade = "",
                Padding = "30pt"
            });
            index++;
            var AmortizacoesClasseSubord = dadosProcessados
                .Where(x =>
                    x.Conta == "X - Outras Informações" &&
                    x.SubConta == "4) Captações, Resgates e Amortizações" &&
                    x.Detalhe1 == "4.4) Amortizações (Informar valor amortizado por cota e valor da amortização total, em R$)" &&
                    x.Detalhe2 == "4.4.2) Classe Subordinada" &&
                    x.TagXML == "CLASSE_SUBORD"
                ) ?? new List<InformeCVM>();
            foreach (var item in AmortizacoesClasseSubord)
            {
                lista.Add(new OutrasInformacoesRentabilidadeApuradaMesInformePdf()
                {
                    Ordem = index,
                    Descricao = $"{item.Detalhe3}",
                    Quantidade = "",
                    Padding = "30pt"
                });
                index++;
                lista.Add(new OutrasInformacoesRentabilidadeApuradaMesInformePdf()
                {
                    Ordem = index,
                    Descricao = $"Valor Amortizado por Cota",
                    Quantidade = Atlas.Rec.Utils.Utils.NumberUtils.ConvertToNumberFormat8Places(item.Valor),
                    Padding = "40pt"
                });
                index++;
                lista.Add(new OutrasInformacoesRentabilidadeApuradaMesInformePdf()
                {
                    Ordem = index,
                    Descricao = $"Valor Total das Amortizações",
                    Quantidade = Atlas.Rec.Utils.Utils.NumberUtils.ConvertToNumberFormat8Places(item.Quantidade),
                    Padding = "40pt"
                });
                index++;
            }
            return lista;
        }

        /// <summary>
        /// Fixed liquidity table of seven bands, from immediate to more than 360 days, each showing
        /// "R$ 0,00". Ordem runs 1 to 7 and no Padding is set; nothing depends on the carteira or
        /// date.
        /// </summary>
        private List<OutrasInformacoesRentabilidadeApuradaMesInformePdf> MontarOutrasInformacoesLiquidez()
        {
            var lista = new List<OutrasInformacoesRentabilidadeApuradaMesInformePdf>();
            lista.Add(new OutrasInformacoesRentabilidadeApuradaMesInformePdf()
            {
                Ordem = 1,
                Descricao = $"Ativos com liquidez imediata",
                Quantidade = $"R$ 0,00",
            });
            lista.Add(new OutrasInformacoesRentabilidadeApuradaMesInformePdf()
            {
                Ordem = 2,
                Descricao = $"Ativos que podem ser liquidados em até 30 dias",
                Quantidade = $"R$ 0,00",
            });
            lista.Add(new OutrasInformacoesRentabilidadeApuradaMesInformePdf()
            {
                Ordem = 3,
                Descricao = $"Ativos que podem ser liquidados em até 60 dias",
                Quantidade = $"R$ 0,00",
            });
            lista.Add(new OutrasInformacoesRentabilidadeApuradaMesInformePdf()
            {
                Ordem = 4,
                Descricao = $"Ativos que podem ser liquidados em até 90 dias",
                Quantidade = $"R$ 0,00",
            });
            lista.Add(new OutrasInformacoesRentabilidadeApuradaMesInformePdf()
            {
                Ordem = 5,
                Descricao = $"Ativos que podem ser liquidados em até 180 dias",
                Quantidade = $"R$ 0,00",
            });
            lista.Add(new OutrasInformacoesRentabilidadeApuradaMesInformePdf()
            {
                Ordem = 6,
                Descricao = $"Ativos que podem ser liquidados em até 360 dias",
                Quantidade = $"R$ 0,00",
            });
            lista.Add(new OutrasInformacoesRentabilidadeApuradaMesInformePdf()
            {
                Ordem = 7,
                Descricao = $"Ativos que podem ser liquidados em mais de 360 dias",
                Quantidade = $"R$ 0,00",
            });

            return lista;
        }
        private List<OutrasInformacoesRentabilidadeApuradaMesInformePdf> MontarOutrasInformacoesGarantias()
        {
            var lista = new List<OutrasInformacoesRentabilidadeApuradaMesInformePdf>();
            lista.Add(new OutrasInformacoesRentabilidadeApuradaMesInformePdf()
            {
                Ordem = 1,
                Descricao = $"7.1) Valor total das garantias vinculadas aos direitos creditórios",
                Quantidade = $"R$ 0,00",
            });
            lista.Add(new OutrasInformacoesRentabilidadeApuradaMesInformePdf()
            {
                Ordem = 2,
                Descricao = $"7.2) Percentual dos direitos creditórios com garantias vinculadas ",
                Quantidade = $"0,00%",
            });

            return lista;
        }
        /// <summary>
        /// Expected versus realized performance for each carteira linked to idCarteira, then for
        /// idCarteira itself. For each one it looks up the PAS carteira and benchmark index, and
        /// takes PercentualEsperado, defaulting to 100 when null. The PAS service supplies the
        /// month returns, and realized is fund return over index return times 100. The class type
        /// then places the pair in the Senior or subordinate list, and the result is flattened into
        /// report rows.
        /// </summary>
        private List<OutrasInformacoesRentabilidadeApuradaMesInformePdf> MontarDesempenhoEsperado(int idCarteira, DateTime dataBase)
        {

            var carteiraAcumuladaSenior = new List<OutrasInformacoesDesempenhoEsperadoSenior>();
            var carteiraAcumuladaSubordinada = new List<OutrasInformacoesDesempenhoEsperadoSubordinada>();
            // 1. Obtém todos os fundos cotistas (carteiras) ligados à carteira principal (idCarteira)
            var carteirasCotistas = new DemaisCarteiraNegocio().ListarCarteirasByIdCarteira(idCarteira);

            // Para cada fundo cotista

            foreach (var carteiraCotista in carteirasCotistas)
            {
                // The linked carteira is mapped to its PAS record through CodigoPas; that record
                // supplies the benchmark index and the id sent to the service.
                var carteiraCotistaPAS = new CarteiraNegocio().ConsultaCarteiraPorIdPAS(carteiraCotista.CodigoPas);
                // Passo 2: Se IdIndiceBenchmark do fundo cotista for 0, usar 1 como padrão
                int idIndice = carteiraCotistaPAS.IdIndiceBenchmark == 0 ? 1 : carteiraCotistaPAS.IdIndiceBenchmark;

                // Passo 3: Pega o PercentualEsperado do fundo cotista
                decimal percentualDesempenhoEsperadoDemaisCarteira = carteiraCotista.PercentualEsperado.GetValueOrDefault(100m);


                // Uses the credentials loaded in the constructor; the index id is sent as a
                // string.
                IEnumerable<DadosResultadoNominalRealIndiceDTO> listaResultadosDemaisCarteira = new PASConsultasWS(_usuario, _senha).SendAPIBuscaListaResultadoNominalRealIndice(dataBase, carteiraCotistaPAS.IdCarteira, idIndice.ToString());

                // Only the first result and its first fund and index entries are used.
                // Null-conditionals turn an empty list into null instead of an exception.
                var rentabilidadeFundoDemaisCarteira = listaResultadosDemaisCarteira.FirstOrDefault()?.RentabilidadeFundo?.FirstOrDefault();
                var rentabilidadeIndiceDemaisCarteira = listaResultadosDemaisCarteira.FirstOrDefault()?.RentabilidadeIndice?.FirstOrDefault();

                decimal percentualDesempenhoAlcancadoDemaisCarteira = 0;


                // With no index entry, or an index month return of 0, realized performance stays 0
                // instead of dividing by zero.
                if (rentabilidadeIndiceDemaisCarteira != null)
                {
                    if (rentabilidadeIndiceDemaisCarteira.RentabilidadeMes != 0)
                    {
                        // A missing fund entry counts as 0. Fund 0.9 against index 1.2 gives 0.9 /
                        // 1.2 * 100 = 75.
                        percentualDesempenhoAlcancadoDemaisCarteira = ((rentabilidadeFundoDemaisCarteira?.RentabilidadeMes ?? 0) / rentabilidadeIndiceDemaisCarteira.RentabilidadeMes) * 100m;

                    }
                }
                var Classe = new CarteiraNegocio().ConsultaCarteiraClasseCotaPorId(carteiraCotista.CodigoPas);
                // Only the exact string "Senior" goes to the Senior list; every other value is
                // treated as subordinate.
                if (Classe.TipoClase == "Senior")
                {
                    carteiraAcumuladaSenior.Add(new OutrasInformacoesDesempenhoEsperadoSenior()
                    {
                        DesempenhoEsperado = Atlas.Rec.Utils.Utils.NumberUtils.ConvertToPercentual(percentualDesempenhoEsperadoDemaisCarteira),
                        DesempenhoReal = Atlas.Rec.Utils.Utils.NumberUtils.ConvertToPercentual(percentualDesempenhoAlcancadoDemaisCarteira)
                    });
                }
                else
                {
                    carteiraAcumuladaSubordinada.Add(new OutrasInformacoesDesempenhoEsperadoSubordinada()
                    {
                        DesempenhoEsperado = Atlas.Rec.Utils.Utils.NumberUtils.ConvertToPercentual(percentualDesempenhoEsperadoDemaisCarteira),
                        DesempenhoReal = Atlas.Rec.Utils.Utils.NumberUtils.ConvertToPercentual(percentualDesempenhoAlcancadoDemaisCarteira)
                    });
                }

            }

            // 2. Agora pega o PercentualEsperado da carteira principal (idCarteira)
            var carteiraPrincipal = new CarteiraNegocio().GetCarteiraById(idCarteira);
            // The main carteira is added after all linked ones, so its pair is always the last
            // series in whichever class it falls into.
            var cartreiraPrincipal = new CarteiraNegocio().ConsultaCarteiraPorIdPAS(carteiraPrincipal.CodigoPas);
            int idIndicePrincipal = cartreiraPrincipal.IdIndiceBenchmark == 0 ? 1 : cartreiraPrincipal.IdIndiceBenchmark;

            decimal percentualDesempenhoEsperadoPrincipal = carteiraPrincipal.PercentualEsperado.GetValueOrDefault(100m);


            IEnumerable<DadosResultadoNominalRealIndiceDTO> listaResultadosPrincipal = new PASConsultasWS(_usuario, _senha).SendAPIBuscaListaResultadoNominalRealIndice(dataBase, cartreiraPrincipal.IdCarteira, idIndicePrincipal.ToString());

            var rentabilidadeFundoPrincipal = listaResultadosPrincipal.FirstOrDefault()?.RentabilidadeFundo?.FirstOrDefault();
            var rentabilidadeIndicePrincipal = listaResultadosPrincipal.FirstOrDefault()?.RentabilidadeIndice?.FirstOrDefault();

            decimal percentualDesempenhoAlcancadoPrincipal = 0;


            if (rentabilidadeIndicePrincipal != null)
            {
                if (rentabilidadeIndicePrincipal.RentabilidadeMes != 0)
                {
                    percentualDesempenhoAlcancadoPrincipal = ((rentabilidadeFundoPrincipal?.RentabilidadeMes ?? 0) / rentabilidadeIndicePrincipal.RentabilidadeMes) * 100m;

                }
            }
            var ClassePrincipal = new CarteiraNegocio().ConsultaCarteiraClasseCotaPorId(cartreiraPrincipal.IdCarteira);
            if (ClassePrincipal.TipoClase == "Senior")
            {
                carteiraAcumuladaSenior.Add(new OutrasInformacoesDesempenhoEsperadoSenior()
                {
                    DesempenhoEsperado = Atlas.Rec.Utils.Utils.NumberUtils.ConvertToPercentual(percentualDesempenhoEsperadoPrincipal),
                    DesempenhoReal = Atlas.Rec.Utils.Utils.NumberUtils.ConvertToPercentual(percentualDesempenhoAlcancadoPrincipal)
                });
            }
            else
            {
                carteiraAcumuladaSubordinada.Add(new OutrasInformacoesDesempenhoEsperadoSubordinada()
                {
                    DesempenhoEsperado = Atlas.Rec.Utils.Utils.NumberUtils.ConvertToPercentual(percentualDesempenhoEsperadoPrincipal),
                    DesempenhoReal = Atlas.Rec.Utils.Utils.NumberUtils.ConvertToPercentual(percentualDesempenhoAlcancadoPrincipal)
                });
            }


            // Flattens both lists into ordered rows. "6.1) Classe Sênior" takes Ordem 1 and each
            // Senior pair adds three rows: series title, expected and realized. Then comes the
            // "6.2" header and the subordinate triples. With two Senior pairs and one subordinate
            // pair, Senior rows take 2 to 7, the 6.2 header 8, and subordinate rows 9 to 11.
            var lista = new List<OutrasInformacoesRentabilidadeApuradaMesInformePdf>();
            lista.Add(new OutrasInformacoesRentabilidadeApuradaMesInformePdf()
            {
                Ordem = 1,
                Descricao = $"6.1) Classe Sênior",
                Quantidade = "",
                Padding = "20pt"
            });
            int ordem = 2;
            for (int i = 1; i <= carteiraAcumuladaSenior.Count(); i++)
            {
                lista.Add(new OutrasInformacoesRentabilidadeApuradaMesInformePdf()
                {
                    Ordem = ordem,
                    Descricao = $"Serie {i}",
                    Quantidade = "",
                    Padding = "30pt"
                });
                ordem++;
                lista.Add(new OutrasInformacoesRentabilidadeApuradaMesInformePdf()
                {
                    Ordem = ordem,
                    Descricao = $"Desempenho Esperado",
                    Quantidade = carteiraAcumuladaSenior[i - 1].DesempenhoEsperado,
                    Padding = "30pt"
                });
                ordem++;
                lista.Add(new OutrasInformacoesRentabilidadeApuradaMesInformePdf()
                {
                    Ordem = ordem,
                    Descricao = $"Desempenho Realizado",
                    Quantidade = carteiraAcumuladaSenior[i - 1].DesempenhoReal,
                    Padding = "30pt"
                });
                ordem++;
            }

            lista.Add(new OutrasInformacoesRentabilidadeApuradaMesInformePdf()
            {
                Ordem = ordem,
                Descricao = $"6.2) Classe Subordinada",
                Quantidade = "",
                Padding = "20pt"
            });
            ordem++;
            for (int i = 1; i <= carteiraAcumuladaSubordinada.Count(); i++)
            {
                lista.Add(new OutrasInformacoesRentabilidadeApuradaMesInformePdf()
                {
                    Ordem = ordem,
                    Descricao = $"Subordinada {i}",
                    Quantidade = "",
                    Padding = "30pt"
                });
                ordem++;
                lista.Add(new OutrasInformacoesRentabilidadeApuradaMesInformePdf()
                {
                    Ordem = ordem,
                    Descricao = $"Desempenho Esperado",
                    Quantidade = carteiraAcumuladaSubordinada[i - 1].DesempenhoEsperado,
                    Padding = "30pt"
                });
                ordem++;
                lista.Add(new OutrasInformacoesRentabilidadeApuradaMesInformePdf()
                {
                    Ordem = ordem,
                    Descricao = $"Desempenho Realizado",
                    Quantidade = carteiraAcumuladaSubordinada[i - 1].DesempenhoReal,
                    Padding = "30pt"
                });
                ordem++;
            }

            return lista;
        }
        /// <summary>
        /// Renders the report as PDF bytes and writes them to filePath. Any existing file is
        /// deleted first because File.OpenWrite does not truncate, and a shorter new PDF would
        /// otherwise keep trailing bytes of the old one.
        /// </summary>
        private void Export(LocalReport rpt, string filePath)
        {
            try
            {
                if (System.IO.File.Exists(filePath))
                {
                    System.IO.File.Delete(filePath);
                }

                byte[] fileBytes = rpt.Render("PDF");


                using (FileStream fs = System.IO.File.OpenWrite(filePath))
                {
                    fs.Write(fileBytes, 0, fileBytes.Length);
                }
            }
            catch (Exception e)
            {
                throw e;
            }

        }

        /// <summary>
        /// Export control records the user may see. When UsuarioSat() is false, only records whose
        /// IdCarteira is among the carteiras granted by ConsultaCarteirasUsuario are kept;
        /// otherwise every record is returned.
        /// </summary>
        private IEnumerable<ControleExportacaoInformeCvmVM> ConsultaExportacoes()
        {
            if (!UsuarioSat())
            {
                var negocioUsuario = new UsuarioCarteiraNegocio();
                var carteirasLiberadas = negocioUsuario.ConsultaCarteirasUsuario(GetUsuario().Id);

                var negocioExportacao = new ControleExportacaoInformeCvmNegocio();
                var model = negocioExportacao.ConsultaTodos();

                // Collecting the distinct carteira ids first means the permission list is checked
                // once per carteira rather than once per record.
                var carteirasDoModel = model.Select(a => a.IdCarteira).Distinct().ToList();
                var carteirasFiltradas = carteirasDoModel.Where(x => carteirasLiberadas.Contains(x)).ToList();
                model = model.Where(a => carteirasFiltradas.Contains(a.IdCarteira)).ToList();

                return model;
            }
            else
            {
                var negocioExportacao = new ControleExportacaoInformeCvmNegocio();
                return negocioExportacao.ConsultaTodos();
            }
        }
        /// <summary>
        /// Same permission rule as ConsultaExportacoes, applied to records returned for the given
        /// date range; a null bound is passed through unchanged to ConsultaTodosComFiltro.
        /// </summary>
        private IEnumerable<ControleExportacaoInformeCvmVM> ConsultaExportacoesComFiltro(DateTime? dataInicial, DateTime? dataFinal)
        {
            if (!UsuarioSat())
            {
                var negocioUsuario = new UsuarioCarteiraNegocio();
                var carteirasLiberadas = negocioUsuario.ConsultaCarteirasUsuario(GetUsuario().Id);

                var negocioExportacao = new ControleExportacaoInformeCvmNegocio();
                var model = negocioExportacao.ConsultaTodosComFiltro(dataInicial, dataFinal);

                var carteirasDoModel = model.Select(a => a.IdCarteira).Distinct().ToList();
                var carteirasFiltradas = carteirasDoModel.Where(x => carteirasLiberadas.Contains(x)).ToList();
                model = model.Where(a => carteirasFiltradas.Contains(a.IdCarteira)).ToList();

                return model;
            }
            else
            {
                var negocioExportacao = new ControleExportacaoInformeCvmNegocio();
                return negocioExportacao.ConsultaTodosComFiltro(dataInicial, dataFinal);
            }
        }

    }
}
