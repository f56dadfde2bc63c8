/*
 * Handles manual settlement ("baixa manual") records for a portfolio ("carteira") and date: it
 * lists them, deletes them, exports them to Excel and imports them from an uploaded .xlsx sheet.
 * Routes that change data require ReadAndWrite on "ConsultaBaixaManual", and the listing routes
 * require ReadOnly. Portfolios arrive from the page as GUID strings, which
 * GetIdCarteiraSelecionada turns into numeric ids before BaixaManualNegocio is called. The two
 * upload actions read the first worksheet, check each row, stop at the first row with any error,
 * and otherwise store every row in one CriarListaImportacao call.
 */
using Atlas.Rec.Utils;
using ALROREN.Model;
using ALROREN.Model.ViewModel;
using EvraTix;
using ALROREN.Portal.Models;
using NPOI.XSSF.UserModel;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Mvc;



namespace ALROREN.Portal.Controllers
{
    /// <summary>
    /// Actions return full views, partial views, JSON status objects or file downloads, depending
    /// on which screen element calls them.
    /// </summary>
    public class BaixaManualController : BaseController
    {
        /// <summary>
        /// MIME type of .xlsx workbooks, used for both the data export and the template download.
        /// </summary>
        private const string _contentType = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";
        public BaixaManualController()
        {

            var parametro = AtlasRec.Negocio.Helpers.AppSettingsProvider.Get("ClienteControle");

        }

        /// <summary>
        /// Only the portfolio list is loaded here; Dados starts empty and the grid is filled later
        /// through ConsultaDadosBaixaManual.
        /// </summary>
        [RecAuthorize("ConsultaBaixaManual", Atlas.Rec.Utils.PermissionType.ReadOnly)]
        public ActionResult Index()
        {
            // Data defaults to the server's current date and time, which the view shows as the
            // initial filter date.
            var filtro = new FiltroDadosCalculadosModel()
            {
                Dados = new List<DadosPosicaoCalculadaVM>(),
                Data = DateTime.Now
            };

            // The CarteiraNegocio instance is disposed when this block ends, after both the full
            // list and the filtered list are built.
            using (var carteiraNegocio = new CarteiraNegocio())
            {
                filtro.Carteiras = carteiraNegocio.ListarCarteirasFilhas();

                // Users for whom UsuarioSat() is true see every child portfolio. All other users
                // see only the portfolios whose ids appear in their UsuarioCarteira assignments.
                if (!this.UsuarioSat())
                {
                    var carteirasLiberadas = new UsuarioCarteiraNegocio().ConsultaCarteirasUsuario(this.GetUsuario().Id);
                    filtro.Carteiras = filtro.Carteiras.Where(x => carteirasLiberadas.Contains(x.Id)).ToList();
                }

            }

            // All three flags check the same ReadAndWrite permission, so a user can either insert,
            // update and delete, or do none of them.
            ViewBag.Insert = Acesso.AcessoLiberado("ConsultaBaixaManual", PermissionType.ReadAndWrite);
            ViewBag.Update = Acesso.AcessoLiberado("ConsultaBaixaManual", PermissionType.ReadAndWrite);
            ViewBag.Delete = Acesso.AcessoLiberado("ConsultaBaixaManual", PermissionType.ReadAndWrite);

            return this.View("Index", filtro);
        }

        /// <summary>
        /// Maps a portfolio GUID to its numeric id and returns 0 when no portfolio matches. Callers
        /// pass that 0 on to the business layer without checking it.
        /// </summary>
        private int GetIdCarteiraSelecionada(string guidCarteira)
        {
            using (var carteiraNegocio = new CarteiraNegocio())
            {
                var carteira = carteiraNegocio.GetCarteiraByGuid(guidCarteira);
                if (carteira != null) return carteira.Id;
            }
            return 0;
        }

