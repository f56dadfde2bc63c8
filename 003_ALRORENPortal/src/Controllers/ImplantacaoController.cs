/*
 * Takes position rows for a portfolio from an uploaded file, deletes a portfolio's positions for a
 * given date, serves empty spreadsheet templates, and lists the background jobs that do this work.
 * An upload is routed by the chosen layout. CSV layouts are saved to disk and handed to
 * ImplantacaoNegocio.ImportarCsv. Any other layout is read as an .xlsx sheet, validated row by row
 * into PosicaoAProcessarModel objects and handed to ImportarExcel. Both imports and the deletion
 * run through Task.Run, so the response only says the job started; each job creates a
 * ControleImportacaoEstoque record when it begins and updates it in a finally block, and
 * CarregarModalExportacao shows those records. GetCarga supplies the portfolios the current user
 * may see, both to fill the upload modal and to guard deletions.
 */
using Atlas.Rec.Utils;
using ALROREN.Model;
using ALROREN.Model.Importacao.PadraoRec;
using EvraTix;
using ALROREN.Portal.Models;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Mvc;

namespace ALROREN.Portal.Controllers
{
    /// <summary>
    /// MVC controller whose actions render the upload modal, start import and deletion jobs in the
    /// background and return spreadsheet templates. Each of the three jobs reports its outcome only
    /// through a ControleImportacaoEstoque record, never through the HTTP response.
    /// </summary>
    public class ImplantacaoController : BaseController
    {
        public static List<ExportarLayoutArquivos> _listExportacao = new List<ExportarLayoutArquivos>();

        [RecAuthorize("Implantacao", PermissionType.View)]
        public ActionResult Index()
        {
            // The view receives the portfolio list already filtered by GetCarga for the current
            // user.
            var cargaVm = GetCarga();
            return View(cargaVm);
        }

        /// <summary>
        /// Returns the modal without a model; the portfolio list travels in ViewBag.Carteiras,
        /// which is why every path below that re-renders _ModalUpload fills it again before
        /// returning.
        /// </summary>
        public ActionResult Upload()
        {
            var cargaVm = GetCarga();
            ViewBag.Carteiras = cargaVm.Carteiras;
            return PartialView("_ModalUpload");
        }

        /// <summary>
        /// [Bind] with no include list binds every CargaVM property from the form, including the
        /// posted file, the layout, the portfolio id and the import type.
        /// </summary>
        [HttpPost]
        public ActionResult Upload(
            [Bind] CargaVM model)
        {
            // A missing file stops here before the layout is examined, so neither upload branch
            // needs its own null check on Arquivo.
            if (model.Arquivo == null)
            {
                var cargaVm = GetCarga();
                ViewBag.Carteiras = cargaVm.Carteiras;
                AddModelError("Arquivo", "Por favor, subir um arquivo");
                return PartialView("_ModalUpload");
            }

            // Only these three Layout values take the CSV path; any other value, including null or
            // an unknown name, is treated as Excel. Example: Layout "csv_2" goes to UploadCsv,
            // while "xlsx" or "" goes to UploadExcel.
            var listModelos = new List<string> { "csv", "csv_2", "csv_3" };
            return listModelos.Contains(model.Layout) ? UploadCsv(model) : UploadExcel(model);
        }

