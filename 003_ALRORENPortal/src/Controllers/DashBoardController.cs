/*
 * Serves the dashboard pages and the wealth-evolution data and exports for a carteira. Page
 * actions are gated by a RecAuthorize read permission, set ViewBag.IsInterno and usually
 * ViewBag.Carteiras, and pass the view either a configuration object or no model. The evolution
 * endpoints first resolve the carteira from its GUID string. The two export actions then check
 * that the user may see it unless UsuarioSat() is true, and only after that query
 * EvolucaoPatrimonialNegocio for a spreadsheet or a DataTable. The PDF export draws the whole
 * report itself with PdfSharp, from that table plus an optional chart image rendered by the
 * client.
 */
using ALROREN.Model;
using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using Atlas.Rec.Utils;
using ALROREN.Model.ViewModel;
using EvraTix;

namespace ALROREN.Portal.Controllers
{
    public partial class DashBoardController : BaseController
    {
        /// <summary>
        /// Passes the first ConfiguracaoRelatorio returned by ListarPrimeiro as the view model, and
        /// sets ViewBag.IsInterno from IsUsuarioInterno() so the view can vary by user type.
        /// </summary>
        [RecAuthorize(programaId: "DashBoardGeral", permission: PermissionType.CanRead)]
        public ActionResult ResumoGeral()
        {
            ViewBag.IsInterno = IsUsuarioInterno();
            ConfiguracaoRelatorio configuracaoRelatorio = new ConfiguracaoRelatorioNegocio().ListarPrimeiro();
            return View(configuracaoRelatorio);
        }

        /// <summary>
        /// Uses the same model as ResumoGeral and adds the carteira list in ViewBag.Carteiras. It
        /// is guarded by the DashBoardPortfolio program id, which Book, EvolucaoPatrimonial and the
        /// evolution endpoints below also use, so one read permission opens all of them.
        /// </summary>
        [RecAuthorize(programaId: "DashBoardPortfolio", permission: PermissionType.CanRead)]
        public ActionResult ResumoPorftolio()
        {
            ViewBag.Carteiras = ConsultaCarteiras();
            ViewBag.IsInterno = IsUsuarioInterno();
            ConfiguracaoRelatorio configuracaoRelatorio = new ConfiguracaoRelatorioNegocio().ListarPrimeiro();
            return View(configuracaoRelatorio);
        }

        /// <summary>
        /// Renders with no model; the view gets only the carteira list and the internal-user flag.
        /// </summary>
        [RecAuthorize(programaId: "DashBoardConcentracao", permission: PermissionType.CanRead)]
        public ActionResult ResumoConcentracao()
        {
            ViewBag.Carteiras = ConsultaCarteiras();
            ViewBag.IsInterno = IsUsuarioInterno();
            return View();
        }

        [RecAuthorize(programaId: "DashBoardRisco", permission: PermissionType.CanRead)]
        public ActionResult Risco()
        {
            ViewBag.Carteiras = ConsultaCarteiras();
            ViewBag.IsInterno = IsUsuarioInterno();

            // The configuration is read inside the using block, so the business object is disposed
            // before the view renders and only the returned ConfiguracaoRisco is passed on.
            ConfiguracaoRisco configuracaoRisco;
            using (ConfiguracaoRiscoNegocio riscoNegocio = new ConfiguracaoRiscoNegocio())
            {
                configuracaoRisco = riscoNegocio.ObterConfiguracao();
            }
            return View(configuracaoRisco);
        }

        [RecAuthorize(programaId: "DashBoardPortfolio", permission: PermissionType.CanRead)]
        public ActionResult Book()
        {
            ViewBag.Carteiras = ConsultaCarteiras();
            ViewBag.IsInterno = IsUsuarioInterno();
            return View();
        }

