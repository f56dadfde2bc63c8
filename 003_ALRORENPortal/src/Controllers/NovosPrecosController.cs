/*
 * Handles the new-prices screen. It lists the portfolios the user may see, reads an uploaded .xlsx
 * of repricing rows, validates every row, and hands the rows to NovosPrecosNegocio on a background
 * task. Upload checks all data rows first and collects every error into model state. Only when no
 * row fails does it start saving and return a JSON key. The browser then polls ConsultarProgresso
 * with that key, reading the ProgressoImportacao entry that the background task updates. When
 * _isClienteCydeTor is set, Upload hands off to UploadCydeTor, which applies different field rules
 * and adds a position-update step.
 */
using AtlasRec.Negocio.Helpers;
using Atlas.Rec.Utils;
using Atlas.Rec.Utils.Utils;
using ALROREN.Model;
using ALROREN.Model.ViewModel;
using EvraTix;
using EvraTix.Helpers;
using ALROREN.Portal.Models;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Mvc;

namespace ALROREN.Portal.Controllers
{
    public class NovosPrecosController : BaseController
    {
        /// <summary>
        /// Set once per controller instance in the constructor. It decides which upload path and
        /// field rules apply to every Upload request.
        /// </summary>
        private readonly bool _isClienteCydeTor;
        private const string _contentType = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";

        public NovosPrecosController()
        {
            var valor = AppSettingsProvider.Get("ClienteControle");
            // The flag is true only when the configured ClienteControle setting matches this exact
            // identifier string. A missing or different setting leaves the standard upload path in
            // use.
            _isClienteCydeTor = "0f6a9e06-6513-49a2-9ddf-532af22b4f2d" == valor;
        }

        /// <summary>
        /// Lê o valor de uma célula do Excel como string.
        /// Para células numéricas, retorna com a máxima precisão decimal (17 dígitos)
        /// para evitar perda de precisão no decimal.TryParse na validação de negócio.
        /// </summary>
        private string LerValorCelula(IRow row, int colIndex)
        {
            var cell = row.GetCell(colIndex);
            if (cell == null) return "";

            if (cell.CellType == CellType.Numeric)
                return cell.NumericCellValue.ToString("G17", CultureInfo.CurrentCulture);

            // A formula cell may hold a numeric or a text result. Reading NumericCellValue on a
            // non-numeric result throws, so the catch falls back to the cell's own ToString text
            // instead of failing the row.
            if (cell.CellType == CellType.Formula)
            {
                try
                {
                    // Uses CurrentCulture so the decimal separator matches the one
                    // decimal.TryParse expects later, which also parses with the current culture.
                    // G17 keeps enough digits to round-trip the double.
                    return cell.NumericCellValue.ToString("G17", CultureInfo.CurrentCulture);
                }
                catch
                {
                    return cell.ToString();
                }
            }

            return cell.ToString();
        }

        /// <summary>
        /// Sets the insert, update and delete flags the view uses to show or hide actions. The
        /// model is the portfolio list built by GetCarga.
        /// </summary>
        [RecAuthorize("NovosPrecos", PermissionType.Visualizar)]
        public ActionResult Index()
        {
            ViewBag.Insert = Acesso.AcessoLiberado("NovosPrecos", PermissionType.Inserir);
            ViewBag.Update = Acesso.AcessoLiberado("NovosPrecos", PermissionType.Alterar);
            ViewBag.Delete = Acesso.AcessoLiberado("NovosPrecos", PermissionType.Deletar);
            return View(GetCarga());
        }

        /// <summary>
        /// Returns the grid partial for one portfolio and repricing date, with the same permission
        /// flags as Index.
        /// </summary>
        public ActionResult Consulta(int idCarteira, DateTime data)
        {
            ViewBag.Insert = Acesso.AcessoLiberado("NovosPrecos", PermissionType.Inserir);
            ViewBag.Update = Acesso.AcessoLiberado("NovosPrecos", PermissionType.Alterar);
            ViewBag.Delete = Acesso.AcessoLiberado("NovosPrecos", PermissionType.Deletar);
            return PartialView("_Grid", ListarPorIdCarteiraDataView(idCarteira, data));
        }

        public ActionResult Upload()
        {
            return PartialView("_ModalUpload");
        }