        private ActionResult UploadExcel(CargaVM model)
        {
            // The extension test is a case-sensitive EndsWith on the file name the browser sent,
            // so "posicao.xlsx" passes while "posicao.XLSX" or an .xls file is rejected with a
            // model error.
            if (!model.Arquivo.FileName.EndsWith("xlsx"))
            {
                var cargaVm = GetCarga();
                ViewBag.Carteiras = cargaVm.Carteiras;
                AddModelError("Arquivo", "Por favor, selecionar um arquivo no formato .xlsx");
                return PartialView("_ModalUpload");
            }

            // Only the first worksheet is read, and the whole workbook is parsed in memory from
            // the request stream while the request is still open.
            var hssfworkbook = new XSSFWorkbook(model.Arquivo.InputStream);
            var sheet = hssfworkbook.GetSheetAt(0);
            var row = sheet.GetRow(0);
            var listaDados = new List<PosicaoAProcessarModel>();
            // LastRowNum is the zero-based index of the last row, so the loop runs from index 1
            // through it inclusive; index 0 is taken as the header and never validated. Messages
            // report i, so the second row of the spreadsheet appears as Linha 1.
            int linhas = sheet.LastRowNum;
            bool error = false;
            for (int i = 1; i <= linhas; i++)
            {
                var rowData = sheet.GetRow(i);
                // Rows never written in the file come back as null and are skipped.
                if (rowData == null)
                {
                    continue;
                }

                // A row whose defined cells are all blank counts as empty and is skipped without
                // validation, so formatted but empty rows at the end of a sheet do not raise
                // errors.
                if (rowData.Cells.All(d => d.CellType == CellType.Blank))
                {
                    continue;
                }

                // Columns A through AS (indices 0 to 44) are each read as text; a missing cell
                // becomes an empty string, so every later check treats absent and empty cells
                // alike.
                string colunaA = rowData.GetCell(0) == null ? "" : rowData.GetCell(0).ToString();
                string colunaB = rowData.GetCell(1) == null ? "" : rowData.GetCell(1).ToString();
                string colunaC = rowData.GetCell(2) == null ? "" : rowData.GetCell(2).ToString();
                string colunaD = rowData.GetCell(3) == null ? "" : rowData.GetCell(3).ToString();
                string colunaE = rowData.GetCell(4) == null ? "" : rowData.GetCell(4).ToString();
                string colunaF = rowData.GetCell(5) == null ? "" : rowData.GetCell(5).ToString();
                string colunaG = rowData.GetCell(6) == null ? "" : rowData.GetCell(6).ToString();
                string colunaH = rowData.GetCell(7) == null ? "" : rowData.GetCell(7).ToString();
                string colunaI = rowData.GetCell(8) == null ? "" : rowData.GetCell(8).ToString();
                string colunaJ = rowData.GetCell(9) == null ? "" : rowData.GetCell(9).ToString();
                string colunaK = rowData.GetCell(10) == null ? "" : rowData.GetCell(10).ToString();
                string colunaL = rowData.GetCell(11) == null ? "" : rowData.GetCell(11).ToString();
                string colunaM = rowData.GetCell(12) == null ? "" : rowData.GetCell(12).ToString();
                string colunaN = rowData.GetCell(13) == null ? "" : rowData.GetCell(13).ToString();
                string colunaO = rowData.GetCell(14) == null ? "" : rowData.GetCell(14).ToString();
                string colunaP = rowData.GetCell(15) == null ? "" : rowData.GetCell(15).ToString();
                string colunaQ = rowData.GetCell(16) == null ? "" : rowData.GetCell(16).ToString();
                string colunaR = rowData.GetCell(17) == null ? "" : rowData.GetCell(17).ToString();
                string colunaS = rowData.GetCell(18) == null ? "" : rowData.GetCell(18).ToString();
                string colunaT = rowData.GetCell(19) == null ? "" : rowData.GetCell(19).ToString();
                string colunaU = rowData.GetCell(20) == null ? "" : rowData.GetCell(20).ToString();
                string colunaV = rowData.GetCell(21) == null ? "" : rowData.GetCell(21).ToString();
                string colunaW = rowData.GetCell(22) == null ? "" : rowData.GetCell(22).ToString();
                string colunaX = rowData.GetCell(23) == null ? "" : rowData.GetCell(23).ToString();
                string colunaY = rowData.GetCell(24) == null ? "" : rowData.GetCell(24).ToString();
                string colunaZ = rowData.GetCell(25) == null ? "" : rowData.GetCell(25).ToString();
                string colunaAA = rowData.GetCell(26) == null ? "" : rowData.GetCell(26).ToString();
                string colunaAB = rowData.GetCell(27) == null ? "" : rowData.GetCell(27).ToString();
                string colunaAC = rowData.GetCell(28) == null ? "" : rowData.GetCell(28).ToString();
                string colunaAD = rowData.GetCell(29) == null ? "" : rowData.GetCell(29).ToString();
                string colunaAE = rowData.GetCell(30) == null ? "" : rowData.GetCell(30).ToString();
                string colunaAF = rowData.GetCell(31) == null ? "" : rowData.GetCell(31).ToString();
                string colunaAG = rowData.GetCell(32) == null ? "" : rowData.GetCell(32).ToString();
                string colunaAH = rowData.GetCell(33) == null ? "" : rowData.GetCell(33).ToString();
                string colunaAI = rowData.GetCell(34) == null ? "" : rowData.GetCell(34).ToString();
                string colunaAJ = rowData.GetCell(35) == null ? "" : rowData.GetCell(35).ToString();
                string colunaAK = rowData.GetCell(36) == null ? "" : rowData.GetCell(36).ToString();
                string colunaAL = rowData.GetCell(37) == null ? "" : rowData.GetCell(37).ToString();
                string colunaAM = rowData.GetCell(38) == null ? "" : rowData.GetCell(38).ToString();
                string colunaAN = rowData.GetCell(39) == null ? "" : rowData.GetCell(39).ToString();
                string colunaAO = rowData.GetCell(40) == null ? "" : rowData.GetCell(40).ToString();
                string colunaAP = rowData.GetCell(41) == null ? "" : rowData.GetCell(41).ToString();
                string colunaAQ = rowData.GetCell(42) == null ? "" : rowData.GetCell(42).ToString();
                string colunaAR = rowData.GetCell(43) == null ? "" : rowData.GetCell(43).ToString();
                string colunaAS = rowData.GetCell(44) == null ? "" : rowData.GetCell(44).ToString();

                // DataPos uses TryParse with the current culture. On failure an error is recorded
                // but the row keeps going, so all of that row's other problems are reported in the
                // same response.
                if (!DateTime.TryParse(colunaA, out var dataPos))
                {
                    error = true;
                    AddModelError("Arquivo",
                        $"Linha {i}, campo Data Posição está em branco ou é inválida a Data.");
                }
                // Convert.ToDateTime throws on an empty or unparsable string, so each catch turns
                // a blank or bad cell in column T, U or V into null, which the checks below report
                // as a row error.
                DateTime? dateTimeEmissaoTitulo;
                try
                {
                    dateTimeEmissaoTitulo = Convert.ToDateTime(colunaT);
                }
                catch (Exception e)
                {
                    dateTimeEmissaoTitulo = null;
                }

                DateTime? dateTimeAquisicaoTitulo;
                try
                {
                    dateTimeAquisicaoTitulo = Convert.ToDateTime(colunaU);
                }
                catch (Exception e)
                {
                    dateTimeAquisicaoTitulo = null;
                }

                DateTime? dateTimeVencimento;
                try
                {
                    dateTimeVencimento = Convert.ToDateTime(colunaV);
                }
                catch (Exception e)
                {
                    dateTimeVencimento = null;
                }

                // A blank PDD cell is set to "0" so it parses to zero.
                if (string.IsNullOrEmpty(colunaAI))
                    colunaAI = "0";
                // Each numeric column uses TryParse and ignores its result, so a blank or
                // malformed value becomes 0 instead of failing the row. Example: "abc" in column W
                // gives ValorNominal 0.
                decimal.TryParse(colunaW, out decimal valorNominal);
                decimal.TryParse(colunaX, out decimal valorAquisicao);
                decimal.TryParse(colunaY, out decimal valorPresente);
                int.TryParse(colunaZ, out int diasUteis);
                int.TryParse(colunaAA, out int diasCalculados);
                decimal.TryParse(colunaAB, out decimal valorPresenteAtualizado);
                decimal.TryParse(colunaAC, out decimal taxaAaCessao);
                decimal.TryParse(colunaAD, out decimal taxaAaRecebivel);
                decimal.TryParse(colunaAE, out decimal taxaPeriodo);
                decimal.TryParse(colunaAF, out decimal taxaDia);
                decimal.TryParse(colunaAG, out decimal valorDiaDcAtualizado);
                decimal.TryParse(colunaAI, out decimal valorPDD);
                decimal.TryParse(colunaAJ, out decimal valorNominalMoeda);
                decimal.TryParse(colunaAK, out decimal valorAquisicaoMoeda);
                decimal.TryParse(colunaAL, out decimal valorPresenteMoeda);
                decimal.TryParse(colunaAM, out decimal valorPresenteAtualizadoMoeda);
                decimal.TryParse(colunaAP, out decimal cotacao);
                int.TryParse(colunaAQ, out int indicePos);
                decimal.TryParse(colunaAR, out decimal pcIndice);
                int.TryParse(colunaAS, out int numeroRemessa);

                // The portfolio id must parse as an integer and must not be the literal text "0";
                // for example "12" passes, while "abc", "" or "0" fail.
                if (!int.TryParse(colunaB, out var idCarteira) || colunaB == "0")
                {
                    error = true;
                    AddModelError("Arquivo",
                        $"Linha {i}, campo IdCarteira está em branco ou IdCarteira inválido.");
                }

                if (!dateTimeEmissaoTitulo.HasValue)
                {
                    error = true;
                    AddModelError("Arquivo",
                        $"Linha {i}, campo Data Emissão Título está em branco ou é inválida a Data.");
                }

                if (!dateTimeAquisicaoTitulo.HasValue)
                {
                    error = true;
                    AddModelError("Arquivo",
                        $"Linha {i}, campo Data Arquisição Título está em branco ou é inválida a Data.");
                }

                if (!dateTimeVencimento.HasValue)
                {
                    error = true;
                    AddModelError("Arquivo",
                        $"Linha {i}, campo Data Vencimento está em branco ou é inválida a Data.");
                }

                // Columns C, D, F, G, H, I, J and L are required text; E, K and M through S may be
                // blank and are stored as empty strings.
                if (string.IsNullOrEmpty(colunaC))
                {
                    error = true;
                    AddModelError("Arquivo", $"Linha {i}, campo CNPJ está em branco.");
                }

                if (string.IsNullOrEmpty(colunaD))
                {
                    error = true;
                    AddModelError("Arquivo", $"Linha {i}, campo CpfCnpjOriginador está em branco.");
                }

                if (string.IsNullOrEmpty(colunaF))
                {
                    error = true;
                    AddModelError("Arquivo", $"Linha {i}, campo NomeOriginador está em branco.");
                }

                if (string.IsNullOrEmpty(colunaG))
                {
                    error = true;
                    AddModelError("Arquivo", $"Linha {i}, campo CpfCnpjCedente está em branco.");
                }

                if (string.IsNullOrEmpty(colunaH))
                {
                    error = true;
                    AddModelError("Arquivo", $"Linha {i}, campo NomeCedente está em branco.");
                }

                if (string.IsNullOrEmpty(colunaI))
                {
                    error = true;
                    AddModelError("Arquivo", $"Linha {i}, campo CpfCnpjSacado está em branco.");
                }

                if (string.IsNullOrEmpty(colunaJ))
                {
                    error = true;
                    AddModelError("Arquivo", $"Linha {i}, campo NomeSacado está em branco.");
                }

                if (string.IsNullOrEmpty(colunaL))
                {
                    error = true;
                    AddModelError("Arquivo", $"Linha {i}, campo NumeroDocumento está em branco.");
                }

                // Validation stops at the first row with any error. All of that row's messages are
                // added, the modal is returned and nothing is imported, not even valid rows read
                // before it; later rows are never checked.
                if (error)
                {
                    var cargaVm = GetCarga();
                    ViewBag.Carteiras = cargaVm.Carteiras;
                    return PartialView("_ModalUpload");
                }

                // By this point colunaB is known to parse, so Convert.ToInt32 on it cannot fail.
                // Column AH is stored as text in NumeroRemessa, and the integer parsed from column
                // AS goes to RecebivelImplantado. A blank AO gives IdMoeda 1; a non-blank AO that
                // is not an integer makes Convert.ToInt32 throw here, outside the try below, so
                // the exception leaves the action.
                var dadosPosicao = new PosicaoAProcessarModel
                {
                    DataPos = dataPos,
                    IdCarteira = Convert.ToInt32(colunaB),
                    Cnpj = colunaC,
                    CpfCnpjOriginador = colunaD,
                    CNAE = colunaE,
                    NomeOriginador = colunaF,
                    CpfCnpjCedente = colunaG,
                    NomeCedente = colunaH,
                    CpfCnpjSacado = colunaI,
                    NomeSacado = colunaJ,
                    SeuNumero = colunaK,
                    NumeroDocumento = colunaL,
                    TipoNF = colunaM,
                    NFE = colunaN,
                    NumeroBanco = colunaO,
                    Endereco = colunaP,
                    CEP = colunaQ,
                    TipoTitulo = colunaR,
                    Coobrigacao = colunaS,
                    DataEmissaoTitulo = dateTimeEmissaoTitulo,
                    DataAquisicaoTitulo = dateTimeAquisicaoTitulo,
                    DataVencimento = dateTimeVencimento,
                    ValorNominal = valorNominal,
                    ValorAquisicao = valorAquisicao,
                    ValorPresente = valorPresente,
                    DiasUteis = diasUteis,
                    DiasCalculados = diasCalculados,
                    ValorPresenteAtualizado = valorPresenteAtualizado,
                    TaxaAACessao = taxaAaCessao,
                    TaxaAARecebivel = taxaAaRecebivel,
                    TaxaPeriodo = taxaPeriodo,
                    TaxaDia = taxaDia,
                    ValorDiaDcAtualizado = valorDiaDcAtualizado,
                    NumeroRemessa = colunaAH,
                    RecebivelImplantado = numeroRemessa,
                    ValorPDD = valorPDD,
                    ValorNominalMoeda = valorNominalMoeda,
                    ValorAquisicaoMoeda = valorAquisicaoMoeda,
                    ValorPresenteMoeda = valorPresenteMoeda,
                    ValorPresenteAtualizadoMoeda = valorPresenteAtualizadoMoeda,
                    DsMoeda = colunaAN == "" ? "" : colunaAN,
                    IdMoeda = colunaAO == "" ? 1 : Convert.ToInt32(colunaAO),
                    Cotacao = cotacao,
                    IndicePos = indicePos,
                    PcIndice = pcIndice
                };
                // Only rows that passed every check are collected, in sheet order.
                listaDados.Add(dadosPosicao);
            }

            // Task.Run hands the import to a thread-pool thread and the action returns at once. An
            // exception inside ImportarArquivoXlsx is recorded by that method in its control
            // record and never reaches this catch, which only sees failures while the task is
            // being started.
            try
            {
                //Assíncrono para liberar requisição 
                Task.Run(() => ImportarArquivoXlsx(model, listaDados));
                return Json(new { success = true, message = "Arquivo enviado para importação, consulte o processo no botão de Processos." });
            }
            catch (Exception e)
            {
                var cargaVm = GetCarga();
                ViewBag.Carteiras = cargaVm.Carteiras;
                AddModelError("Arquivo", "Erro ao importar, segue a exceção:" + e.Message);
                return PartialView("_ModalUpload");
            }
        }

