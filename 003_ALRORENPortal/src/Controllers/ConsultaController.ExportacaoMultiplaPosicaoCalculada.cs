/*
 * Turns lists of records into Excel (xlsx) downloads, and serves the screens that query calculated
 * positions, historical PDD changes and Baixados positions. Each export action builds one NPOI
 * workbook in memory and adds one sheet for each DTO whose Data is not empty, in parameter order.
 * It fills each sheet by reading the properties named in Columns through reflection, then returns
 * the bytes as a file. The query actions delegate to PosicaoNegocio and CarteiraNegocio. For users
 * for whom UsuarioSat() is false, they restrict wallets to those UsuarioCarteiraNegocio lists for
 * the current user. The 50000-row limit is shared by the count check and the grid query.
 */
using Atlas.Rec.Utils;
using ALROREN.Model;
using ALROREN.Model.ViewModel;
using EvraTix;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Web;
using System.Web.Mvc;
using System.Web.UI.WebControls;
using Microsoft.Reporting.WebForms;
using System.Data;
using System.Security.Claims;
using System.IO;
using ALROREN.Model.BaseConsultas;
using ALROREN.Model.BaseConsultas.RetornoSantander;
using Newtonsoft.Json;
using ALROREN.Model.Exportacao;

namespace ALROREN.Portal.Controllers
{
    public partial class ConsultaController : BaseController
    {
        /// <summary>
        /// Builds a workbook with up to two sheets, from detalhes and then detalhesTipoU, and sends
        /// it as an xlsx file. A DTO whose Data is empty adds no sheet, so with both empty the
        /// workbook is written with no sheets at all. Data must not be null, because Any() is
        /// called on it directly.
        /// </summary>
        public FileResult ExportarMultiplos(ExportacaoMultiplasDTO<RetornoItauConsulta> detalhes, ExportacaoMultiplasDTO<RetornoItauTipoUConsulta> detalhesTipoU)
        {
            // The stream is declared outside the try so that its bytes can still be read after the
            // workbook is written and the stream is closed.
            MemoryStream ms = new MemoryStream();

            try
            {
                var xssFWorkbook = new XSSFWorkbook();

                // An empty list skips the sheet entirely, so no sheet holding only headers is ever
                // produced.
                if (detalhes.Data.Any())
                {
                    // The two DTOs need different SheetName values, since NPOI rejects a sheet
                    // whose name is already in the workbook.
                    ISheet sheet = xssFWorkbook.CreateSheet(detalhes.SheetName);
                    // Row 0 holds the headers; record i goes to row i + 1 in the loop below.
                    IRow row = sheet.CreateRow(0);

                    // The loop is bounded by Columns, not Headers, so Headers needs at least as
                    // many entries as Columns or the indexing throws; extra headers are ignored.
                    for (int i = 0; i < detalhes.Columns.Length; i++)
                    {
                        ICell cell = row.CreateCell(i);
                        cell.SetCellValue(detalhes.Headers[i]);                        
                    }

                    for (int i = 0; i < detalhes.Data.Count; i++)
                    {
                        // The row is created before the null check, so a null record still leaves
                        // an empty row and later records keep their positions. Example: a Data
                        // list of three items with the second one null fills rows 1 and 3 and
                        // leaves row 2 blank.
                        var row1 = sheet.CreateRow(i + 1);

                        for (int j = 0; j < detalhes.Columns.Length; j++)
                        {
                            if (detalhes.Data[i] != null)
                            {
                                object val = null;
                                // Each column name is looked up as a public property on the
                                // record's runtime type. A name with no matching property makes
                                // GetProperty return null, and the GetValue call then throws and
                                // aborts the whole export.
                                val = detalhes.Data[i].GetType().GetProperty(detalhes.Columns[j]).GetValue(detalhes.Data[i], null);
                                // A null value gets no cell at all, so the spreadsheet shows a
                                // blank. Every other value is stored as text from ToString(), so
                                // numbers and dates land as strings formatted by the current
                                // culture, not as numeric cells.
                                if (val != null)
                                {
                                    var cell = row1.CreateCell(j);
                                    cell.SetCellValue(val.ToString());
                                }
                            }
                        }
                    }
                    // Auto-sizing runs only after all rows are filled, so the widths account for
                    // the data and not just the header.
                    for (int i = 0; i < detalhes.Columns.Length; i++)
                    {
                        sheet.AutoSizeColumn(i);
                    }
                }

                // The second sheet follows the same steps. It is created after the first one, so
                // it appears second when both lists have data and first when detalhes is empty.
                if (detalhesTipoU.Data.Any())
                {
                    ISheet sheetU = xssFWorkbook.CreateSheet(detalhesTipoU.SheetName);
                    IRow rowU = sheetU.CreateRow(0);

                    for (int i = 0; i < detalhesTipoU.Columns.Length; i++)
                    {
                        ICell cell = rowU.CreateCell(i);
                        cell.SetCellValue(detalhesTipoU.Headers[i]);                        
                    }

                    for (int i = 0; i < detalhesTipoU.Data.Count; i++)
                    {
                        var row1 = sheetU.CreateRow(i + 1);

                        for (int j = 0; j < detalhesTipoU.Columns.Length; j++)
                        {
                            if (detalhesTipoU.Data[i] != null)
                            {
                                object val = null;
                                val = detalhesTipoU.Data[i].GetType().GetProperty(detalhesTipoU.Columns[j]).GetValue(detalhesTipoU.Data[i], null);
                                if (val != null)
                                {
                                    var cell = row1.CreateCell(j);
                                    cell.SetCellValue(val.ToString());
                                }
                            }
                        }
                    }
                    for (int i = 0; i < detalhesTipoU.Columns.Length; i++)
                    {
                        sheetU.AutoSizeColumn(i);
                    }
                }

                // Write serializes the xlsx package into ms and Close then releases the stream.
                // MemoryStream.ToArray still returns the contents of a closed stream, and the
                // return below relies on that.
                xssFWorkbook.Write(ms);
                ms.Close();
            }
            catch (Exception ex)
            {
                // The message goes only to the console. The bare throw rethrows the original
                // exception with its stack trace intact, so the caller gets the failure instead of
                // an empty file.
                Console.WriteLine(ex.Message);
                throw;
            }

            // This is the standard MIME type for an xlsx workbook. No download file name is passed
            // to File, so the response carries only the bytes and the type.
            var contentType = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";
            return File(ms.ToArray(), contentType);
        }

