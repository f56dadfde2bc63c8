/*
 * Manages saved queries (create, edit, delete, per-user favorites, listing) and runs a chosen
 * query for a portfolio and a date range, returning an HTML grid, a downloadable spreadsheet or
 * CSV, or a PDF. Listing goes through ListarTodos, which picks either all queries or only client
 * queries based on UsuarioSat, flags the current user's favorites and sorts favorites first. Each
 * execution action first checks portfolio access with CarteiraLiberada and then calls
 * ConsultaExecucaoConsulta. When a result is large, it is written under App_Data/TempDownloads and
 * fetched later through DownloadTempFile, which deletes the file after reading it. The row limit
 * comes from app settings when the controller is constructed.
 */
using ALROREN.Model;
using EvraTix;
using Atlas.Rec.Utils;
using AtlasRec.Negocio.Helpers;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Mvc;



namespace ALROREN.Portal.Controllers
{
    public class QueryRecController : BaseController
    {
        /// <summary>
        /// Used only when the "LimiteLinhasConsulta" setting is missing or is not an integer.
        /// </summary>
        private int LimiteLinhasConsulta = 50000; //Valor default
        public QueryRecController()
        {
            int limite;
            // If parsing fails (for example a missing key or the text "abc"), the limit stays at
            // 50000. Any parsed integer is accepted as it is, including zero or negative values.
            if (int.TryParse(AppSettingsProvider.Get("LimiteLinhasConsulta"), out limite))
                LimiteLinhasConsulta = limite;
        }
        
        #region Querys
        [RecAuthorize("QueryRec", PermissionType.Acessar)]
        public ActionResult Index(string tela = "")
        {
            // An unknown or empty tela string is not rejected. SetCollections simply falls back to
            // the enum's default value.
            SetCollections(tela); // Cria as ViewBags para preenchimento das combobox na pesquisa
            ViewBag.Insert = Acesso.AcessoLiberado("QueryRec", PermissionType.Inserir); // Cria a ViewBag de Inserir (provisória)
            ViewBag.ConsultaVisivel = UsuarioSat(); // Define se a ViewBag de criação / consulta(proposital) deve ser visível (provisória) 
            return View();
        }
        [RecAuthorize("QueryRec", PermissionType.Acessar)]
        public ActionResult ConsultaDados()
        {
            ViewBag.Insert = Acesso.AcessoLiberado("QueryRec", PermissionType.Inserir); // Cria a ViewBag de Inserir (provisória)
            ViewBag.Update = Acesso.AcessoLiberado("QueryRec", PermissionType.Alterar); // Cria a ViewBag de Alterar (provisória)
            ViewBag.Delete = Acesso.AcessoLiberado("QueryRec", PermissionType.Excluir); // Cria a ViewBag de Excluir (provisória)
            // TelasQuery.Nenhuma makes ListarTodos skip the screen filter, so the grid lists every
            // query visible to the user.
            return PartialView("_GridDados", ListarTodos(TelasQuery.Nenhuma)); // Retorna a partial view Grid
        }
        [RecAuthorize("QueryRec", PermissionType.Inserir)]
        public ActionResult Inserir()
        {
            ViewBag.Telas = Telas(); // Cria a ViewBag de telas disponíveis para Query
            return PartialView("_ConsultasForm", new QueryRecModel()); // Retorna a partial view '_ConsultasForm'
        }
        [HttpPost]
        [ValidateInput(false)]
        [RecAuthorize("QueryRec", PermissionType.Inserir)]
        public ActionResult Inserir(QueryRecModel model)
        {
            try
            {
                ViewBag.Telas = Telas();
                // Dropping the Id entry clears any binding or validation error on Id. This lets a
                // new record without an id pass IsValid.
                ModelState.Remove("Id");
                if (!ModelState.IsValid)
                    return View("_ConsultasForm", model);

                QueryRecNegocio negocio = new QueryRecNegocio();
                // Criar reports failure by returning a message. A null or empty string means the
                // record was saved.
                string mensagem = negocio.Criar(model);

                if (!String.IsNullOrEmpty(mensagem))
                {
                    AddModelError("", mensagem);
                    return View("_ConsultasForm", model);
                }
            }
            catch (Exception e)
            {
                // The exception message is shown on the form, and the same form is re-rendered
                // with the posted values.
                AddModelError(e.Message, e, false);
                return View("_ConsultasForm", model);
            }
            // On success the caller gets JSON instead of HTML, so the client can tell success from
            // a re-rendered form by the response type.
            return Json(new { sucesso = true }); // Retorna um boolean para confirmar o envio dos dados ao Controller para inserir no banco de dados
        }