        /// <summary>
        /// Flow: read the first sheet, parse and validate each data row, and return the modal with
        /// every accumulated error if any row failed. Otherwise it starts the background save and
        /// returns JSON with the progress key and the row count.
        /// </summary>
        [HttpPost]
        [RecAuthorize("NovosPrecos", PermissionType.Inserir)]
        public ActionResult Upload([Bind] CargaVM model)
        {
            if (model.Arquivo == null)
            {
                AddModelError("Arquivo", "Por favor, subir um arquivo");
                return PartialView("_ModalUpload");
            }

            // The alternate path re-reads the stream itself. The check must come after the
            // null-file guard, because UploadCydeTor does not test Arquivo.
            if (_isClienteCydeTor)
                return UploadCydeTor(model);

            // XSSFWorkbook only opens the .xlsx format, and only the first sheet is read.
            XSSFWorkbook hssfWorkbook = new XSSFWorkbook(model.Arquivo.InputStream);
            ISheet sheet = hssfWorkbook.GetSheetAt(0);

            var dadosImportados = new List<NovoPrecoModel>();

            // LastRowNum is a zero-based index of the last row, which is why the loop below uses
            // <=. For a sheet with a header and 3 data rows, this value is 3.
            int rowSize = sheet.LastRowNum;
            bool existeErroValidacao = false;

            // Starts at index 1 to skip the header row. The linha value in error messages is this
            // zero-based index, so "Linha 1" means the first data row, which Excel shows as row 2.
            for (int linha = 1; linha <= rowSize; linha++)
            {
                IRow row = sheet.GetRow(linha);
                if (row == null)
                    continue;
                // Only cells that exist in the row are checked. A row whose cells are all blank,
                // or a row with no cells, is skipped without validation.
                if (row.Cells.All(d => d.CellType == CellType.Blank))
                    continue;

                // The columns are positional, 0 to 9, in the same order as the template headers. A
                // missing cell becomes an empty string, so later parsing sees "" rather than null.
                var idCarteira = row.GetCell(0) == null ? string.Empty : row.GetCell(0).ToString();
                var dataReprecificacao = row.GetCell(1) == null ? string.Empty : row.GetCell(1).ToString();
                var numDocumento = row.GetCell(2) == null ? string.Empty : row.GetCell(2).ToString();
                var seuNumero = row.GetCell(3) == null ? string.Empty : row.GetCell(3).ToString();
                var dataEmissao = row.GetCell(4) == null ? string.Empty : row.GetCell(4).ToString();
                var dataVencimento = row.GetCell(5) == null ? string.Empty : row.GetCell(5).ToString();
                // The value columns go through LerValorCelula so numeric cells keep full
                // precision. The other columns use the cell's plain text.
                var novoValorPresente = LerValorCelula(row, 6);
                var novoValorPDD = LerValorCelula(row, 7);
                var novoValorNominal = LerValorCelula(row, 8);
                var tipoAtualizacao = row.GetCell(9) == null ? string.Empty : row.GetCell(9).ToString();

                // An empty string makes Convert.ToDateTime throw, so a blank or unparsable date
                // ends up as null and is reported by the HasValue checks below.
                DateTime? dataReprecificacaoValidada;
                try { dataReprecificacaoValidada = Convert.ToDateTime(dataReprecificacao); }
                catch (Exception) { dataReprecificacaoValidada = null; }

                DateTime? dataEmissaoValidada;
                try { dataEmissaoValidada = Convert.ToDateTime(dataEmissao); }
                catch (Exception) { dataEmissaoValidada = null; }

                DateTime? dataVencimentoValidada;
                try { dataVencimentoValidada = Convert.ToDateTime(dataVencimento); }
                catch (Exception) { dataVencimentoValidada = null; }

                // Each failed check sets the error flag and adds a message, and the loop keeps
                // going. This way the user sees every bad field in every row in one response.
                if (!int.TryParse(idCarteira, out int idCarteiraValidado)) { existeErroValidacao = true; AddModelError("Arquivo", $"Linha {linha}, campo Id Carteira está em branco ou inválida."); }
                // In this path at least one of the two identifiers is required. Either one alone
                // is accepted.
                if (string.IsNullOrEmpty(numDocumento) && string.IsNullOrEmpty(seuNumero)) { existeErroValidacao = true; AddModelError("Arquivo", $"Linha {linha}, campo NumeroDocumento e SeuNumero um dos dois ou os dois precisam estar preenchidos."); }
                if (!dataReprecificacaoValidada.HasValue) { existeErroValidacao = true; AddModelError("Arquivo", $"Linha {linha}, campo Data Reprecificação está em branco ou inválida."); }
                if (!dataEmissaoValidada.HasValue) { existeErroValidacao = true; AddModelError("Arquivo", $"Linha {linha}, campo Data Emissão está em branco ou inválida."); }
                if (!dataVencimentoValidada.HasValue) { existeErroValidacao = true; AddModelError("Arquivo", $"Linha {linha}, campo Data Vencimento está em branco ou inválida."); }
                // When parsing fails, tipoAtualizacaoValidada is 0. That value is what the enum
                // comparisons below then test.
                if (!int.TryParse(tipoAtualizacao, out int tipoAtualizacaoValidada)) { existeErroValidacao = true; AddModelError("Arquivo", $"Linha {linha}, campo Tipo Atualização está em branco ou inválida."); }
                // The present value is required for every row here, whatever the update type.
                if (!decimal.TryParse(novoValorPresente, out decimal novoValorPresenteValidado)) { existeErroValidacao = true; AddModelError("Arquivo", $"Linha {linha}, campo Novo Valor Presente está em branco ou inválida."); }

                decimal novoValorPDDValidado = 0;
                if (tipoAtualizacaoValidada == (int)TipoAtualizacao.VpPDD || tipoAtualizacaoValidada == (int)TipoAtualizacao.ApenasPDD || tipoAtualizacaoValidada == (int)TipoAtualizacao.Todos)
                {
                    if (!decimal.TryParse(novoValorPDD, out novoValorPDDValidado)) { existeErroValidacao = true; AddModelError("Arquivo", $"Linha {linha}, campo Novo Valor PDD está em branco ou inválida."); }
                }

                decimal novoValorNominalValidado = 0;
                if (tipoAtualizacaoValidada == (int)TipoAtualizacao.VpValorFace || tipoAtualizacaoValidada == (int)TipoAtualizacao.Todos)
                {
                    if (!decimal.TryParse(novoValorNominal, out novoValorNominalValidado)) { existeErroValidacao = true; AddModelError("Arquivo", $"Linha {linha}, campo Novo Valor Nominal está em branco ou inválida."); }
                }

                // The model is built even for rows that failed. Failed dates fall back to
                // DateTime's default value, but such a list is never saved, because the error
                // check below returns first.
                var nPrecoModel = new NovoPrecoModel
                {
                    IdCarteira = idCarteiraValidado,
                    DataReprecificacao = dataReprecificacaoValidada.GetValueOrDefault(),
                    NumeroDocumento = numDocumento,
                    SeuNumero = seuNumero,
                    DataEmissao = dataEmissaoValidada.GetValueOrDefault(),
                    DataVencimento = dataVencimentoValidada.GetValueOrDefault(),
                    NovoValorPresente = novoValorPresenteValidado,
                    NovoValorPDD = novoValorPDDValidado,
                    NovoValorNominal = novoValorNominalValidado,
                    TipoAtualizacao = tipoAtualizacaoValidada,
                };

                dadosImportados.Add(nPrecoModel);
            }

            // A single bad row blocks the whole import, so nothing is written for a partly valid
            // file.
            if (existeErroValidacao)
                return PartialView("_ModalUpload");

            try
            {
                // Gera chave única de progresso
                var chave = Guid.NewGuid().ToString();
                // The total passed in is twice the row count. For example, 50 rows give 100.
                var progresso = ProgressoImportacao.Criar(chave, dadosImportados.Count * 2);

                progresso.AdicionarLog($"Arquivo lido com sucesso. {dadosImportados.Count} registros para processar.");

                // Processa em segundo plano para não trancar a thread do servidor
                var dadosParaProcessar = dadosImportados.ToList();
                // The task is not awaited, so the request ends while the save keeps running. Any
                // exception inside it is caught and recorded on progresso, never rethrown to the
                // request. The copied list means the task does not share dadosImportados with the
                // request.
                Task.Run(() =>
                {
                    try
                    {
                        progresso.EtapaAtual = "Gravando na tabela NovoPreco...";
                        progresso.AdicionarLog("Etapa: Gravando registros na tabela NovoPreco...");
                        // The only persistence step in this path. Concluido is set only if it
                        // returns without throwing.
                        new NovosPrecosNegocio().CriarListaImportacao(dadosParaProcessar, progresso);

                        progresso.Concluido = true;
                        progresso.EtapaAtual = "Concluído!";
                        progresso.AdicionarLog("Importação concluída com sucesso!");
                    }
                    catch (Exception ex)
                    {
                        // Setting Erro makes ConsultarProgresso report the failure and schedule
                        // the entry's removal.
                        progresso.Erro = true;
                        progresso.MensagemErro = ex.Message;
                        progresso.EtapaAtual = "Erro!";
                        progresso.AdicionarLog("ERRO: " + ex.Message);
                    }
                });

                // Retorna imediatamente com a chave para o frontend começar o polling
                return Json(new { success = true, iniciado = true, chave = chave, totalRegistros = dadosImportados.Count });
            }
            catch (Exception ex)
            {
                // Covers failures while creating the progress entry or starting the task. Errors
                // raised later inside the task do not reach this catch.
                AddModelError("Arquivo", "Erro ao importar, segue a exceção:" + ex.Message);
                return PartialView("_ModalUpload");
            }
        }