        /// <summary>
        /// Builds the same workbook layout as ExportarMultiplos for its own two record types: the
        /// main sheet first, then the TipoU sheet, each added only when its Data has items.
        /// </summary>
        public FileResult ExportarMultiplosSantander(ExportacaoMultiplasDTO<RetornoSantanderConsulta> detalhes, ExportacaoMultiplasDTO<RetornoSantanderTipoUConsulta> detalhesTipoU)
        {
            MemoryStream ms = new MemoryStream();

            try
            {
                var xssFWorkbook = new XSSFWorkbook();

                if (detalhes.Data.Any())
                {
                    ISheet sheet = xssFWorkbook.CreateSheet(detalhes.SheetName);
                    IRow row = sheet.CreateRow(0);

                    for (int i = 0; i < detalhes.Columns.Length; i++)
                    {
                        ICell cell = row.CreateCell(i);
                        cell.SetCellValue(detalhes.Headers[i]);                        
                    }

                    for (int i = 0; i < detalhes.Data.Count; i++)
                    {
                        var row1 = sheet.CreateRow(i + 1);

                        for (int j = 0; j < detalhes.Columns.Length; j++)
                        {
                            if (detalhes.Data[i] != null)
                            {
                                object val = null;
                                // A Columns entry must name a property that exists on the runtime
                                // type of every record in the list; a record type that lacks it
                                // fails the lookup.
                                val = detalhes.Data[i].GetType().GetProperty(detalhes.Columns[j]).GetValue(detalhes.Data[i], null);
                                if (val != null)
                                {
                                    var cell = row1.CreateCell(j);
                                    cell.SetCellValue(val.ToString());
                                }
                            }
                        }
                    }

                    for (int i = 0; i < detalhes.Columns.Length; i++)
                    {
                        sheet.AutoSizeColumn(i);
                    }
                }

                // Because the first sheet is optional, the TipoU sheet can end up as the only
                // sheet in the file.
                if (detalhesTipoU.Data.Any())
                {
                    ISheet sheetU = xssFWorkbook.CreateSheet(detalhesTipoU.SheetName);
                    IRow rowU = sheetU.CreateRow(0);

                    for (int i = 0; i < detalhesTipoU.Columns.Length; i++)
                    {
                        ICell cell = rowU.CreateCell(i);
                        cell.SetCellValue(detalhesTipoU.Headers[i]);                        
                    }

                    for (int i = 0; i < detalhesTipoU.Data.Count; i++)
                    {
                        var row1 = sheetU.CreateRow(i + 1);

                        for (int j = 0; j < detalhesTipoU.Columns.Length; j++)
                        {
                            if (detalhesTipoU.Data[i] != null)
                            {
                                object val = null;
                                val = detalhesTipoU.Data[i].GetType().GetProperty(detalhesTipoU.Columns[j]).GetValue(detalhesTipoU.Data[i], null);
                                if (val != null)
                                {
                                    var cell = row1.CreateCell(j);
                                    cell.SetCellValue(val.ToString());
                                }
                            }
                        }
                    }
                    
                    for (int i = 0; i < detalhesTipoU.Columns.Length; i++)
                    {
                        sheetU.AutoSizeColumn(i);
                    }
                }

                // The stream is written and closed inside the try, so a serialization error is
                // logged and rethrown before any response is built.
                xssFWorkbook.Write(ms);
                ms.Close();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                throw;
            }

            var contentType = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";
            return File(ms.ToArray(), contentType);
        }