        [RecAuthorize("QueryRec", PermissionType.Alterar)]
        public ActionResult Editar(int id)
        {
            var model = ListarPorId(id);
            ViewBag.Telas = Telas();
            return PartialView("_ConsultasForm", model);
        }
        [HttpPost]
        [ValidateInput(false)]
        [RecAuthorize("QueryRec", PermissionType.Alterar)]
        public ActionResult Editar(QueryRecModel model)
        {
            try
            {
                ViewBag.Telas = Telas();
                // Unlike Inserir, Id stays under validation here because an existing record is
                // being updated.
                if (!ModelState.IsValid)
                    return View("_ConsultasForm", model);

                QueryRecNegocio negocio = new QueryRecNegocio();
                string mensagem = negocio.Atualizar(model);

                if (!String.IsNullOrEmpty(mensagem))
                {
                    AddModelError("", mensagem);
                    return View("_ConsultasForm", model);
                }
            }
            catch (Exception e)
            {
                AddModelError(e.Message, e, false);
                return View("_ConsultasForm", model);
            }
                return Json(new { sucesso = true }); // Retorna um boolean para confirmar o envio dos dados ao Controller apos serem atualizados
        }

        [HttpPost]
        [ValidateInput(false)]
        [RecAuthorize("QueryRec", PermissionType.Excluir)]
        public ActionResult Delete(int id)
        {
            // Excluir returns an error text. The JSON reports success exactly when that text is
            // null or empty, and passes the text back as erro.
            var erro = new QueryRecNegocio().Excluir(id);

            return Json(new { sucesso = String.IsNullOrEmpty(erro), erro = erro }); // Retorna um boolean para confirmar o envio dos dados ao Controller
        }

        [HttpPost]
        [ValidateInput(false)]
        public JsonResult ToggleFavorito(int idConsulta)
        {
            try
            {
                // The toggle is keyed by the current user's Guid as a string. The returned bool is
                // the favorite state after the toggle.
                bool isFavorito = new QueryRecNegocio().ToggleFavorito(idConsulta, GetUsuario().Guid.ToString());

                return Json(new { sucesso = true, isFavorito = isFavorito });
            }
            catch (Exception e)
            {
                return Json(new { sucesso = false, erro = e.Message });
            }
        }