        /// <summary>
        /// Returns only the grid partial for the chosen portfolio and date. The permission flags
        /// are set again because the partial view is rendered on its own.
        /// </summary>
        [RecAuthorize("ConsultaBaixaManual", Atlas.Rec.Utils.PermissionType.ReadOnly)]
        public ActionResult ConsultaDadosBaixaManual(string idCarteira, DateTime data)
        {
            ViewBag.Insert = Acesso.AcessoLiberado("ConsultaBaixaManual", PermissionType.ReadAndWrite);
            ViewBag.Update = Acesso.AcessoLiberado("ConsultaBaixaManual", PermissionType.ReadAndWrite);
            ViewBag.Delete = Acesso.AcessoLiberado("ConsultaBaixaManual", PermissionType.ReadAndWrite);

            using (var baixaManual = new BaixaManualNegocio())
            {
                // The id comes from the GUID; an unknown GUID gives id 0 (see
                // GetIdCarteiraSelecionada).
                var id = GetIdCarteiraSelecionada(idCarteira);
                var lista = baixaManual.ListarPorIdCarteiraData(id, data);


                return this.PartialView("GridBaixaManualCydeTor", lista);
            }
        }

        /// <summary>
        /// Deletes every manual settlement for one portfolio and date. The anti-forgery token must
        /// come with the POST.
        /// </summary>
        [RecAuthorize("ConsultaBaixaManual", Atlas.Rec.Utils.PermissionType.ReadAndWrite)]
        [HttpPost]
        [ValidateAntiForgeryToken]
        public JsonResult DeletarTodos(string idCarteira, DateTime data)
        {

            // Any exception from lookup or deletion is turned into a JSON failure that carries the
            // exception message, so the client always gets a hasSuccess flag and never an error
            // page.
            try
            {
                using (var baixaManual = new BaixaManualNegocio())
                {
                    var id = GetIdCarteiraSelecionada(idCarteira);
                    baixaManual.DeletarTodos(id, data);
                }
            }
            catch (Exception ex)
            {
                return this.Json(new { hasSuccess = false, error = ex.Message }, JsonRequestBehavior.AllowGet);
            }

            return this.Json(new { hasSuccess = true, error = "" }, JsonRequestBehavior.AllowGet);


        }