        /// <summary>
        /// Extends the same pattern to four DTOs and produces up to four sheets in parameter order:
        /// detalhes, then TipoQ, TipoR and TipoS. Each one is skipped when its Data is empty, so
        /// sheet positions in the file shift when an earlier list is empty. All four SheetName
        /// values must differ.
        /// </summary>
        public FileResult ExportarMultiplosElvolix(ExportacaoMultiplasDTO<RemessaElvolixConsulta> detalhes, ExportacaoMultiplasDTO<RemessaElvolixTipoQConsulta> detalhesTipoQ, ExportacaoMultiplasDTO<RemessaElvolixTipoRConsulta> detalhesTipoR, ExportacaoMultiplasDTO<RemessaElvolixTipoSConsulta> detalhesTipoS)
        {
            MemoryStream ms = new MemoryStream();

            try
            {
                var xssFWorkbook = new XSSFWorkbook();

                if (detalhes.Data.Any())
                {
                    ISheet sheet = xssFWorkbook.CreateSheet(detalhes.SheetName);
                    IRow row = sheet.CreateRow(0);

                    for (int i = 0; i < detalhes.Columns.Length; i++)
                    {
                        ICell cell = row.CreateCell(i);
                        cell.SetCellValue(detalhes.Headers[i]);                        
                    }

                    for (int i = 0; i < detalhes.Data.Count; i++)
                    {
                        var row1 = sheet.CreateRow(i + 1);

                        for (int j = 0; j < detalhes.Columns.Length; j++)
                        {
                            if (detalhes.Data[i] != null)
                            {
                                object val = null;
                                // A property that holds a collection or nested object is written
                                // as its ToString() text, not expanded into columns.
                                val = detalhes.Data[i].GetType().GetProperty(detalhes.Columns[j]).GetValue(detalhes.Data[i], null);
                                if (val != null)
                                {
                                    var cell = row1.CreateCell(j);
                                    cell.SetCellValue(val.ToString());
                                }
                            }
                        }
                    }

                    for (int i = 0; i < detalhes.Columns.Length; i++)
                    {
                        sheet.AutoSizeColumn(i);
                    }
                }

                // The TipoQ sheet starts its own row numbering at 0, independent of the rows
                // written on the first sheet.
                if (detalhesTipoQ.Data.Any())
                {
                    ISheet sheetQ = xssFWorkbook.CreateSheet(detalhesTipoQ.SheetName);
                    IRow rowQ = sheetQ.CreateRow(0);

                    for (int i = 0; i < detalhesTipoQ.Columns.Length; i++)
                    {
                        ICell cell = rowQ.CreateCell(i);
                        cell.SetCellValue(detalhesTipoQ.Headers[i]);                        
                    }

                    for (int i = 0; i < detalhesTipoQ.Data.Count; i++)
                    {
                        var row1 = sheetQ.CreateRow(i + 1);

                        for (int j = 0; j < detalhesTipoQ.Columns.Length; j++)
                        {
                            if (detalhesTipoQ.Data[i] != null)
                            {
                                object val = null;
                                val = detalhesTipoQ.Data[i].GetType().GetProperty(detalhesTipoQ.Columns[j]).GetValue(detalhesTipoQ.Data[i], null);
                                if (val != null)
                                {
                                    var cell = row1.CreateCell(j);
                                    cell.SetCellValue(val.ToString());
                                }
                            }
                        }
                    }

                    for (int i = 0; i < detalhesTipoQ.Columns.Length; i++)
                    {
                        sheetQ.AutoSizeColumn(i);
                    }
                }

                // The TipoR sheet is built exactly like the others and depends only on its own
                // DTO.
                if (detalhesTipoR.Data.Any())
                {
                    ISheet sheetR = xssFWorkbook.CreateSheet(detalhesTipoR.SheetName);
                    IRow rowR = sheetR.CreateRow(0);

                    for (int i = 0; i < detalhesTipoR.Columns.Length; i++)
                    {
                        ICell cell = rowR.CreateCell(i);
                        cell.SetCellValue(detalhesTipoR.Headers[i]);                        
                    }

                    for (int i = 0; i < detalhesTipoR.Data.Count; i++)
                    {
                        var row1 = sheetR.CreateRow(i + 1);

                        for (int j = 0; j < detalhesTipoR.Columns.Length; j++)
                        {
                            if (detalhesTipoR.Data[i] != null)
                            {
                                object val = null;
                                val = detalhesTipoR.Data[i].GetType().GetProperty(detalhesTipoR.Columns[j]).GetValue(detalhesTipoR.Data[i], null);
                                if (val != null)
                                {
                                    var cell = row1.CreateCell(j);
                                    cell.SetCellValue(val.ToString());
                                }
                            }
                        }
                    }
                    for (int i = 0; i < detalhesTipoR.Columns.Length; i++)
                    {
                        sheetR.AutoSizeColumn(i);
                    }
                }

                // The TipoS sheet is last, so it is the final tab whenever it has data.
                if (detalhesTipoS.Data.Any())
                {
                    ISheet sheetS = xssFWorkbook.CreateSheet(detalhesTipoS.SheetName);
                    IRow rowS = sheetS.CreateRow(0);

                    for (int i = 0; i < detalhesTipoS.Columns.Length; i++)
                    {
                        ICell cell = rowS.CreateCell(i);
                        cell.SetCellValue(detalhesTipoS.Headers[i]);                        
                    }

                    for (int i = 0; i < detalhesTipoS.Data.Count; i++)
                    {
                        var row1 = sheetS.CreateRow(i + 1);

                        for (int j = 0; j < detalhesTipoS.Columns.Length; j++)
                        {
                            if (detalhesTipoS.Data[i] != null)
                            {
                                object val = null;
                                val = detalhesTipoS.Data[i].GetType().GetProperty(detalhesTipoS.Columns[j]).GetValue(detalhesTipoS.Data[i], null);
                                if (val != null)
                                {
                                    var cell = row1.CreateCell(j);
                                    cell.SetCellValue(val.ToString());
                                }
                            }
                        }
                    }
                    for (int i = 0; i < detalhesTipoS.Columns.Length; i++)
                    {
                        sheetS.AutoSizeColumn(i);
                    }
                }

                // Every sheet is complete before Write runs; nothing is streamed to the client
                // while the sheets are being built.
                xssFWorkbook.Write(ms);
                ms.Close();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                throw;
            }

            var contentType = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";
            return File(ms.ToArray(), contentType);
        }