        [HttpPost]
        [ValidateInput(false)]
        public JsonResult RecarregarComboConsultas()
        {
            var consultas = ListarTodos(TelasQuery.Nenhuma);
            // The order matches ListarTodos: favorites first, then by description.
            return Json(consultas.Select(x => new { id = x.Id, descricao = x.Descricao, isFavorito =  x.IsFavorito }));
        }
        [RecAuthorize("QueryRec", PermissionType.Acessar)]
        public ActionResult ConsultaExecucaoQuery(string idCarteira, DateTime dataInicio, DateTime dataFinal, int idConsulta)
        {
            try
            {
                // The portfolio is looked up before the access check, so CarteiraLiberada receives
                // a null model when the guid matches nothing.
                CarteiraModel carteira = new CarteiraNegocio().GetCarteiraByGuid(idCarteira);
                if (!CarteiraLiberada(idCarteira, carteira))
                    throw new UnauthorizedAccessException("Acesso à carteira não permitido.");
                var queryRecNegocio = new QueryRecNegocio();

                // The value "0" stands for all portfolios and is sent as id 0 without reading the
                // portfolio model.
                int id = idCarteira == "0" ? 0 : carteira.Id;
                var dataTable = queryRecNegocio.ConsultaExecucaoConsulta(id, dataInicio, dataFinal, idConsulta);

                // When IsLargeVolume reports that the table passes the configured limit, the
                // result is saved to a temp file instead of being rendered as a grid.
                if (queryRecNegocio.IsLargeVolume(dataTable, LimiteLinhasConsulta))
                {
                    var queryRec = queryRecNegocio.ListarPorId(idConsulta);
                    // The description has spaces turned into underscores and colons removed, then
                    // invalid file name characters are replaced. For example, "Cargas: Jan"
                    // becomes "Cargas:_Jan" and then "Cargas_Jan". A yyyyMMdd_HHmmss timestamp
                    // follows.
                    var baseFileName = $"Consulta_{NomeArquivoSeguro(queryRec.Descricao.Replace(" ", "_").Replace(":", ""))}_{DateTime.Now:yyyyMMdd_HHmmss}";

                    // The temp folder is created on first use, so the write below does not fail on
                    // a fresh deployment.
                    var tempPath = Server.MapPath("~/App_Data/TempDownloads");
                    if (!Directory.Exists(tempPath))
                        Directory.CreateDirectory(tempPath);

                    string extension, fileName;

                    // Results of one million rows or more are written as ';'-delimited CSV, and
                    // smaller large results as xlsx. For example, with the default limit, 60,000
                    // rows take the xlsx branch if IsLargeVolume flags them.
                    if (dataTable.Rows.Count >= 1000000)
                    {
                        extension = ".csv";
                        fileName = baseFileName + extension;
                        var csvData = ExportToCsv(dataTable, ';');
                        var tempFilePath = Path.Combine(tempPath, fileName);
                        System.IO.File.WriteAllBytes(tempFilePath, csvData);
                    }
                    else
                    {
                        extension = ".xlsx";
                        fileName = baseFileName + extension;
                        var excelData = queryRecNegocio.ExportToExcel(dataTable, baseFileName);
                        var tempFilePath = Path.Combine(tempPath, fileName);
                        System.IO.File.WriteAllBytes(tempFilePath, excelData);
                    }

                    // Only the URL is returned. The client then requests DownloadTempFile with
                    // that file name to get the bytes.
                    return Json(new
                    {
                        sucesso = true,
                        rowCount = dataTable.Rows.Count,
                        downloadUrl = Url.Action("DownloadTempFile", "QueryRec", new { fileName = fileName })
                    });
                }
                else
                {
                    // Check if request is AJAX
                    if (Request.Headers["X-Requested-With"] == "XMLHttpRequest")
                    {
                        // For AJAX calls the partial view is rendered by hand into a string. The
                        // output goes to the StringWriter passed to Render, not to the
                        // TextWriter.Null held by the context.
                        var partialView = PartialView("_GridResultadoConsulta", dataTable);
                        var viewEngineResult = ViewEngines.Engines.FindPartialView(ControllerContext, partialView.ViewName);
                        var viewContext = new ViewContext(ControllerContext, viewEngineResult.View, partialView.ViewData, partialView.TempData, TextWriter.Null);

                        var sb = new StringBuilder();
                        using (var writer = new StringWriter(sb))
                        {
                            viewEngineResult.View.Render(viewContext, writer);
                        }

                        return Content(sb.ToString());
                    }

                    // Non-AJAX requests get the normal partial view result.
                    return PartialView("_GridResultadoConsulta", dataTable);
                }
            }
            catch (Exception e)
            {
                // Every failure, including a denied portfolio, comes back as JSON with erro set to
                // true. Callers must check that flag rather than the HTTP status.
                return Json(new { erro = true, mensagem = e.Message });
            }
        }

        [RecAuthorize("QueryRec", PermissionType.Acessar)]
        public ActionResult DownloadTempFile(string fileName)
        {
            try
            {
                // Names that are empty or contain "..", "/" or "\" get a 404 before any path is
                // built.
                if (string.IsNullOrEmpty(fileName) || fileName.Contains("..") || fileName.Contains("/") || fileName.Contains("\\"))
                    return HttpNotFound();
                var tempPath = Server.MapPath("~/App_Data/TempDownloads");
                var filePath = Path.Combine(tempPath, fileName);
                if (!System.IO.File.Exists(filePath))
                    return HttpNotFound();
                // The content type follows the extension: ".csv" in any case gives text/csv, and
                // anything else is served as xlsx.
                var contentType = fileName.EndsWith(".csv", StringComparison.OrdinalIgnoreCase) ? "text/csv" : "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";
                var fileBytes = System.IO.File.ReadAllBytes(filePath);
                // The bytes are already in memory, so the file can be deleted before responding. A
                // failed delete is ignored so the download still succeeds. A second request for a
                // deleted name gets a 404.
                try
                {
                    System.IO.File.Delete(filePath);
                }
                catch
                {
                }
                return File(fileBytes, contentType, fileName);
            }
            catch (Exception e)
            {
                // Errors here are returned as plain text with status 500, not as JSON.
                Response.StatusCode = 500;
                return Content("Erro ao baixar o arquivo: " + e.Message);
            }
        }