        [RecAuthorize(programaId: "DashBoardPortfolio", permission: PermissionType.CanRead)]
        public ActionResult EvolucaoPatrimonial()
        {
            ViewBag.Carteiras = ConsultaCarteiras();
            ViewBag.IsInterno = IsUsuarioInterno();
            return View();
        }

        /// <summary>
        /// Reports errors through a success flag in the JSON, not through an HTTP error status. A
        /// missing carteira or any exception yields success=false with a message, so callers must
        /// check success. On success, data holds the list queried by carteiraModel.Id (the internal
        /// id, not the GUID string) and nomeCarteira holds the display name.
        /// </summary>
        [HttpPost]
        [RecAuthorize(programaId: "DashBoardPortfolio", permission: PermissionType.CanRead)]
        public JsonResult ConsultarEvolucaoPatrimonial(string idCarteira, DateTime dataInicio, DateTime dataFim)
        {
            try
            {
                CarteiraModel carteiraModel = new CarteiraNegocio().ConsultaCarteiraPorGuidCompleto(idCarteira);
                if (carteiraModel == null)
                {
                    return Json(new { success = false, message = "Carteira não encontrada." });
                }

                using (EvolucaoPatrimonialNegocio negocio = new EvolucaoPatrimonialNegocio())
                {
                    var lista = negocio.ConsultarEvolucaoPatrimonial(carteiraModel.Id, dataInicio, dataFim);
                    return Json(new { success = true, data = lista, nomeCarteira = carteiraModel.Nome });
                }
            }
            catch (Exception ex)
            {
                return Json(new { success = false, message = ex.Message });
            }
        }

        /// <summary>
        /// The dates arrive as query strings and are parsed with DateTime.Parse, which follows the
        /// server's current culture. A value it cannot parse throws, and the catch turns that into
        /// a plain-text error.
        /// </summary>
        [HttpGet]
        [RecAuthorize(programaId: "DashBoardPortfolio", permission: PermissionType.CanRead)]
        public ActionResult ExportarEvolucaoPatrimonialExcel(string idCarteira, string dataInicio, string dataFim)
        {
            try
            {
                CarteiraModel carteiraModel = new CarteiraNegocio().ConsultaCarteiraPorGuidCompleto(idCarteira);
                if (carteiraModel == null)
                {
                    return Content("Carteira não encontrada.");
                }
                // Users for whom UsuarioSat() is true may export any carteira. Everyone else must
                // have carteiraModel.Id among the ids returned by ConsultaCarteirasUsuario, or
                // they get a 403. The existence check runs first, so an unknown GUID returns the
                // not-found text rather than a 403.
                if (!UsuarioSat() && !new UsuarioCarteiraNegocio().ConsultaCarteirasUsuario(GetUsuario().Id).Contains(carteiraModel.Id))
                    return new HttpStatusCodeResult(403, "Carteira não autorizada.");

                DateTime dtInicio = DateTime.Parse(dataInicio);
                DateTime dtFim = DateTime.Parse(dataFim);

                using (EvolucaoPatrimonialNegocio negocio = new EvolucaoPatrimonialNegocio())
                {
                    byte[] excelFile = negocio.ExportarExcel(carteiraModel.Id, dtInicio, dtFim, carteiraModel.Nome);
                    // Spaces in the carteira name become underscores, followed by the server's
                    // local time as yyyyMMdd_HHmmss. For example, a carteira named "Carteira A"
                    // gives EvolucaoPatrimonial_Carteira_A_ plus the timestamp and .xlsx.
                    string fileName = $"EvolucaoPatrimonial_{carteiraModel.Nome.Replace(" ", "_")}_{DateTime.Now:yyyyMMdd_HHmmss}.xlsx";
                    return File(excelFile, "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet", fileName);
                }
            }
            catch (Exception ex)
            {
                // Errors come back as text content rather than a file, so the browser shows the
                // message instead of downloading.
                return Content("Erro ao gerar Excel: " + ex.Message);
            }
        }