        [HttpGet]
        public JsonResult ConsultarProgresso(string chave)
        {
            // Returns an error payload when the key is unknown. That happens for a wrong key, or
            // after the entry has been removed following completion.
            var progresso = EvraTix.Helpers.ProgressoImportacao.Obter(chave);
            if (progresso == null)
                return Json(new { erro = true, mensagemErro = "Progresso não encontrado" }, JsonRequestBehavior.AllowGet);

            // Busca apenas as 20 últimas entradas do log para performance
            var logs = progresso.Log.Count > 20
                ? progresso.Log.Skip(progresso.Log.Count - 20).ToList()
                : progresso.Log;

            // Percentual, TempoDecorrido and the counters are read straight from the shared entry
            // that the background task is updating.
            var resultado = new
            {
                percentual = progresso.Percentual,
                etapaAtual = progresso.EtapaAtual,
                concluido = progresso.Concluido,
                erro = progresso.Erro,
                mensagemErro = progresso.MensagemErro,
                tempoDecorrido = progresso.TempoDecorrido,
                registrosProcessados = progresso.RegistrosProcessados,
                totalRegistros = progresso.TotalRegistros,
                log = logs
            };

            // Remove o progresso 30 segundos após o término para liberar memória
            if (progresso.Concluido || progresso.Erro)
            {
                // Every poll that sees a finished or failed entry schedules its own delayed
                // removal. After the first removal fires, later polls get the not-found response.
                Task.Delay(30000).ContinueWith(_ => EvraTix.Helpers.ProgressoImportacao.Remover(chave));
            }

            return Json(resultado, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Same read, validate and background-save flow as Upload, with different field rules and a
        /// second step after the save. It expects Arquivo to be non-null, which Upload has already
        /// checked.
        /// </summary>
        public ActionResult UploadCydeTor(CargaVM model)
        {
            XSSFWorkbook hssfWorkbook = new XSSFWorkbook(model.Arquivo.InputStream);
            ISheet sheet = hssfWorkbook.GetSheetAt(0);

            List<NovoPrecoModel> dadosImportados = new List<NovoPrecoModel>();

            int rowSize = sheet.LastRowNum;
            bool existeErroValidacao = false;
            for (int linha = 1; linha <= rowSize; linha++)
            {
                IRow row = sheet.GetRow(linha);
                if (row == null)
                    continue;
                if (row.Cells.All(d => d.CellType == CellType.Blank))
                    continue;

                var idCarteira = row.GetCell(0) == null ? string.Empty : row.GetCell(0).ToString();
                var dataReprecificacao = row.GetCell(1) == null ? string.Empty : row.GetCell(1).ToString();
                var numDocumento = row.GetCell(2) == null ? string.Empty : row.GetCell(2).ToString();
                var seuNumero = row.GetCell(3) == null ? string.Empty : row.GetCell(3).ToString();
                var dataEmissao = row.GetCell(4) == null ? string.Empty : row.GetCell(4).ToString();
                var dataVencimento = row.GetCell(5) == null ? string.Empty : row.GetCell(5).ToString();
                var novoValorPresente = LerValorCelula(row, 6);
                var novoValorPDD = LerValorCelula(row, 7);
                var novoValorNominal = LerValorCelula(row, 8);
                var tipoAtualizacao = row.GetCell(9) == null ? string.Empty : row.GetCell(9).ToString();

                DateTime? dataReprecificacaoValidada;
                try
                {
                    dataReprecificacaoValidada = Convert.ToDateTime(dataReprecificacao);
                }
                catch (Exception)
                {
                    dataReprecificacaoValidada = null;
                }

                DateTime? dataEmissaoValidada;
                try
                {
                    dataEmissaoValidada = Convert.ToDateTime(dataEmissao);
                }
                catch (Exception)
                {
                    dataEmissaoValidada = null;
                }

                DateTime? dataVencimentoValidada;
                try
                {
                    dataVencimentoValidada = Convert.ToDateTime(dataVencimento);
                }
                catch (Exception)
                {
                    dataVencimentoValidada = null;
                }

                // The update type is parsed first here, but all the checks still run for every
                // row. On failure its value is 0 for the conditional checks below.
                if (!int.TryParse(tipoAtualizacao, out int tipoAtualizacaoValidada))
                {
                    existeErroValidacao = true;
                    AddModelError("Arquivo", $"Linha {linha}, campo Tipo Atualização está em branco ou inválida.");
                }

                if (!int.TryParse(idCarteira, out int idCarteiraValidado))
                {
                    existeErroValidacao = true;
                    AddModelError("Arquivo", $"Linha {linha}, campo Id Carteira está em branco ou inválida.");
                }

                // Unlike the standard path, both the document number and SeuNumero are required,
                // each with its own message.
                if (string.IsNullOrEmpty(numDocumento))
                {
                    existeErroValidacao = true;
                    AddModelError("Arquivo", $"Linha {linha}, campo Numero Documento está em branco.");
                }

                if (string.IsNullOrEmpty(seuNumero))
                {
                    existeErroValidacao = true;
                    AddModelError("Arquivo", $"Linha {linha}, campo Seu Numero está em branco.");
                }

                if (!dataReprecificacaoValidada.HasValue)
                {
                    existeErroValidacao = true;
                    AddModelError("Arquivo", $"Linha {linha}, campo Data Reprecificação está em branco ou inválida.");
                }

                if (!dataEmissaoValidada.HasValue)
                {
                    existeErroValidacao = true;
                    AddModelError("Arquivo", $"Linha {linha}, campo Data Emissão está em branco ou inválida.");
                }

                if (!dataVencimentoValidada.HasValue)
                {
                    existeErroValidacao = true;
                    AddModelError("Arquivo", $"Linha {linha}, campo Data Vencimento está em branco ou inválida.");
                }

                decimal novoValorPresenteValidado = 0;
                if (tipoAtualizacaoValidada == (int)TipoAtualizacao.ApenasValorPresente ||
                    tipoAtualizacaoValidada == (int)TipoAtualizacao.VpPDD ||
                    tipoAtualizacaoValidada == (int)TipoAtualizacao.Todos)
                {
                    if (!decimal.TryParse(novoValorPresente, out novoValorPresenteValidado))
                    {
                        existeErroValidacao = true;
                        AddModelError("Arquivo", $"Linha {linha}, campo Novo Valor Presente está em branco ou inválida.");
                    }
                }

                decimal novoValorPDDValidado = 0;
                if (tipoAtualizacaoValidada == (int)TipoAtualizacao.VpPDD ||
                    tipoAtualizacaoValidada == (int)TipoAtualizacao.ApenasPDD ||
                    tipoAtualizacaoValidada == (int)TipoAtualizacao.Todos)
                {
                    if (!decimal.TryParse(novoValorPDD, out novoValorPDDValidado))
                    {
                        existeErroValidacao = true;
                        AddModelError("Arquivo", $"Linha {linha}, campo Novo Valor PDD está em branco ou inválida.");
                    }
                }

                decimal novoValorNominalValidado = 0;
                if (tipoAtualizacaoValidada == (int)TipoAtualizacao.VpValorFace ||
                    tipoAtualizacaoValidada == (int)TipoAtualizacao.Todos)
                {
                    if (!decimal.TryParse(novoValorNominal, out novoValorNominalValidado))
                    {
                        existeErroValidacao = true;
                        AddModelError("Arquivo", $"Linha {linha}, campo Novo Valor Nominal está em branco ou inválida.");
                    }
                }

                var nPrecoModel = new NovoPrecoModel
                {
                    IdCarteira = idCarteiraValidado,
                    DataReprecificacao = dataReprecificacaoValidada.GetValueOrDefault(),
                    NumeroDocumento = numDocumento,
                    DataEmissao = dataEmissaoValidada.GetValueOrDefault(),
                    SeuNumero = seuNumero,
                    DataVencimento = dataVencimentoValidada.GetValueOrDefault(),
                    NovoValorPresente = novoValorPresenteValidado,
                    NovoValorPDD = novoValorPDDValidado,
                    NovoValorNominal = novoValorNominalValidado,
                    TipoAtualizacao = tipoAtualizacaoValidada,
                };

                dadosImportados.Add(nPrecoModel);
            }

            // As in Upload, any error in any row returns the modal and nothing is saved.
            if (existeErroValidacao)
                return PartialView("_ModalUpload");

            try
            {
                // Gera chave única de progresso
                var chave = Guid.NewGuid().ToString();
                var progresso = ProgressoImportacao.Criar(chave, dadosImportados.Count * 2);

                progresso.AdicionarLog($"Arquivo lido com sucesso. {dadosImportados.Count} registros para processar.");

                // Processa em segundo plano para não trancar a thread do servidor
                var dadosParaProcessar = dadosImportados.ToList();
                Task.Run(() =>
                {
                    try
                    {
                        progresso.EtapaAtual = "Gravando na tabela NovoPreco...";
                        progresso.AdicionarLog("Etapa 1/2: Gravando registros na tabela NovoPreco...");
                        new NovosPrecosNegocio().CriarListaImportacao(dadosParaProcessar, progresso);

                        // Runs only after CriarListaImportacao returns, so positions are updated
                        // from rows that were already written. If the first step throws, this step
                        // never runs and the entry is marked as failed.
                        progresso.EtapaAtual = "Atualizando posições...";
                        progresso.AdicionarLog("Etapa 2/2: Atualizando tabela PosicaoAProcessar...");
                        new PosicaoNegocio().AtualizarPosicaoNovosPrecos(dadosParaProcessar, progresso);

                        progresso.Concluido = true;
                        progresso.EtapaAtual = "Concluído!";
                        progresso.AdicionarLog("Importação concluída com sucesso!");
                    }
                    catch (Exception ex)
                    {
                        progresso.Erro = true;
                        progresso.MensagemErro = ex.Message;
                        progresso.EtapaAtual = "Erro!";
                        progresso.AdicionarLog("ERRO: " + ex.Message);
                    }
                });

                // Retorna imediatamente com a chave para o frontend começar o polling
                return Json(new { success = true, iniciado = true, chave = chave, totalRegistros = dadosImportados.Count });
            }
            catch (Exception ex)
            {
                // As in Upload, this only catches failures before the background task starts.
                AddModelError("Arquivo", "Erro ao importar, segue a exceção:" + ex.Message);
                return PartialView("_ModalUpload");
            }
        }

        public FileResult ExportarTemplate()
        {
            // Delegates to DownloadExcelTemplate, passing null.
            return DownloadExcelTemplate(null);
        }

        /// <summary>
        /// Produces a header-only sheet, since the list is empty. The campos and labels arrays pair
        /// up by position, and their order matches the column indices 0 to 9 that both upload paths
        /// read.
        /// </summary>
        public FileResult ExportarTemplateCydeTor()
        {
            var empty = new List<NovoPrecoModel>();
            var campos = new[] { "IdCarteira", "DataReprecificacao", "NumeroDocumento", "SeuNumero", "DataEmissao", "DataVencimento", "NovoValorPresente", "NovoValorPDD", "NovoValorNominal", "TipoAtualizacao" };
            var labels = new[] { "Id Carteira", "Data Reprecificação", "Número Documento", "Seu Número", "Data Emissão", "Data Vencimento", "Novo Valor Presente", "Novo Valor PDD", "Novo Valor Nominal", "Tipo Atualizacao (1-Apenas VP, 2-Vp e PDD, 3-Apenas PDD)" };

            // No download name is given, so only the content type goes back with the bytes.
            byte[] arquivoExcel = Excel<NovoPrecoModel>.Export(empty, "Template", campos, labels).ToArray();
            return File(arquivoExcel, _contentType);
        }

        public FileResult DownloadTemplate()
        {
            // An empty list, so the file holds only the header row. The two arrays pair by
            // position, 22 fields each.
            List<Model.Importacao.PadraoRec.ArquivoPadraoRecCessao> lista = new List<Model.Importacao.PadraoRec.ArquivoPadraoRecCessao>();
            var campos = new[] { "CnpjCarteira", "NomeCarteira", "CpfCnpjOriginador", "NomeOriginador", "CpfCnpjCedente", "NomeCedente", "CpfCnpjSacado", "NomeSacado", "NumeroDocumento", "Endereco", "Cep", "TipoTitulo", "Coobrigacao", "DataEmissaoTitulo", "DataAquisicaoTitulo", "DataVencimento", "DataPagamento", "ValorNominal", "ValorAquisicao", "DiasUteis", "TaxaPeriodo", "TaxaDia" };
            var labels = new[] { "CNPJ Carteira", "Nome Carteira", "CPF/CNPJ Originador", "Nome Originador", "CPF/CNPJ Cedente", "Nome Cedente", "CPF/CNPJ Sacado", "Nome Sacado", "Número Documento", "Endereço", "CEP", "Tipo Título", "Coobrigação", "Data Emissão Título", "Data Aquisição Título", "Data Vencimento", "Data Pagamento", "Valor Nominal", "Valor Aquisição", "Dias Uteis", "Taxa Período", "Taxa Dia" };
            byte[] bytes = Excel<Model.Importacao.PadraoRec.ArquivoPadraoRecCessao>.Export(lista, "Template Remessa REC", campos, labels).ToArray();
            return File(bytes, _contentType, "Template Remessa REC.xlsx");
        }

        /// <summary>
        /// The date string is parsed with DateTime.Parse under the current culture, so its format
        /// must match the server culture. A bad value throws.
        /// </summary>
        public ActionResult Visualizar(int idCarteira, string data)
        {
            return PartialView("_ModalVisualizar", ListarPorIdCarteiraData(idCarteira, DateTime.Parse(data)));
        }

        [HttpPost]
        [RecAuthorize("NovosPrecos", PermissionType.Deletar)]
        public JsonResult Excluir(string dataExclusao, int idCarteira)
        {
            try
            {
                // The date must be exactly dd/MM/yyyy. For example, "05/03/2024" parses as 5
                // March.
                var dataExclusaoConvertida = DateTime.ParseExact(dataExclusao, "dd/MM/yyyy", CultureInfo.InvariantCulture);
                new NovosPrecosNegocio().Deletar(idCarteira, dataExclusaoConvertida);
                return Json(new { success = true });
            }
            catch (Exception)
            {
                // Any failure, including a badly formatted date or a failed delete, returns
                // success false with no message.
                return Json(new { success = false });
            }
        }

        private IEnumerable<NovoPrecoModel> ListarPorIdCarteiraData(int idCarteira, DateTime dataReprecificacao)
        {
            return new NovosPrecosNegocio().ListarPorIdCarteiraData(idCarteira, dataReprecificacao);
        }

        private IEnumerable<NovosPrecosVM> ListarPorIdCarteiraDataView(int idCarteira, DateTime dataReprecificacao)
        {
            return new NovosPrecosNegocio().ListarPorIdCarteiraDataView(idCarteira, dataReprecificacao);
        }

        /// <summary>
        /// Builds the Index model: child portfolios, limited to those linked to the user unless
        /// UsuarioSat() is true, then sorted by name.
        /// </summary>
        private CargaVM GetCarga()
        {
            var carteiras = new List<CarteiraModel>();

            using (var carteiraNegocio = new CarteiraNegocio())
            {
                carteiras = carteiraNegocio.ListarCarteirasFilhas();

                // When UsuarioSat() is false, only portfolios whose Id is in the user's allowed
                // list are kept. An empty allowed list gives an empty dropdown.
                if (!UsuarioSat())
                {
                    var carteirasLiberadas = new UsuarioCarteiraNegocio().ConsultaCarteirasUsuario(GetUsuario().Id);
                    carteiras = carteiras.Where(x => carteirasLiberadas.Contains(x.Id)).ToList();
                }
            }

            var model = new CargaVM
            {
                Carteiras = carteiras.OrderBy(x => x.Nome).ToList()
            };

            return model;
        }
    }
}