        [RecAuthorize("QueryRec", PermissionType.Acessar)]
        public ActionResult DownloadExcel(string idCarteira, DateTime dataInicio, DateTime dataFinal, int idConsulta)
        {
            try
            {
                CarteiraModel carteira = new CarteiraNegocio().GetCarteiraByGuid(idCarteira);
                if (!CarteiraLiberada(idCarteira, carteira))
                    throw new UnauthorizedAccessException("Acesso à carteira não permitido.");

                int id = idCarteira == "0" ? 0 : carteira.Id;
                var queryRecNegocio = new QueryRecNegocio();
                var dataTable = queryRecNegocio.ConsultaExecucaoConsulta(id, dataInicio, dataFinal, idConsulta);
                var queryRec = queryRecNegocio.ListarPorId(idConsulta);

                // Here spaces are the only characters replaced in the description before the
                // timestamp is added.
                var fileName = $"Consulta_{queryRec.Descricao.Replace(" ", "_")}_{DateTime.Now:yyyyMMdd_HHmmss}";

                // There is no LimiteLinhasConsulta check on this path. Only the one-million-row
                // threshold switches the output from xlsx to ';'-delimited CSV.
                if (dataTable != null && dataTable.Rows != null && dataTable.Rows.Count >= 1000000)
                {
                    var csvData = ExportToCsv(dataTable, ';');
                    return File(csvData, "text/csv", fileName + ".csv");
                }

                var fileBytes = queryRecNegocio.ExportToExcel(dataTable, fileName);
                return File(fileBytes, "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet", fileName + ".xlsx");
            }
            catch (Exception e)
            {
                Response.StatusCode = 500;
                return Content("Erro ao gerar o arquivo: " + e.Message);
            }
        }

        [RecAuthorize("QueryRec", PermissionType.Acessar)]
        [HttpPost]
        public ActionResult DownloadPdf(string idCarteira, DateTime dataInicio, DateTime dataFinal, int idConsulta)
        {
            try
            {
                CarteiraModel carteira = new CarteiraNegocio().GetCarteiraByGuid(idCarteira);
                if (!CarteiraLiberada(idCarteira, carteira))
                    throw new UnauthorizedAccessException("Acesso à carteira não permitido.");

                int id = idCarteira == "0" ? 0 : carteira.Id;
                var queryRecNegocio = new QueryRecNegocio();
                var dataTable = queryRecNegocio.ConsultaExecucaoConsulta(id, dataInicio, dataFinal, idConsulta);
                var queryRec = queryRecNegocio.ListarPorId(idConsulta);

                var fileName = $"Consulta_{queryRec.Descricao.Replace(" ", "_")}_{DateTime.Now:yyyyMMdd_HHmmss}";

                // These entries label the PDF header. When the start date is after the end date,
                // the key "Data Início-R" replaces "Data Início". Both dates are formatted
                // dd/MM/yyyy.
                var dateDictionary = new Dictionary<string, string>
                {
                    {dataInicio <= dataFinal ? "Data Início" : "Data Início-R", dataInicio.ToString("dd/MM/yyyy")},
                    {"Data Final", dataFinal.ToString("dd/MM/yyyy")}
                };

                // The portfolio name is added only for a specific portfolio, since "0" has no
                // portfolio model to read.
                if (idCarteira != "0")
                {
                    dateDictionary.Add("Carteira", carteira.Nome);
                }

                var charts = new List<ChartDataModel>();
                var formKeys = Request.Form.AllKeys;

                // Up to ten charts are read from the form fields chartImage_i, chartTitle_i and
                // chartType_i for i from 0 to 9. All three keys must be present, and the image and
                // title must be non-empty, while the type may be empty. Gaps are allowed: sending
                // indexes 0 and 2 yields two charts.
                for (int i = 0; i < 10; i++)
                {
                    var imageKey = $"chartImage_{i}";
                    var titleKey = $"chartTitle_{i}";
                    var typeKey = $"chartType_{i}";

                    if (formKeys.Contains(imageKey) && formKeys.Contains(titleKey) && formKeys.Contains(typeKey))
                    {
                        var base64Image = Request.Form[imageKey];
                        var title = Request.Form[titleKey];
                        var chartJsType = Request.Form[typeKey];

                        if (!string.IsNullOrEmpty(base64Image) && !string.IsNullOrEmpty(title))
                        {
                            charts.Add(new ChartDataModel
                            {
                                Base64Image = base64Image,
                                Title = title,
                                ChartType = chartJsType
                            });
                        }
                    }
                }
                // Every bracketed segment is removed non-greedily and only the ends are trimmed.
                // For example, "Cargas [interno] mensal" becomes "Cargas  mensal", keeping the
                // double space.
                string queryName = Regex.Replace(queryRec.Descricao, @"\[.*?\]", "").Trim();

                var fileBytes = queryRecNegocio.ExportToPdf(dataTable, queryName, dateDictionary, charts);
                // The name is the cleaned query name plus a ddMMyyHHmm stamp. It is set through a
                // manual Content-Disposition header because File is called without a download
                // name.
                string fileNamePdf = queryName + DateTime.Now
                    .ToString("ddMMyyHHmm") + ".pdf";
                Response.AppendHeader("Content-Disposition", "attachment; filename=\"" + fileNamePdf + "\"");
                return File(fileBytes, "application/pdf");
            }
            catch (Exception e)
            {
                Response.StatusCode = 500;
                return Content("Erro ao gerar o arquivo PDF: " + e.Message);
            }
        }