        private ActionResult UploadCsv(CargaVM model)
        {
            // Same case-sensitive extension test as the Excel path, here for "csv".
            if (!model.Arquivo.FileName.EndsWith("csv"))
            {
                var cargaVm = GetCarga();
                ViewBag.Carteiras = cargaVm.Carteiras;
                AddModelError("Arquivo", "Por favor, selecionar um arquivo no formato .csv");
                return PartialView("_ModalUpload");
            }

            // Path.GetFileName drops any directory part the browser sent, and the GUID prefix
            // keeps two uploads with the same name from overwriting each other in ~/Uploads.
            var fileName = Path.GetFileName(model.Arquivo.FileName);
            var nomeArquivoUnico = $"{Guid.NewGuid()}_{fileName}";
            var savePath = Path.Combine(Server.MapPath("~/Uploads"), nomeArquivoUnico);
            // The file must be on disk before the task starts, because ImportarArquivo reads it by
            // path after the request has ended and then deletes it.
            model.Arquivo.SaveAs(savePath);

            //Assíncrono para liberar requisição 
            Task.Run(() => ImportarArquivo(model, savePath));
            return Json(new { success = true, message = "Arquivo enviado para importação, consulte o processo no botão de Processos." });
        }

        /// <summary>
        /// Runs on a background thread. It records the job as started, imports the saved CSV
        /// through ImplantacaoNegocio and, whatever happens, writes the end time and final state
        /// and deletes the file.
        /// </summary>
        private void ImportarArquivo(CargaVM model, string caminhoArquivo)
        {
            var controleImportacaoEstoque = new ControleImportacaoEstoque()
            {
                DataIniciado = DateTime.Now,
                Status = "Iniciado",
                Observacao = "",
                IdCarteira = model.IdCarteira,
                Processo = "Upload",
                Usuario = GetUsuarioLogin()
            };
            var controleImportacaoEstoqueNegocio = new ControleImportacaoEstoqueNegocio();
            // Criar's return value replaces the local object, so the later Atualizar call works on
            // what the business layer returned rather than on the object built above.
            controleImportacaoEstoque = controleImportacaoEstoqueNegocio.Criar(controleImportacaoEstoque);

            try
            {
                var listaErros = new List<string>();
                // Only the exact value "deletar" sets the flag; anything else, including null or a
                // different case, imports with the flag false.
                var isDelete = model.TipoImportacao == "deletar";
                listaErros = new ImplantacaoNegocio().ImportarCsv(caminhoArquivo, model.IdCarteira, model.Layout, isDelete).ToList();
                if (listaErros.Any())
                {
                    controleImportacaoEstoque.Status = "Erro";
                    // At most the first five messages are kept, joined with commas, so Observacao
                    // stays short. Aggregate has no seed and would throw on an empty sequence, but
                    // Any() has already guaranteed at least one element.
                    controleImportacaoEstoque.Observacao = listaErros.Take(5).Aggregate((i, j) => i + "," + j);
                }
                else
                {
                    controleImportacaoEstoque.Status = "Sucesso";
                }

                // Whenever ImportarCsv returns, the stored Status is "Finalizado"; any error text
                // is carried in Observacao.
                controleImportacaoEstoque.Status = "Finalizado";
            }
            catch (Exception e)
            {
                controleImportacaoEstoque.Status = "Erro";
                controleImportacaoEstoque.Observacao = e.Message;
            }
            finally
            {
                // The finally block runs after a normal return or a caught exception alike, so
                // every job gets DataFinalizacao and an update, and the uploaded file is removed
                // even when the import fails.
                controleImportacaoEstoque.DataFinalizacao = DateTime.Now;
                controleImportacaoEstoqueNegocio.Atualizar(controleImportacaoEstoque);
                System.IO.File.Delete(caminhoArquivo);
            }
        }