        /// <summary>
        /// Deletes one record by its numeric id and reports the result in the same hasSuccess/error
        /// JSON shape as DeletarTodos.
        /// </summary>
        [RecAuthorize("ConsultaBaixaManual", Atlas.Rec.Utils.PermissionType.ReadAndWrite)]
        [HttpPost]
        [ValidateAntiForgeryToken]
        public JsonResult DeletarBaixaManual(int id)
        {
            try
            {
                using (var baixaManual = new BaixaManualNegocio())
                {
                    baixaManual.Deletar(id);
                }
            }
            catch (Exception ex)
            {
                return this.Json(new { hasSuccess = false, error = ex.Message }, JsonRequestBehavior.AllowGet);
            }

            return this.Json(new { hasSuccess = true, error = "" }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Bulk delete from a comma-separated id string, for example "12,15,40" calls Deletar(12),
        /// Deletar(15) and Deletar(40) in that order.
        /// </summary>
        [RecAuthorize("ConsultaBaixaManual", Atlas.Rec.Utils.PermissionType.ReadAndWrite)]
        [HttpPost()]
        [ValidateAntiForgeryToken]
        public JsonResult ExcluirImportacaoLotes(string dados)
        {
            // An empty segment, or one that is not a number (as in "12,,15"), makes
            // Convert.ToInt32 throw and stops the loop. Ids before it have already been passed to
            // Deletar, and the request then fails instead of returning JSON.
            var ids = dados.Split(',').ToList();

            var baixaManualNegocio = new BaixaManualNegocio();
            foreach (var id in ids)
            {
                baixaManualNegocio.Deletar(Convert.ToInt32(id));
            }

            // Unlike the other delete actions, this one answers with a Success property, not
            // hasSuccess/error.
            return this.Json(new { Success = true });
        }

        //Exportar Excel
        public FileResult ExportBaixaManual(string idCarteira, DateTime data)
        {

            // Uses the same GUID-to-id lookup and listing as the grid, so the export holds the
            // rows the grid shows for the same filter.
            var id = GetIdCarteiraSelecionada(idCarteira);
            var lista = new BaixaManualNegocio().ListarPorIdCarteiraData(id, data);
            // Each record becomes an all-display view model: the date is in short date form, Valor
            // goes through NumberUtils formatting, and the boolean Quitacao becomes "SIM" or
            // "NÃO".
            var resultado = lista.Select(item => new BaixaManualVM()
            {
                DataBaixa = item.DataBaixa.ToShortDateString(),
                Valor = Atlas.Rec.Utils.Utils.NumberUtils.ConvertToNumberFormat(item.Valor),
                Usuario = item.Usuario,
                SeuNumero = item.SeuNumero,
                Quitacao = item.Quitacao ? "SIM" : "NÃO",
                IdCarteira = item.IdCarteira,
                Boleto = item.Boleto,
                CpfCnpjSacado = item.CpfCnpjSacado
            }).ToList();

            // The two arrays are paired by position: the first holds view-model property names and
            // the second the column headers shown for them. Both must keep the same length and
            // order.
            var listaCabecalho = new string[] { "DataBaixa", "Valor", "Usuario", "Quitacao", "Boleto", "SeuNumero", "CpfCnpjSacado", "IdCarteira" };
            var listaLabel = new string[] { "Data Baixa", "Valor", "Usuário", "Quitação", "Boleto", "Seu Número", "CPF/CNPJ Sacado", "IdCarteira" };
            var list = Atlas.Rec.Utils.Utils.Excel<BaixaManualVM>.Export(resultado, "Baixa Manual", listaCabecalho, listaLabel);

            // Send exported list to user
            var fileBytes = list.ToArray();

            // No download file name is given here, so the browser chooses how to name the file.
            return File(fileBytes, _contentType);
        }
        /// <summary>
        /// GET form of Upload: it only returns the upload modal, which later posts to one of the
        /// two upload actions.
        /// </summary>
        public ActionResult Upload()
        {
            return this.PartialView("_ModalUpload");
        }
        /// <summary>
        /// Expected sheet columns, by zero-based cell index: 0 portfolio id, 1 settlement date, 2
        /// document number, 3 "seu número", 4 payer CPF/CNPJ, 5 value, 6 payoff flag. Row 0 is
        /// taken as the header and skipped.
        /// </summary>
        [RecAuthorize("ConsultaBaixaManual", Atlas.Rec.Utils.PermissionType.ReadAndWrite)]
        [HttpPost]
        public ActionResult Upload([Bind] CargaVM model)
        {
            if (model.Arquivo == null)
            {
                this.AddModelError("Arquivo", "Por favor, subir um arquivo");
                return this.PartialView("_ModalUpload");

            }
            // Ids of the known portfolios, used to reject rows that name a portfolio not on
            // record.
            var carteiraIdsDb = new CarteiraNegocio().ListarCarteirasCombo().Select(x => x.Id);
            // NPOI's XSSFWorkbook reads only the OOXML .xlsx format, and only the first worksheet
            // is processed.
            var hssfworkbook = new XSSFWorkbook(model.Arquivo.InputStream);
            var sheet = hssfworkbook.GetSheetAt(0);
            var baixasManuaisLote = new List<BaixaManual>();
            var lastRowIndex = sheet.LastRowNum;
            var hasErro = false;
            // rowIndex is NPOI's zero-based index and goes into the error messages as it is, so
            // "Linha 1" refers to the first data row, which is spreadsheet row 2.
            for (var rowIndex = 1; rowIndex <= lastRowIndex; rowIndex++)
            {
                var row = sheet.GetRow(rowIndex);
                if (row == null)
                    continue;

                // A row whose existing cells are all Blank counts as empty and is skipped, the
                // same as a missing row. All also returns true when the row has no cells at all.
                if (row.Cells.All(d => d.CellType == NPOI.SS.UserModel.CellType.Blank))
                    continue;

                // Every cell is read through ToString(), so numbers and dates are checked as their
                // text form. A missing cell becomes "".
                var idCarteiraStr = (row.GetCell(0) == null) ? "" : row.GetCell(0).ToString();
                var dataStr = (row.GetCell(1) == null) ? "" : row.GetCell(1).ToString();
                var numeroDocumentoStr = (row.GetCell(2) == null) ? "" : row.GetCell(2).ToString();
                var seuNumeroStr = (row.GetCell(3) == null) ? "" : row.GetCell(3).ToString();
                var cpfCnpjSacado = (row.GetCell(4) == null) ? "" : row.GetCell(4).ToString();
                var valorStr = (row.GetCell(5) == null) ? "" : row.GetCell(5).ToString();
                var quitacaoStr = (row.GetCell(6) == null) ? "" : row.GetCell(6).ToString();


                // Convert.ToDateTime parses with the server's current culture. Unparseable text,
                // including "" from an empty cell, throws and leaves data null, which is reported
                // further down.
                DateTime? data = null;
                try
                {
                    data = Convert.ToDateTime(dataStr);
                }
                catch (Exception)
                {
                    data = null;
                }

                // All checks below run for the row before the error test, so one bad row can add
                // several messages, one for each failing field.
                if (!int.TryParse(idCarteiraStr, out int idcarteira))
                {
                    hasErro = true;
                    this.AddModelError("Arquivo", $"Linha {rowIndex}, campo Id Carteira está em branco ou inválida.");
                }
                else
                {
                    if (!carteiraIdsDb.Contains(idcarteira))
                    {
                        hasErro = true;
                        this.AddModelError("Arquivo", $"Linha {rowIndex}, campo Id Carteira não encontrado cadastro.");
                    }
                }

                if (string.IsNullOrEmpty(numeroDocumentoStr))
                {
                    hasErro = true;
                    this.AddModelError("Arquivo", $"Linha {rowIndex}, campo Número Documento está em branco.");
                }

                // In this action a blank "seu número" is allowed and stored as "", while
                // UploadCydeTor rejects it.
                if (string.IsNullOrEmpty(seuNumeroStr))
                {
                    seuNumeroStr = "";
                }

                if (!data.HasValue)
                {
                    hasErro = true;
                    this.AddModelError("Arquivo", $"Linha {rowIndex}, campo Data Baixa está em branco ou inválida.");
                }

                // decimal.TryParse also uses the current culture, so the decimal separator
                // accepted depends on the server.
                if (!decimal.TryParse(valorStr, out decimal valor))
                {
                    hasErro = true;
                    this.AddModelError("Arquivo", $"Linha {rowIndex}, campo Valor está em branco ou inválida.");
                }

                // Accepted payoff values, compared after lowercasing and trimming: " SIM " and
                // "Nao" pass, "yes" fails. Only "sim" becomes true further down.
                var boolNames = new List<string> { "sim", "não", "nao" };
                if (string.IsNullOrEmpty(quitacaoStr) || !boolNames.Contains(quitacaoStr.ToLower().Trim()))
                {
                    hasErro = true;
                    this.AddModelError("Arquivo", $"Linha {rowIndex}, campo Quitação está em branco ou inválido.");
                }

                // The loop ends at the first row that has any error and returns the modal with
                // that row's messages only. Later rows are not checked, and nothing from earlier
                // rows is saved.
                if (hasErro)
                {
                    return this.PartialView("_ModalUpload");
                }

                // CPF/CNPJ is stored as digits only once dots, dashes, slashes and spaces are
                // removed. For example, "12.345.678/0001-90" becomes "12345678000190". The
                // logged-in user's login is stamped on every row.
                var baixaManualLote = new BaixaManual
                {
                    IdCarteira = idcarteira,
                    DataBaixa = data.Value,
                    Boleto = numeroDocumentoStr,
                    Valor = valor,
                    SeuNumero = seuNumeroStr,
                    Quitacao = (quitacaoStr.ToLower().Trim() == "sim"),
                    Usuario = this.GetUsuarioLogin(),
                    CpfCnpjSacado = cpfCnpjSacado.Replace(".", "").Replace("-", "").Replace("/", "").Replace(" ", ""),
                    Existe = true

                };

                baixasManuaisLote.Add(baixaManualLote);
            }

            // A sheet with no data rows, or with only blank rows, reaches this point with an empty
            // batch and is rejected.
            if (!baixasManuaisLote.Any())
            {
                this.AddModelError("Arquivo", "Arquivo vazio!");
                return this.PartialView("_ModalUpload");
            }

            try
            {
                using (var negocio = new BaixaManualNegocio())
                {
                    // All valid rows go to a single CriarListaImportacao call. If it throws, the
                    // catch below shows the exception message in the modal.
                    negocio.CriarListaImportacao(baixasManuaisLote.Where(x => x.Existe).ToList());
                }

                // The message depends on whether any row has Existe false. Every row built above
                // sets Existe to true.
                var dic = !baixasManuaisLote.Any(x => !x.Existe)
                                ? "Upload feito com sucesso"
                                : "Importação realizada com Sucesso, porém existem boletos que não existem na posição";


                // On success the client gets JSON instead of the modal partial, so the caller has
                // to handle both kinds of response.
                return this.Json(new { Success = true, Message = dic });
            }
            catch (Exception ex)
            {
                this.AddModelError("Arquivo", "Erro ao importar, segue a exceção:" + ex.Message);
                return this.PartialView("_ModalUpload");
            }

        }

        /// <summary>
        /// Same sheet layout and row checks as Upload, with one difference: "seu número" (column 3)
        /// is required here.
        /// </summary>
        [RecAuthorize("ConsultaBaixaManual", Atlas.Rec.Utils.PermissionType.ReadAndWrite)]
        [HttpPost]
        public ActionResult UploadCydeTor(CargaVM model)
        {
            if (model.Arquivo == null)
            {
                this.AddModelError("Arquivo", "Por favor, subir um arquivo");
                return this.PartialView("_ModalUpload");
            }
            var carteiraIdsDb = new CarteiraNegocio().ListarCarteirasCombo().Select(x => x.Id);
            var hssfworkbook = new XSSFWorkbook(model.Arquivo.InputStream);
            var sheet = hssfworkbook.GetSheetAt(0);
            var baixasManuaisLote = new List<BaixaManual>();
            var lastRowIndex = sheet.LastRowNum;
            var hasErro = false;
            for (var rowIndex = 1; rowIndex <= lastRowIndex; rowIndex++)
            {
                var row = sheet.GetRow(rowIndex);
                if (row == null)
                    continue;

                if (row.Cells.All(d => d.CellType == NPOI.SS.UserModel.CellType.Blank))
                    continue;

                var idCarteiraStr = (row.GetCell(0) == null) ? "" : row.GetCell(0).ToString();
                var dataStr = (row.GetCell(1) == null) ? "" : row.GetCell(1).ToString();
                var numeroDocumentoStr = (row.GetCell(2) == null) ? "" : row.GetCell(2).ToString();
                var seuNumeroStr = (row.GetCell(3) == null) ? "" : row.GetCell(3).ToString();
                var cpfCnpjSacado = (row.GetCell(4) == null) ? "" : row.GetCell(4).ToString();
                var valorStr = (row.GetCell(5) == null) ? "" : row.GetCell(5).ToString();
                var quitacaoStr = (row.GetCell(6) == null) ? "" : row.GetCell(6).ToString();


                DateTime? data = null;
                try
                {
                    data = Convert.ToDateTime(dataStr);
                }
                catch (Exception)
                {
                    data = null;
                }

                if (!int.TryParse(idCarteiraStr, out int idcarteira))
                {
                    hasErro = true;
                    this.AddModelError("Arquivo", $"Linha {rowIndex}, campo Id Carteira está em branco ou inválida.");
                }
                else
                {
                    if (!carteiraIdsDb.Contains(idcarteira))
                    {
                        hasErro = true;
                        this.AddModelError("Arquivo", $"Linha {rowIndex}, campo Id Carteira não encontrado cadastro.");
                    }
                }

                if (string.IsNullOrEmpty(numeroDocumentoStr))
                {
                    hasErro = true;
                    this.AddModelError("Arquivo", $"Linha {rowIndex}, campo Número Documento está em branco.");
                }


                // Makes the row fail when column 3 is empty, so no record from this action has an
                // empty SeuNumero.
                if (string.IsNullOrEmpty(seuNumeroStr))
                {
                    hasErro = true;
                    this.AddModelError("Arquivo", $"Linha {rowIndex}, campo Seu Número está em branco.");
                }

                if (!data.HasValue)
                {
                    hasErro = true;
                    this.AddModelError("Arquivo", $"Linha {rowIndex}, campo Data Baixa está em branco ou inválida.");
                }

                if (!decimal.TryParse(valorStr, out decimal valor))
                {
                    hasErro = true;
                    this.AddModelError("Arquivo", $"Linha {rowIndex}, campo Valor está em branco ou inválida.");
                }

                var boolNames = new List<string> { "sim", "não", "nao" };
                if (string.IsNullOrEmpty(quitacaoStr) || !boolNames.Contains(quitacaoStr.ToLower().Trim()))
                {
                    hasErro = true;
                    this.AddModelError("Arquivo", $"Linha {rowIndex}, campo Quitação está em branco ou inválido.");
                }

                // As in Upload, the first row with errors ends the import, and nothing already
                // collected is saved.
                if (hasErro)
                {
                    return this.PartialView("_ModalUpload");
                }

                var baixaManualLote = new BaixaManual
                {
                    IdCarteira = idcarteira,
                    DataBaixa = data.Value,
                    Boleto = numeroDocumentoStr,
                    Valor = valor,
                    SeuNumero = seuNumeroStr,
                    Quitacao = (quitacaoStr.ToLower().Trim() == "sim"),
                    Usuario = this.GetUsuarioLogin(),
                    CpfCnpjSacado = cpfCnpjSacado.Replace(".", "").Replace("-", "").Replace("/", "").Replace(" ", ""),
                    Existe = true

                };

                baixasManuaisLote.Add(baixaManualLote);
            }

            if (!baixasManuaisLote.Any())
            {
                this.AddModelError("Arquivo", "Arquivo vazio!");
                return this.PartialView("_ModalUpload");
            }

            try
            {
                using (var negocio = new BaixaManualNegocio())
                {
                    negocio.CriarListaImportacao(baixasManuaisLote.Where(x => x.Existe).ToList());
                }

                var dic = !baixasManuaisLote.Any(x => !x.Existe)
                                ? "Upload feito com sucesso"
                                : "Importação realizada com Sucesso, porém existem boletos que não existem na posição";


                return this.Json(new { Success = true, Message = dic });
            }
            catch (Exception ex)
            {
                this.AddModelError("Arquivo", "Erro ao importar, segue a exceção:" + ex.Message);
                return this.PartialView("_ModalUpload");
            }
        }
        /// <summary>
        /// Delegates to DownloadExcelTemplate with a null argument.
        /// </summary>
        public FileResult ExportarTemplate()
        {
            return DownloadExcelTemplate(null);
        }

        /// <summary>
        /// Builds an empty workbook whose headers give the import layout in the same column order
        /// the upload actions read, including the expected date and Sim/Não formats.
        /// </summary>
        FileResult ExportarTemplateCydeTor()
        {
            var listaModel = new List<BaixaManual>();
            // The property-name array and the label array are paired by position, like the export
            // arrays, and follow the cell indexes 0 to 6 used by the upload parser.
            var listaCabecalho = new string[] { "IdCarteira", "DataBaixa", "NumeroDocumento", "SeuNumero", "CpfCnpjSacado", "Valor", "Quitacao" };
            var listaLabel = new string[] { "Id Carteira", "Data Baixa (DD/MM/AAAA)", "Número Documento", "Seu Número", "CPF/CNPJ Sacado", "Valor", "Quitação (Sim ou Não)" };
            var list = Atlas.Rec.Utils.Utils.Excel<BaixaManual>.Export(listaModel, "Baixa Manual", listaCabecalho, listaLabel);

            // Send exported list to user
            var fileBytes = list.ToArray();

            return File(fileBytes, _contentType, "Template Baixa Manual.xlsx");
        }

        /// <summary>
        /// Returns the portfolio combo list from inside a using block, so the CarteiraNegocio is
        /// disposed as soon as the method returns.
        /// </summary>
        IEnumerable<CarteiraModel> ConsultaCarteiras()
        {
            using (var cNegocio = new CarteiraNegocio())
            {
                return cNegocio.ListarCarteirasCombo();
            }
        }
    }
}