        /// <summary>
        /// Filters by MostrarTela unless tela is Nenhuma, marks each query as a favorite when any
        /// of its Favoritos entries matches the current user's Guid string, and sorts favorites
        /// first, then by description.
        /// </summary>
        private IEnumerable<QueryRecModel> ListarTodos(TelasQuery tela)
        {
            // Usuários Sat veem todas as consultas; os demais veem apenas as consultas de clientes.
            List<QueryRecModel> result = UsuarioSat() ? new QueryRecNegocio().ListarTodos().ToList() : new QueryRecNegocio().ListarTodosClientes().ToList();
            if (tela != TelasQuery.Nenhuma)
                result = result.Where(u => u.MostrarTela == (int)tela).ToList();

            var userId = GetUsuario().Guid.ToString();
            foreach(var q in result) 
            {
                // Comparing with true turns a null Favoritos list into false instead of null.
                q.IsFavorito = q.Favoritos?.Any(f => f.GuidUsuario.ToString() == userId) == true;
            }

            return result.OrderByDescending(a => a.IsFavorito).ThenBy(a => a.Descricao).ToList();
        }

        private QueryRecModel ListarPorId(int id)
        {
            var query = new QueryRecNegocio().ListarPorId(id);
            // A null Favoritos list again gives false. GetUsuario is called once per favorite
            // entry checked.
            query.IsFavorito = query.Favoritos?.Any(f => f.GuidUsuario.ToString() == GetUsuario().Guid.ToString()) == true;

            return query;
        }

        /// <summary>
        /// Sat users are allowed any portfolio, including "0". Other users are refused "0" or an
        /// unknown portfolio and are otherwise allowed only ids in their portfolio list.
        /// </summary>
        private bool CarteiraLiberada(string idCarteira, CarteiraModel carteira)
        {
            if (UsuarioSat())
                return true;
            if (idCarteira == "0" || carteira == null)
                return false;
            return new UsuarioCarteiraNegocio().ConsultaCarteirasUsuario(GetUsuario().Id).Contains(carteira.Id);
        }

        /// <summary>
        /// Each invalid file name character becomes '_', and then each ".." becomes '_'. For
        /// example, "a/b..c" becomes "a_b_c".
        /// </summary>
        private static string NomeArquivoSeguro(string nome)
        {
            var invalidos = Path.GetInvalidFileNameChars();
            var limpo = new string(nome.Select(c => invalidos.Contains(c) ? '_' : c).ToArray());
            return limpo.Replace("..", "_");
        }