        #region Posicao Calculada

        [RecAuthorize("ConsultaDadosCalculados", PermissionType.Visualizacao)]
        public ActionResult PosicaoCalculada()
        {

            // The opening page starts with an empty result list and the server's current date from
            // DateTime.Now.
            var filtro = new FiltroDadosCalculadosModel()
            {
                Dados = new List<DadosPosicaoCalculadaVM>(),
                Data = DateTime.Now
            };
            using (var negocio = new CarteiraNegocio())
            {
                filtro.Carteiras = negocio.ListarCarteirasCombo();
                // Users for whom UsuarioSat() is false see only the wallets linked to their user
                // id; other users see the full combo list.
                if (!UsuarioSat())
                {
                    var carteiras = new UsuarioCarteiraNegocio().ConsultaCarteirasUsuario(GetUsuario().Id);
                    filtro.Carteiras = filtro.Carteiras.Where(x => carteiras.Contains(x.Id)).ToList();
                }
                // Sorting by Nome happens after the filter, so both kinds of user get the list in
                // name order.
                filtro.Carteiras = filtro.Carteiras.OrderBy(x => x.Nome).ToList();


                // The export column list reaches the view through ViewBag, not through the model.
                ViewBag.ColunasExportacao = ColunasExportacao();
            }
            if (UsuarioSat())
                return View(filtro);
            else
                return View(filtro);
        }