        /// <summary>
        /// Same life cycle as ImportarArquivo, but for rows already validated in memory, so there
        /// is no file to delete. Unlike the CSV path, every returned error message is joined into
        /// Observacao.
        /// </summary>
        private void ImportarArquivoXlsx(CargaVM model, List<PosicaoAProcessarModel> posicoes)
        {
            var controleImportacaoEstoque = new ControleImportacaoEstoque()
            {
                DataIniciado = DateTime.Now,
                Status = "Iniciado",
                Observacao = "",
                IdCarteira = model.IdCarteira,
                Processo = "Upload",
                Usuario = GetUsuarioLogin()
            };
            var controleImportacaoEstoqueNegocio = new ControleImportacaoEstoqueNegocio();
            controleImportacaoEstoque = controleImportacaoEstoqueNegocio.Criar(controleImportacaoEstoque);

            try
            {
                var isDelete = model.TipoImportacao == "deletar";
                var listaErros = new ImplantacaoNegocio().ImportarExcel(posicoes, isDelete);
                if (listaErros.Any())
                {
                    controleImportacaoEstoque.Status = "Erro";
                    controleImportacaoEstoque.Observacao = listaErros.Aggregate((i, j) => i + "," + j);
                }
                else
                {
                    controleImportacaoEstoque.Status = "Sucesso";
                }

                controleImportacaoEstoque.Status = "Finalizado";
            }
            catch (Exception e)
            {
                controleImportacaoEstoque.Status = "Erro";
                controleImportacaoEstoque.Observacao = e.Message;
            }
            finally
            {
                controleImportacaoEstoque.DataFinalizacao = DateTime.Now;
                controleImportacaoEstoqueNegocio.Atualizar(controleImportacaoEstoque);
            }
        }