        private void SetCollections(string tela)
        {
            TelasQuery telaSelecionada;
            // The parse result is ignored. On failure telaSelecionada keeps the enum's default
            // value, and numeric strings are also accepted.
            Enum.TryParse(tela, out telaSelecionada);
            ViewBag.Carteiras = ListCarteiras();
            ViewBag.Consultas = ListarTodos(telaSelecionada);
            ViewBag.Telas = Telas();
        }

        private IEnumerable<SelectListItem> Telas()
        {
            var result = new SelectListItem[] { new SelectListItem() { Text = "Selecione", Value = "0" },
                                                new SelectListItem() { Text = "Cargas", Value = "1" }
            };

            return result;
        }

        private IEnumerable<CarteiraModel> ListCarteiras()
        {
            List<CarteiraModel> result;

            // The business object is disposed when the block ends, including on the early return
            // for Sat users.
            using (CarteiraNegocio negocio = new CarteiraNegocio())
            {
                result = negocio.ListarCarteirasCombo();

                if (UsuarioSat())
                    return result;

                var carteirasLiberadas = new UsuarioCarteiraNegocio().ConsultaCarteirasUsuario(GetUsuario().Id);
                // Non-Sat users only see portfolios whose ids appear in their allowed list.
                result = result.Where(x => carteirasLiberadas.Contains(x.Id)).ToList();
            }

            return result;
        }

        private static byte[] ExportToCsv(DataTable dataTable, char delimiter = ';')
        {
            // A null table yields an empty byte array, so the caller still gets a zero-length
            // file.
            if (dataTable == null) return new byte[0];

            using (var ms = new MemoryStream())
            using (var sw = new StreamWriter(ms, new UTF8Encoding(true)))
            {
                for (int i = 0; i < dataTable.Columns.Count; i++)
                {
                    // A delimiter goes before every column except the first, so there is no
                    // trailing delimiter.
                    if (i > 0) sw.Write(delimiter);
                    sw.Write(EscapeCsv(dataTable.Columns[i].ColumnName, delimiter));
                }
                sw.WriteLine();

                foreach (DataRow row in dataTable.Rows)
                {
                    for (int i = 0; i < dataTable.Columns.Count; i++)
                    {
                        if (i > 0) sw.Write(delimiter);

                        var value = row[i];
                        // The delimiter has already been written, so skipping leaves an empty
                        // field and keeps column positions. For example, a row of 1, null, x gives
                        // "1;;x".
                        if (value == DBNull.Value || value == null)
                        {
                            continue;
                        }

                        if (value is DateTime dt)
                        {
                            // Values whose time of day is exactly midnight are written as
                            // dd/MM/yyyy only, and other values also carry HH:mm:ss.
                            sw.Write(EscapeCsv(dt.TimeOfDay.TotalSeconds == 0 ? dt.ToString("dd/MM/yyyy") : dt.ToString("dd/MM/yyyy HH:mm:ss"), delimiter));
                        }
                        else
                        {
                            // Convert.ToString formats numbers with the current culture, so
                            // decimal separators follow the server settings.
                            sw.Write(EscapeCsv(Convert.ToString(value), delimiter));
                        }
                    }

                    sw.WriteLine();
                }

                // Flushing pushes buffered text into the stream. Without it, ToArray could miss
                // the last bytes.
                sw.Flush();
                return ms.ToArray();
            }
        }

        /// <summary>
        /// A value is quoted when it contains the delimiter, a double quote, CR or LF, and its
        /// inner quotes are doubled. For example, He said "hi";x becomes "He said ""hi"";x". Other
        /// values pass through unchanged.
        /// </summary>
        private static string EscapeCsv(string input, char delimiter)
        {
            if (input == null) return string.Empty;
            bool hasSpecial = input.Contains(delimiter.ToString()) || input.Contains("\"") || input.Contains("\n") || input.Contains("\r");

            if (hasSpecial)
            {
                var escaped = input.Replace("\"", "\"\"");
                return "\"" + escaped + "\"";
            }

            return input;
        }
        #endregion
    }
}