        [HttpPost]
        public JsonResult ConsultaUltimoDiaPosicao(int idCarteira)
        {
            var ultimoDiaPosicao = new PosicaoNegocio().ConsultaUltimoDiaPosicao(idCarteira);
            // The date is sent as a dashed year-month-day string, a form that HTML date inputs
            // accept directly.
            return Json(new { data = ultimoDiaPosicao.ToString("yyyy-MM-dd") });
        }

        [HttpPost]
        public JsonResult ConsultaExistePosicao(int idCarteira, DateTime data)
        {
            var existeDataSelecionada = new PosicaoNegocio().ConsultaExistePosicao(idCarteira, data);
            // The answer is the string SIM or NAO rather than a JSON boolean, so client code has
            // to compare text.
            return Json(new { existePosicao = existeDataSelecionada ? "SIM" : "NAO" });
        }

        [RecAuthorize("ConsultaDadosCalculados", PermissionType.Visualizacao)]
        [HttpPost]
        public ActionResult ConsultaDadosPosicaoCalculada(FiltroDadosCalculadosModel filtro)
        {
            // ViewBag.Insert tells the grid whether the user also holds insert permission on this
            // feature; the attribute above checks only view permission.
            ViewBag.Insert = Acesso.AcessoLiberado("ConsultaDadosCalculados", PermissionType.Insercao);
            ViewBag.UsuarioExterno = IsUsuarioExterno();
            // When IdCarteira is 0 or is not among the user's wallets, Dados comes back unset, so
            // the grid partial receives null.
            var retorno = ConsultaInfoCalculada(filtro);
            return PartialView("GridPosicaoCalculada", retorno.Dados);
        }