        public FileResult ExportarTemplate()
        {
            return DownloadExcelTemplate(null);
        }

        [HttpPost]
        [RecAuthorize("Implantacao", PermissionType.View)]
        public JsonResult ExcluirImplantacao(DateTime dataExclusao, int idCarteira)
        {
            // The id must be one of the portfolios GetCarga returns for the current user;
            // otherwise the response is success = false with no message and no job record is
            // created.
            if (!GetCarga().Carteiras.Any(c => c.Id == idCarteira))
            {
                return Json(new { success = false });
            }

            try
            {
                //Assíncrono para liberar requisição 
                Task.Run(() => ExcluirDataImplantacao(dataExclusao, idCarteira));
                // The deletion itself runs later on a thread-pool thread, so success here only
                // means the job was started; failures inside it are recorded by
                // ExcluirDataImplantacao.
                return Json(new { success = true, message = "Processo de exclusão iniciado, consulte o processo no botão de Processos." });
            }
            catch (Exception e)
            {
                return Json(new { success = false });
            }
        }

        /// <summary>
        /// Deletion follows the same create-then-update record pattern as the imports. Processo
        /// carries the date in the server culture's short date format, so the job list shows which
        /// day was removed.
        /// </summary>
        private void ExcluirDataImplantacao(DateTime dataExclusao, int idCarteira)
        {
            var controleImportacaoEstoque = new ControleImportacaoEstoque()
            {
                DataIniciado = DateTime.Now,
                Status = "Iniciado",
                Observacao = "",
                IdCarteira = idCarteira,
                Processo = "Exclusão - " + dataExclusao.ToShortDateString(),
                Usuario = GetUsuarioLogin()
            };
            var controleImportacaoEstoqueNegocio = new ControleImportacaoEstoqueNegocio();
            controleImportacaoEstoque = controleImportacaoEstoqueNegocio.Criar(controleImportacaoEstoque);

            try
            {
                var posicaoNegocio = new PosicaoNegocio();
                posicaoNegocio.ExcluirPosicaoPorDataIdCarteira(dataExclusao, idCarteira);
                // Whenever ExcluirPosicaoPorDataIdCarteira returns, the stored Status is
                // "Finalizado"; only an exception leaves "Erro" and its message.
                controleImportacaoEstoque.Status = "Sucesso";
                controleImportacaoEstoque.Status = "Finalizado";
            }
            catch (Exception e)
            {
                controleImportacaoEstoque.Status = "Erro";
                controleImportacaoEstoque.Observacao = e.Message;
            }
            finally
            {
                controleImportacaoEstoque.DataFinalizacao = DateTime.Now;
                controleImportacaoEstoqueNegocio.Atualizar(controleImportacaoEstoque);
            }
        }