        /// <summary>
        /// The client posts the chart as a base64 PNG data URL in chartImage. The PDF is built in
        /// memory in this order: header block, optional chart, the DataTable as a grid that flows
        /// onto new pages, then the disclaimer.
        /// </summary>
        [HttpPost]
        [RecAuthorize(programaId: "DashBoardPortfolio", permission: PermissionType.CanRead)]
        public ActionResult ExportarEvolucaoPatrimonialPdf(string idCarteira, DateTime dataInicio, DateTime dataFim, string chartImage)
        {
            try
            {
                CarteiraModel carteiraModel = new CarteiraNegocio().ConsultaCarteiraPorGuidCompleto(idCarteira);
                if (carteiraModel == null)
                {
                    return Content("Carteira não encontrada.");
                }
                if (!UsuarioSat() && !new UsuarioCarteiraNegocio().ConsultaCarteirasUsuario(GetUsuario().Id).Contains(carteiraModel.Id))
                    return new HttpStatusCodeResult(403, "Carteira não autorizada.");

                // Buscar dados
                DadosParametros dadosParametros = new DadosParametrosNegocio().Listar().FirstOrDefault();
                // With no DadosParametros row, both values fall back: there is no logo, and the
                // disclaimer is empty, which skips the disclaimer block.
                byte[] logoEmpresa = dadosParametros?.Logo;
                string disclaimer = dadosParametros?.Disclaimer ?? "";

                System.Data.DataTable dados;
                using (EvolucaoPatrimonialNegocio negocio = new EvolucaoPatrimonialNegocio())
                {
                    dados = negocio.ConsultarEvolucaoPatrimonialDataTable(carteiraModel.Id, dataInicio, dataFim);
                }

                // Criar documento PDF
                var document = new PdfSharp.Pdf.PdfDocument();
                document.Info.Title = "Evolução Patrimonial";

                var page = document.AddPage();
                page.Orientation = PdfSharp.PageOrientation.Landscape;
                page.Size = PdfSharp.PageSize.A4;

                var gfx = PdfSharp.Drawing.XGraphics.FromPdfPage(page);
                var fonteTitulo = new PdfSharp.Drawing.XFont("Arial", 16, PdfSharp.Drawing.XFontStyleEx.Bold);
                var fonteSubtitulo = new PdfSharp.Drawing.XFont("Arial", 12, PdfSharp.Drawing.XFontStyleEx.Bold);
                var fonteCabecalho = new PdfSharp.Drawing.XFont("Arial", 9, PdfSharp.Drawing.XFontStyleEx.Regular);
                var fonteHeader = new PdfSharp.Drawing.XFont("Arial", 9, PdfSharp.Drawing.XFontStyleEx.Bold);
                var fonteDisclaimer = new PdfSharp.Drawing.XFont("Arial", 8, PdfSharp.Drawing.XFontStyleEx.Regular);

                // Far/Near places text at the right edge and top of its rectangle. The title,
                // carteira, period and issue lines all use this format, so they sit right-aligned,
                // opposite the logo.
                var stringFormatCenter = new PdfSharp.Drawing.XStringFormat
                {
                    Alignment = PdfSharp.Drawing.XStringAlignment.Far,
                    LineAlignment = PdfSharp.Drawing.XLineAlignment.Near
                };

                var stringFormatLeft = new PdfSharp.Drawing.XStringFormat
                {
                    Alignment = PdfSharp.Drawing.XStringAlignment.Near,
                    LineAlignment = PdfSharp.Drawing.XLineAlignment.Center
                };

                var stringFormatRight = new PdfSharp.Drawing.XStringFormat
                {
                    Alignment = PdfSharp.Drawing.XStringAlignment.Far,
                    LineAlignment = PdfSharp.Drawing.XLineAlignment.Center
                };

                // Centers text both horizontally and vertically; it is used only for the
                // empty-table message.
                var stringFormatLeftCenter = new PdfSharp.Drawing.XStringFormat
                {
                    Alignment = PdfSharp.Drawing.XStringAlignment.Center,
                    LineAlignment = PdfSharp.Drawing.XLineAlignment.Center
                };

                var stringFormatDisclaimer = new PdfSharp.Drawing.XStringFormat
                {
                    Alignment = PdfSharp.Drawing.XStringAlignment.Near,
                    LineAlignment = PdfSharp.Drawing.XLineAlignment.Near
                };

                // Layout is in points from the top-left corner, with 30-point side margins. yPoint
                // is the running vertical cursor, and each block advances it.
                double yPoint = 40;
                double margemEsquerda = 30;
                double margemDireita = page.Width - 30;
                double larguraUtil = margemDireita - margemEsquerda;

                // LOGO
                if (logoEmpresa != null && logoEmpresa.Length > 0)
                {
                    // Any failure while writing or loading the logo is swallowed, so the PDF is
                    // still produced, just without the logo.
                    try
                    {
                        // XImage is loaded from a file here, so the bytes are written to a ".png"
                        // path beside the empty placeholder file that GetTempFileName creates.
                        // Both files are deleted afterwards, and delete failures are ignored.
                        string tempBasePath = System.IO.Path.GetTempFileName();
                        string tempPath = tempBasePath + ".png";
                        System.IO.File.WriteAllBytes(tempPath, logoEmpresa);

                        using (var image = PdfSharp.Drawing.XImage.FromFile(tempPath))
                        {
                            // The logo is drawn at 80x50 in the top-left corner, at the same
                            // yPoint as the title lines, which are right-aligned and share that
                            // band.
                            gfx.DrawImage(image, margemEsquerda, yPoint, 80, 50);
                        }

                        try { System.IO.File.Delete(tempPath); } catch { }
                        try { System.IO.File.Delete(tempBasePath); } catch { }
                    }
                    catch { }
                }

                // TÍTULO
                gfx.DrawString("Evolução Patrimonial", fonteTitulo, PdfSharp.Drawing.XBrushes.DarkGray,
                    new PdfSharp.Drawing.XRect(margemEsquerda, yPoint, larguraUtil, 20), stringFormatCenter);
                // Cursor trace: the title is drawn at 40, the carteira line at 62, the period at
                // 79 and the issue time at 93. A further 30 points of space then leaves yPoint at
                // 123 for the chart or the table.
                yPoint += 22;

                gfx.DrawString($"Carteira: {carteiraModel.Nome}", fonteSubtitulo, PdfSharp.Drawing.XBrushes.DarkGray,
                    new PdfSharp.Drawing.XRect(margemEsquerda, yPoint, larguraUtil, 15), stringFormatCenter);
                yPoint += 17;

                gfx.DrawString($"Período: {dataInicio:dd/MM/yyyy} a {dataFim:dd/MM/yyyy}", fonteCabecalho, PdfSharp.Drawing.XBrushes.Black,
                    new PdfSharp.Drawing.XRect(margemEsquerda, yPoint, larguraUtil, 12), stringFormatCenter);
                yPoint += 14;

                gfx.DrawString($"Emissão: {DateTime.Now:dd/MM/yyyy HH:mm}", fonteCabecalho, PdfSharp.Drawing.XBrushes.Black,
                    new PdfSharp.Drawing.XRect(margemEsquerda, yPoint, larguraUtil, 12), stringFormatCenter);
                yPoint += 30;

                // IMAGEM DO GRÁFICO
                if (!string.IsNullOrEmpty(chartImage))
                {
                    try
                    {
                        // Strips the PNG data-URL prefix before decoding. A malformed string
                        // throws here and, like any failure in this block, only drops the chart.
                        byte[] chartBytes = Convert.FromBase64String(chartImage.Replace("data:image/png;base64,", ""));
                        string tempChartBasePath = System.IO.Path.GetTempFileName();
                        string tempChartPath = tempChartBasePath + ".png";
                        System.IO.File.WriteAllBytes(tempChartPath, chartBytes);

                        using (var chartImageXfmt = PdfSharp.Drawing.XImage.FromFile(tempChartPath))
                        {

                        // Dimensões do gráfico
                        double chartWidth = Math.Min(700, larguraUtil);
                        double chartHeight = 200;
                        // The chart is at most 700 points wide and centered horizontally. For
                        // example, with a useful width of 782 (an 842-point page), chartX = 30 +
                        // (782 - 700) / 2 = 71.
                        double chartX = margemEsquerda + (larguraUtil - chartWidth) / 2;

                        gfx.DrawImage(chartImageXfmt, chartX, yPoint, chartWidth, chartHeight);
                        // The cursor moves down 220 points only when the chart was drawn; if
                        // drawing fails, the table starts directly below the header lines.
                        yPoint += chartHeight + 20;
                        }

                        try { System.IO.File.Delete(tempChartPath); } catch { }
                        try { System.IO.File.Delete(tempChartBasePath); } catch { }
                    }
                    catch { }
                }

                // TABELA
                if (dados.Rows.Count > 0)
                {
                    int colunas = dados.Columns.Count;
                    double[] colunasLargura = new double[colunas];
                    double larguraTotal = larguraUtil;
                    // The first two columns get fixed widths of 70 and 120, and the remaining
                    // columns split what is left equally. For example, 782 useful points and 6
                    // columns give (782 - 190) / 4 = 148 points each. Index 1 is written
                    // unconditionally, so the table needs at least two columns.
                    colunasLargura[0] = 70;
                    colunasLargura[1] = 120;
                    double larguraRestante = larguraTotal - colunasLargura[0] - colunasLargura[1];
                    double larguraPorColuna = larguraRestante / (colunas - 2);
                    for (int i = 2; i < colunas; i++) colunasLargura[i] = larguraPorColuna;

                    double rowHeight = 18;
                    double cellPadding = 3;
                    double xPoint = margemEsquerda;

                    // Cabeçalho
                    var headerBrush = new PdfSharp.Drawing.XSolidBrush(PdfSharp.Drawing.XColor.FromArgb(220, 220, 220));
                    // Each header cell is drawn as a light-gray fill, then a gray border, then the
                    // column name left-aligned inside a 3-point padding. The fill comes first so
                    // it does not cover the border or the text.
                    for (int i = 0; i < colunas; i++)
                    {
                        gfx.DrawRectangle(headerBrush, xPoint, yPoint, colunasLargura[i], rowHeight);
                        gfx.DrawRectangle(PdfSharp.Drawing.XPens.Gray, xPoint, yPoint, colunasLargura[i], rowHeight);
                        gfx.DrawString(dados.Columns[i].ColumnName, fonteHeader, PdfSharp.Drawing.XBrushes.Black,
                            new PdfSharp.Drawing.XRect(xPoint + cellPadding, yPoint + cellPadding, colunasLargura[i] - 2 * cellPadding, rowHeight - 2 * cellPadding), stringFormatLeft);
                        xPoint += colunasLargura[i];
                    }
                    yPoint += rowHeight;

                    // Dados
                    foreach (System.Data.DataRow row in dados.Rows)
                    {
                        // Starts a new landscape A4 page when the next 18-point row would go past
                        // 60 points above the bottom edge. The cursor resets to 40, and the header
                        // row is not repeated on continuation pages.
                        if (yPoint + rowHeight > page.Height - 60)
                        {
                            page = document.AddPage();
                            page.Orientation = PdfSharp.PageOrientation.Landscape;
                            page.Size = PdfSharp.PageSize.A4;
                            gfx = PdfSharp.Drawing.XGraphics.FromPdfPage(page);
                            yPoint = 40;
                        }

                        xPoint = margemEsquerda;
                        for (int i = 0; i < colunas; i++)
                        {
                            string valor;
                            object valorObj = row[i];

                            // Cells are formatted by runtime type. Null or DBNull becomes empty,
                            // dates use dd/MM/yyyy, and decimal and double use N2, which gives two
                            // decimals with the current culture's separators (e.g. 1234.5 becomes
                            // 1,234.50 under en-US). Anything else uses ToString.
                            if (valorObj == DBNull.Value || valorObj == null)
                                valor = "";
                            else if (valorObj is DateTime dateTime)
                                valor = dateTime.ToString("dd/MM/yyyy");
                            else if (valorObj is decimal dec)
                                valor = dec.ToString("N2");
                            else if (valorObj is double dbl)
                                valor = dbl.ToString("N2");
                            else
                                valor = valorObj.ToString();

                            gfx.DrawRectangle(PdfSharp.Drawing.XPens.LightGray, xPoint, yPoint, colunasLargura[i], rowHeight);
                            // Columns 0 and 1 are left-aligned, and every later column is
                            // right-aligned.
                            var format = i > 1 ? stringFormatRight : stringFormatLeft;
                            gfx.DrawString(valor, fonteCabecalho, PdfSharp.Drawing.XBrushes.Black,
                                new PdfSharp.Drawing.XRect(xPoint + cellPadding, yPoint + cellPadding, colunasLargura[i] - 2 * cellPadding, rowHeight - 2 * cellPadding), format);
                            xPoint += colunasLargura[i];
                        }
                        yPoint += rowHeight;
                    }
                }
                else
                {
                    gfx.DrawString("Nenhum dado encontrado para o período selecionado.",
                        fonteCabecalho, PdfSharp.Drawing.XBrushes.Black,
                        new PdfSharp.Drawing.XRect(margemEsquerda, yPoint, larguraUtil, 15), stringFormatLeftCenter);
                }

                // DISCLAIMER
                if (!string.IsNullOrEmpty(disclaimer))
                {
                    // The disclaimer goes in a fixed 60-point box that starts 80 points above the
                    // bottom of the current, last page, regardless of where the table ended.
                    // XTextFormatter wraps it across lines inside that box.
                    yPoint = page.Height - 80;
                    var tf = new PdfSharp.Drawing.Layout.XTextFormatter(gfx);
                    tf.DrawString(disclaimer, fonteDisclaimer, PdfSharp.Drawing.XBrushes.Gray,
                        new PdfSharp.Drawing.XRect(margemEsquerda, yPoint, larguraUtil, 60), stringFormatDisclaimer);
                }

                using (System.IO.MemoryStream stream = new System.IO.MemoryStream())
                {
                    // Passing false keeps the MemoryStream open, so ToArray can read the bytes
                    // after saving.
                    document.Save(stream, false);
                    byte[] pdfBytes = stream.ToArray();
                    // Uses the same naming scheme as the Excel export, with a .pdf extension.
                    string fileName = $"EvolucaoPatrimonial_{carteiraModel.Nome.Replace(" ", "_")}_{DateTime.Now:yyyyMMdd_HHmmss}.pdf";
                    return File(pdfBytes, "application/pdf", fileName);
                }
            }
            catch (Exception ex)
            {
                // As in the Excel export, failures return text content rather than a file.
                return Content("Erro ao gerar PDF: " + ex.Message);
            }
        }

        /// <summary>
        /// Resolves the carteira by GUID, asks PosicaoNegocio for its last position day, and
        /// returns that day as yyyy-MM-dd under "res". There is no try/catch, so exceptions from
        /// the lookup or the query propagate to MVC's error handling.
        /// </summary>
        [HttpPost]
        public JsonResult ConsultaUltimoDiaPosicao(string idCarteira)
        {
            var idCart = new CarteiraNegocio().ConsultaCarteiraPorGuidCompleto(idCarteira).Id;
            var res = new PosicaoNegocio().ConsultaUltimoDiaPosicao(idCart);
            return Json(new {res = res.ToString("yyyy-MM-dd")});
        }
    }
}