        [HttpPost]
        public JsonResult ConsultaQuantidadeDadosPosicao(FiltroDadosCalculadosModel filtro)
        {
            // demora is true only above 50000 rows, the same limit at which ConsultaInfoCalculada
            // caps the grid. For example, 50000 rows gives false and 50001 gives true.
            return Json(new { demora = ObtemQuantidadeDadosPosicao(filtro) > 50000 });
        }

        [RecAuthorize("ConsultaDadosCalculados", PermissionType.Visualizacao)]
        [HttpPost]
        public ActionResult PosicaoCalculada(FiltroDadosCalculadosModel filtro)
        {
            var retorno = ConsultaInfoCalculada(filtro);
            // ConsultaInfoCalculada returns a new model without the filter date, so the date is
            // copied back here for the view.
            retorno.Data = filtro.Data;
            return View(retorno);
        }

        private int ObtemQuantidadeDadosPosicao(FiltroDadosCalculadosModel filtro)
        {
            var posicaoNegocio = new PosicaoNegocio();
            var posicaoQtdTotal = posicaoNegocio.ConsultarPosicaoQtdTotal(filtro);
            // Only the first element's TotalRegistros is read, and an empty result counts as 0.
            if (!posicaoQtdTotal.Any())
                return 0;
            return posicaoQtdTotal.FirstOrDefault().TotalRegistros;
        }

        private List<object> ConsultaInfoCalculadaCsv(FiltroDadosCalculadosModel filtro, string selecionados, ref int ultimoId)
        {
            var posicaoNegocio = new PosicaoNegocio();
            // Asks for up to 1000000 rows limited to the selected columns. ultimoId is passed by
            // reference, so any value the business layer writes to it reaches the caller.
            return posicaoNegocio.ConsultarPosicaoCalculadaDiariaCsv(filtro, 1000000, selecionados, ref ultimoId);
        }

        private FiltroDadosCalculadosModel ConsultaInfoCalculada(FiltroDadosCalculadosModel filtro)
        {
            var posicaoNegocio = new PosicaoNegocio();
            var retorno = new FiltroDadosCalculadosModel();

            // For a user for whom UsuarioSat() is false, a wallet outside their assigned list is
            // reset to 0. This changes the caller's filtro object too and sends the query into the
            // else branch.
            if (filtro.IdCarteira != 0 && !UsuarioSat() && !new UsuarioCarteiraNegocio().ConsultaCarteirasUsuario(GetUsuario().Id).Contains(filtro.IdCarteira))
                filtro.IdCarteira = 0;

            if (filtro.IdCarteira != 0)
            {
                var dadosCarteira = new CarteiraNegocio().GetCarteiraById(filtro.IdCarteira);
                var posicaoQtdTotal = posicaoNegocio.ConsultarPosicaoQtdTotal(filtro);
                int qtdRetorno = 0;
                // The fetch size is the total count capped at 50000. A total of 120000 requests
                // 50000 rows, a total of 300 requests 300, and an empty count result requests 0.
                if (posicaoQtdTotal.Any())
                {
                    var total = posicaoQtdTotal.FirstOrDefault().TotalRegistros;
                    qtdRetorno = total;
                    if (total > 50000)
                        qtdRetorno = 50000;
                }
                var dados = posicaoNegocio.ConsultarPosicaoCalculada(filtro, qtdRetorno);
                List<DadosPosicaoCalculadaVM> retornoVm = new List<DadosPosicaoCalculadaVM>();
                foreach (var info in dados)
                {
                    // Every row is mapped with the single wallet record fetched above, so the
                    // wallet is looked up once per query, not once per row.
                    retornoVm.Add(new DadosPosicaoCalculadaVM().Factory(info, dadosCarteira));
                }
                retorno.Dados = retornoVm;
            }
            else
                retorno.Carteiras = new List<CarteiraModel>();

            // The wallet list is rebuilt on every call and replaces the empty list set in the else
            // branch. It uses the same per-user filter as the GET action but does not sort by
            // Nome.
            using (var negocio = new CarteiraNegocio())
            {
                retorno.Carteiras = negocio.ListarCarteirasCombo();
                if (!UsuarioSat())
                {
                    var carteiras = new UsuarioCarteiraNegocio().ConsultaCarteirasUsuario(GetUsuario().Id);
                    retorno.Carteiras = retorno.Carteiras.Where(x => carteiras.Contains(x.Id)).ToList();
                }
            }

            return retorno;
        }