        public FileResult DownloadTemplate(string tipo)
        {
            // Picks a template by comparing tipo with two fixed identifier strings; any other
            // value, including null, returns null instead of a file.
            switch (tipo)
            {
                case "c1289278-8f7c-4b36-b16f-2f1db4e8bffc":
                    return DownloadTemplateCessaoRec();
                case "773bc88c-8c84-48d9-8da5-575281fb186c":
                    return DownloadTemplateBaixaRec();
                default:
                    return null;
            }
        }

        private FileResult DownloadTemplateCessaoRec()
        {
            // The list stays empty, so no records are exported and the workbook serves only as a
            // column layout for users to fill.
            var listModelos = new List<ArquivoPadraoRecCessao>() { };

            var titulosColunas = new[]
            {
                "CnpjCarteira",
                "NomeCarteira",
                "CpfCnpjOriginador",
                "NomeOriginador",
                "CpfCnpjCedente",
                "NomeCedente",
                "CpfCnpjSacado",
                "NomeSacado",
                "NumeroDocumento",
                "Endereco",
                "Cep",
                "TipoTitulo",
                "Coobrigacao",
                "DataEmissaoTitulo",
                "DataAquisicaoTitulo",
                "DataVencimento",
                "DataPagamento",
                "ValorNominal",
                "ValorAquisicao",
                "DiasUteis",
                "TaxaPeriodo",
                "TaxaDia"
            };
            // Holds the same 22 fields in the same order as titulosColunas, spelled for display;
            // when a column is added or moved, both arrays must change together.
            var titulosColunasCustom = new[]
            {
                "CNPJ Carteira",
                "Nome Carteira",
                "CPF/CNPJ Originador",
                "Nome Originador",
                "CPF/CNPJ Cedente",
                "Nome Cedente",
                "CPF/CNPJ Sacado",
                "Nome Sacado",
                "Número Documento",
                "Endereço",
                "CEP",
                "Tipo Título",
                "Coobrigação",
                "Data Emissão Título",
                "Data Aquisição Título",
                "Data Vencimento",
                "Data Pagamento",
                "Valor Nominal",
                "Valor Aquisição",
                "Dias Uteis",
                "Taxa Período",
                "Taxa Dia"
            };
            // Standard MIME type for .xlsx workbooks, matching the file name given to File below.
            string contentType = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";
            // ToArray turns the export result into the byte array that File sends as the download
            // body.
            var packageData = Atlas.Rec.Utils.Utils.Excel<ArquivoPadraoRecCessao>.Export(listModelos, "Template Remessa REC", titulosColunas, titulosColunasCustom).ToArray();
            return File(packageData, contentType, "Template Remessa REC.xlsx");
        }

        private FileResult DownloadTemplateBaixaRec()
        {
            // Empty list again, so this workbook also carries no records, only the column layout.
            var listModelos = new List<ArquivoPadraoRecBaixa>() { };

            var titulosColunas = new[]
            {
                "CnpjCarteira",
                "NomeCarteira",
                "CpfCnpjCedente",
                "NomeCedente",
                "CpfCnpjSacado",
                "NomeSacado",
                "NumeroDocumento",
                "DataEmissaoTitulo",
                "DataAquisicaoTitulo",
                "DataVencimento",
                "DataPagamento",
                "ValorPago"
            };
            // Holds the same 12 fields in the same order as titulosColunas above, spelled for
            // display; keep both arrays aligned.
            var titulosColunasCustom = new[]
            {
                "CNPJ Carteira",
                "Nome Carteira",
                "CPF/CNPJ Cedente",
                "Nome Cedente",
                "CPF/CNPJ Sacado",
                "Nome Sacado",
                "Número Documento",
                "Data Emissão Título",
                "Data Aquisição Título",
                "Data Vencimento",
                "Data Pagamento",
                "Valor Pago"
            };
            string contentType = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";
            var packageData = Atlas.Rec.Utils.Utils.Excel<ArquivoPadraoRecBaixa>.Export(listModelos, "Template Baixa REC", titulosColunas, titulosColunasCustom).ToArray();
            return File(packageData, contentType, "Template Baixa REC.xlsx");
        }