        #endregion

        #region PDD Histórica

        [RecAuthorize("ConsultaPDDHistorica", PermissionType.Visualizacao)]
        public ActionResult PddHistorica()
        {
            var filtro = new FiltroHistoricoPddTitulosAlteradosModel();

            using (var negocio = new CarteiraNegocio())
            {
                // This screen lists wallets from ListarCarteirasFilhas rather than the combo list,
                // then applies the same per-user filter.
                filtro.Carteiras = negocio.ListarCarteirasFilhas();
                if (!UsuarioSat())
                {
                    var carteiras = new UsuarioCarteiraNegocio().ConsultaCarteirasUsuario(GetUsuario().Id);
                    filtro.Carteiras = filtro.Carteiras.Where(x => carteiras.Contains(x.Id)).ToList();
                }
            }
            return View(filtro);
        }

        [RecAuthorize("ConsultaPDDHistorica", PermissionType.Visualizacao)]
        [HttpPost]
        public ActionResult ConsultaPddHistorica(FiltroHistoricoPddTitulosAlteradosModel filtro)
        {
            // The filter goes straight to the business layer, and the GridPddHistorica partial
            // renders the result.
            var retorno = new PosicaoNegocio().ConsultarHistoricoPddTitulosAlterados(filtro);
            return PartialView("GridPddHistorica", retorno);
        }

        #endregion

        #region Posicao Calculada Baixados

        [RecAuthorize("ConsultaDadosCalculados", PermissionType.Visualizacao)]
        [HttpPost]
        public ActionResult ConsultaDadosPosicaoBaixados(FiltroDadosCalculadosModel filtro)
        {
            // The grid gets the same insert-permission flag as the calculated-position grid.
            ViewBag.Insert = Acesso.AcessoLiberado("ConsultaDadosCalculados", PermissionType.Insercao);
            var retorno = ConsultaInfoCalculadaBaixados(filtro);
            return PartialView("GridPosicaoCalculadaBaixados", retorno);
        }

        private List<DadosPosicaoCalculadaBaixadaVM> ConsultaInfoCalculadaBaixados(FiltroDadosCalculadosModel filtro)
        {
            // There is no special case for IdCarteira 0 here: a user for whom UsuarioSat() is
            // false gets an empty list unless the id is among their wallets. Returning an empty
            // list rather than null keeps the partial's model non-null.
            if (!UsuarioSat() && !new UsuarioCarteiraNegocio().ConsultaCarteirasUsuario(GetUsuario().Id).Contains(filtro.IdCarteira))
                return new List<DadosPosicaoCalculadaBaixadaVM>();
            var posicaoNegocio = new PosicaoNegocio();
            var dadosCarteira = new CarteiraNegocio().GetCarteiraById(filtro.IdCarteira);
            // The second argument is passed as 0 here, unlike the capped count that the
            // ConsultaInfoCalculada query uses.
            var dados = posicaoNegocio.ConsultarPosicaoCalculadaBaixados(filtro, 0);

            // Each row is mapped with the one wallet record fetched above, and ToList builds the
            // whole list before it is returned to the action.
            return dados.Select(info => new DadosPosicaoCalculadaBaixadaVM().Factory(info, dadosCarteira)).ToList();
        }

        #endregion

    }


}