        [RecAuthorize("Implantacao", PermissionType.View)]
        public ActionResult CarregarModalExportacao()
        {
            // Shows every record from ConsultaTodos, whether it came from an upload or a deletion,
            // so users can follow work started in the background by the other actions.
            return PartialView("_ModalImplantacaoExecucoes", ConsultaExportacoes());
        }

        private IEnumerable<ControleImportacaoEstoque> ConsultaExportacoes()
        {
            var controleImportacaoEstoqueNegocio = new ControleImportacaoEstoqueNegocio();
            return controleImportacaoEstoqueNegocio.ConsultaTodos();
        }

        /// <summary>
        /// Builds the view model from the portfolios returned by ListarCarteirasFilhas; unless
        /// UsuarioSat() returns true, the list is narrowed to the ids ConsultaCarteirasUsuario
        /// grants the current user. Example: with portfolios 3, 5 and 8 and a grant of 5 and 9,
        /// only portfolio 5 remains.
        /// </summary>
        private CargaVM GetCarga()
        {
            List<CarteiraModel> listaCarteiras;
            using (var carteiraNegocio = new CarteiraNegocio())
            {
                listaCarteiras = carteiraNegocio.ListarCarteirasFilhas();

                var acessaTodasCarteiras = UsuarioSat();
                if (!acessaTodasCarteiras)
                {
                    var carteirasLiberadas = new UsuarioCarteiraNegocio().ConsultaCarteirasUsuario(GetUsuario().Id);
                    // ToList materializes the filtered list before the using block disposes
                    // carteiraNegocio.
                    listaCarteiras = listaCarteiras.Where(x => carteirasLiberadas.Contains(x.Id)).ToList();
                }
            }

            var carga = new CargaVM
            {
                Carteiras = listaCarteiras
            };
            return carga;
        }
    }
}
