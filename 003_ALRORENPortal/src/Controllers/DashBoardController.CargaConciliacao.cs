/*
 * Imports reconciliation records (ConciliacaoModel) for a selected portfolio, either from an
 * uploaded file or from the Rec API, and saves them in one batch. CargaArquivos chooses an
 * importer from model.Modelo. Each importer reads a semicolon-separated text file or the first
 * sheet of an .xlsx workbook through NPOI, or calls the remote service. It turns each data row
 * into a ConciliacaoModel with a new Guid and appends it to a list that the caller owns. Only
 * after the importer returns without throwing is that list passed to
 * ConciliacaoNegocio.CriarLista. An exception in any row therefore ends the import before anything
 * from that upload is handed over for saving, and the failure is reported as JSON with type false.
 */
using Atlas.Rec.ExternalServices.RecApi;
using Atlas.Rec.Utils.Utils;
using ALROREN.Model;
using ALROREN.Model.ViewModel;
using EvraTix;
using ALROREN.Portal.Models;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Mvc;
using System.Web.Services;

namespace ALROREN.Portal.Controllers
{
    public partial class DashBoardController : BaseController
    {

        /// <summary>
        /// Posted upload action that returns JSON shaped as { type, text }. ValidateInput(false)
        /// turns off ASP.NET request validation for the posted fields. The type flag is true only
        /// when the import reached the success message.
        /// </summary>
        [HttpPost]
        [ValidateInput(false)]
        public JsonResult CargaArquivos([Bind] CargaVM model)
        {
            // Holds the message sent back to the user. The type flag at the end is worked out by
            // comparing this text with the success string, so the text assigned after CriarLista
            // and the comparison in the final return must stay identical.
            string retorno;
            // Only "RecContra" may be posted without a file, because it fetches its rows from the
            // API. Every other Modelo, including an unknown one, needs model.Arquivo to be set.
            if (model.Arquivo == null && (model.Modelo != "RecContra"))
                return Json(new { type = false, text = "Informe um arquivo para Conciliar!" });

            // One accumulator is shared by every importer and persisted in a single CriarLista
            // call, so the rows of one upload are sent together.
            List<ConciliacaoModel> list = new List<ConciliacaoModel>();

            try
            {
                // An unrecognised Modelo falls to default with the list still empty. CriarLista is
                // then called with no rows and the action still reports success.
                switch (model.Modelo)
                {
                    case "Ralrotro":
                        // The choice between the CSV and Excel readers rests on the content type
                        // the browser sent. Anything other than exactly "text/csv" is opened as an
                        // .xlsx workbook.
                        if (model.Arquivo.ContentType == "text/csv")
                        {
                            ImportRalrotro(model, list);
                        }
                        else
                        {
                            ImportRalrotroExcel(model, list);
                        }
                        break;
                    case "Ralrotro-V2":
                        ImportRalrotroV2(model, list);
                        break;
                    case "Elnodor":
                        ImportElnodor(model, list);
                        break;
                    case "RecContra":
                        // ImportRecAPI returns a ready JsonResult when something fails and null
                        // when it succeeds. Returning that result here skips CriarLista and the
                        // success message.
                        var erroRecApi = ImportRecAPI(model, list);
                        if (erroRecApi != null)
                            return erroRecApi;
                        break;
                    case "Rec":
                        ImportRec(model, list);
                        break;
                    case "RecSimples":
                        ImportRecSimples(model, list);
                        break;
                    default:
                        break;
                }

                // This is reached only when the chosen importer finished without an exception. The
                // business object is disposed as soon as the batch is handed over.
                using (var cnegocio = new ConciliacaoNegocio())
                {
                    cnegocio.CriarLista(list);
                }
                retorno = $"Importação concluída com sucesso.";
            }
            catch (Exception ex)
            {
                AddModelError(ex.Message, ex, false);
                retorno = $"Error: {ex.Message}";
                // Only the exception two levels down is appended, and as its full ToString. A
                // single-level InnerException adds nothing to the message.
                retorno += ex.InnerException?.InnerException != null ? $" - Inner: {ex.InnerException?.InnerException?.ToString()}" : "";
            }

            return Json(new { type = retorno == "Importação concluída com sucesso.", text = retorno  });
        }
        #region IMPORTAÇÃO

        /// <summary>
        /// Reads the whole text upload, splits it into lines, drops blank ones and skips the first
        /// remaining line as a header. It splits every other line on ';' and maps chosen columns
        /// into the list. Each data line must have at least 28 fields, because index 27 is read. A
        /// shorter line throws ArgumentOutOfRangeException, which the action reports as an error.
        /// </summary>
        private void ImportRalrotro(CargaVM model, List<ConciliacaoModel> list)
        {
            using (var reader = new StreamReader(model.Arquivo.InputStream))
            {
                var textInput = new StringBuilder();
                textInput.Append(reader.ReadToEnd());

                var rows = textInput.ToString();

                // Lines are first split on CRLF. For example, "h\r\na\r\n" gives ["h", "a", ""]. A
                // file with bare LF endings produces a single element, so the next step splits it
                // again on "\n".
                var result = rows.Split(new string[1] { "\r\n" }, StringSplitOptions.None).ToList();

                if (result.Count() == 1)
                    result = rows.Split(new string[1] { "\n" }, StringSplitOptions.None).ToList();

                // Removes empty entries, such as the trailing one left by a final line break, so
                // they are neither counted as the header nor parsed.
                result = result.Where(x => x.Length > 0 && !string.IsNullOrEmpty(x)).ToList();

                // Counter used only to skip the first non-empty line, which is treated as the
                // column header.
                var i = 1;

                foreach (var row in result)
                {
                    if (i == 1)
                    {
                        i++;
                        continue;
                    }

                    // Fields are split on every ';' with no quote handling. The column indexes
                    // below therefore assume no field itself contains a semicolon.
                    var arrayRow = row.Split(';').ToList();

                    // Every index read here must exist in the row, even for values that never
                    // reach the model. Column 17 is read twice, once as the reference date and
                    // once under the duplicate name.
                    var _tipoTitulo = arrayRow[0] == null ? "" : arrayRow[0];
                    var _controle = arrayRow[1] == null ? "" : arrayRow[1];
                    var _dataReferencia = arrayRow[17] == null ? "" : arrayRow[17];
                    var _coluna3 = arrayRow[3] == null ? "" : arrayRow[3];
                    var _coluna4 = arrayRow[4] == null ? "" : arrayRow[4];
                    var _nomeCedente = arrayRow[5] == null ? "" : arrayRow[5];
                    var _cnpjCedente = arrayRow[6] == null ? "" : arrayRow[6];
                    var _nomeSacado = arrayRow[7] == null ? "" : arrayRow[7];
                    var _cnpjSacado = arrayRow[8] == null ? "" : arrayRow[8];
                    var _seuNumero = arrayRow[9] == null ? "" : arrayRow[9];
                    var _numeroDocumento = arrayRow[10] == null ? "" : arrayRow[10];
                    var _tipoEmElnodor = arrayRow[11] == null ? "" : arrayRow[11];
                    var _valorNominal = arrayRow[12] == null ? "" : arrayRow[12];
                    var _valorPresente = arrayRow[13] == null ? "" : arrayRow[13];
                    var _valorLiquido = arrayRow[14] == null ? "" : arrayRow[14];
                    var _valorPDD = arrayRow[15] == null ? "" : arrayRow[15];
                    var _contaCorrente = arrayRow[16] == null ? "" : arrayRow[16];
                    var _dataReferenciaDuplicada = arrayRow[17] == null ? "" : arrayRow[17];
                    var _dataEmissao = arrayRow[18] == null ? "" : arrayRow[18];
                    var _dataOcorrencia = arrayRow[19] == null ? "" : arrayRow[19];
                    var _dataPrevisao = arrayRow[20] == null ? "" : arrayRow[20];
                    var _dataRealizacao = arrayRow[21] == null ? "" : arrayRow[21];
                    var _dataVencimento = arrayRow[22] == null ? "" : arrayRow[22];
                    var _dataVencimentoOriginal = arrayRow[23] == null ? "" : arrayRow[23];
                    var _coluna24 = arrayRow[24] == null ? "" : arrayRow[24];
                    var _coluna25 = arrayRow[25] == null ? "" : arrayRow[25];
                    var _taxaCessao = arrayRow[26] == null ? "" : arrayRow[26];
                    var _coluna27 = arrayRow[27] == null ? "" : arrayRow[27];

                    // Quotes are stripped with LimparAspas and the text is parsed with the current
                    // culture. If parsing fails, the out value stays 0, so a malformed amount is
                    // stored as 0 and does not stop the import.
                    decimal.TryParse(_valorNominal.LimparAspas(), out var _valorNominalConvert);
                    decimal.TryParse(_valorPresente.LimparAspas(), out var _valorPresenteConvert);
                    decimal.TryParse(_taxaCessao.LimparAspas(), out var _taxaCessaoConvert);
                    decimal.TryParse(_valorPDD.LimparAspas(), out var _valorPDDConvert);

                    // Convert.ToDateTime parses with the current culture and throws
                    // FormatException for text it cannot read, empty text included. One bad date
                    // cell therefore aborts the whole upload.
                    var dataEmissao = Convert.ToDateTime(_dataEmissao);
                    var dataOcorrencia = Convert.ToDateTime(_dataOcorrencia);
                    var dataRealizacao = Convert.ToDateTime(_dataRealizacao);
                    var dataReferencia = Convert.ToDateTime(_dataReferencia);

                    // Mapping for this layout: Data comes from column 17, TipoTitulo from column
                    // 11, DataVencimento from the occurrence date in column 19 and DataAquisicao
                    // from the realisation date in column 21.
                    var result_conciliacao = new ConciliacaoModel
                    {
                        Guid = Guid.NewGuid(),
                        IdCarteira = model.IdCarteira,
                        Data = dataReferencia,
                        TipoTitulo = _tipoEmElnodor,
                        NumeroDocumento = _numeroDocumento,
                        CNPJCedente = _cnpjCedente,
                        NomeCedente = _nomeCedente,
                        CNPJSacado = _cnpjSacado,
                        NomeSacado = _nomeSacado,
                        ValorNominal = _valorNominalConvert,
                        ValorPDD = _valorPDDConvert,
                        ValorPresente = _valorPresenteConvert,
                        TaxaCessao = _taxaCessaoConvert,
                        DataVencimento = dataOcorrencia,
                        DataAquisicao = dataRealizacao,
                        SeuNumero = _seuNumero
                    };
                    list.Add(result_conciliacao);
                }
            }
        }


        /// <summary>
        /// Second text layout. It reads line by line instead of loading the whole stream, and it is
        /// used for this Modelo whatever content type was sent. Each data line must have at least
        /// 28 ';' fields, because index 27 is read.
        /// </summary>
        private void ImportRalrotroV2(CargaVM model, List<ConciliacaoModel> list)
        {
            using (var reader = new StreamReader(model.Arquivo.InputStream))
            {
                var rows = "";
                int i = 0;
                while ((rows = reader.ReadLine()) != null)
                {

                    // The counter i is incremented for every physical line, blank ones included,
                    // so only the very first line is skipped as a header. Blank lines later in the
                    // file are ignored but still counted.
                    if (rows.Length > 0 && !string.IsNullOrEmpty(rows) && i != 0)
                    {
                        // Same plain ';' split as the first layout, with no quote handling.
                        var result = rows.Split(new char[1] { ';' }).ToList();

                        var _nomeFundo = result[0] == null ? "" : result[0];
                        var _docFundo = result[1] == null ? "" : result[1];
                        // Column 27 is used as the reference date, and the same column is read
                        // again further down for _dataReferencia.
                        var _dataReferenciaDuplicada = result[27] == null ? "" : result[27];
                        var _nomeOriginador = result[2] == null ? "" : result[2];
                        var _docOriginador = result[3] == null ? "" : result[3];
                        var _cedente = result[4] == null ? "" : result[4];
                        var _cnpjCedente = result[5] == null ? "" : result[5];
                        var _sacado = result[6] == null ? "" : result[6];
                        var _cnpjSacado = result[7] == null ? "" : result[7];
                        var _seuNumero = result[17] == null ? "" : result[17];
                        var _numeroDocumento = result[16] == null ? "" : result[16];
                        var _tipoRecebivel = result[8] == null ? "" : result[8];
                        var _valorNominal = result[9] == null ? "" : result[9];
                        var _valorPresente = result[10] == null ? "" : result[10];
                        var _valorAquisicao = result[11] == null ? "" : result[11];
                        var _valorPDD = result[12] == null ? "" : result[12];
                        var _faixaPDD = result[22] == null ? "" : result[22];
                        var _dataReferencia = result[27] == null ? "" : result[27];
                        var _dataVencimentoOriginal = result[23] == null ? "" : result[23];
                        var _dataVencimentoAjustada = result[13] == null ? "" : result[13];
                        var _dataEmissao = result[14] == null ? "" : result[14];
                        var _dataAquisicao = result[15] == null ? "" : result[15];
                        var _prazo = result[19] == null ? "" : result[19];
                        var _prazoAtual = result[20] == null ? "" : result[20];
                        var _situacaoRecebivel = result[21] == null ? "" : result[21];
                        var _taxaCessao = result[24] == null ? "" : result[24];
                        var _taxaRecebivel = result[18] == null ? "" : result[18];

                        // Amounts that fail to parse become 0, as in the first layout.
                        decimal.TryParse(_valorNominal.LimparAspas(), out var _valorNominalConvert);
                        decimal.TryParse(_valorPresente.LimparAspas(), out var _valorPresenteConvert);
                        // In this layout TaxaCessao is taken from column 18 (_taxaRecebivel), not
                        // from the _taxaCessao value read from column 24.
                        decimal.TryParse(_taxaRecebivel.LimparAspas(), out var _taxaRecebivelConvert);
                        decimal.TryParse(_valorPDD.LimparAspas(), out var _valorPDDConvert);


                        // Each of these four dates must parse, or the row throws and the whole
                        // upload fails.
                        var dataVencimentoOriginal = Convert.ToDateTime(_dataVencimentoOriginal);
                        var dataVencimentoAjustada = Convert.ToDateTime(_dataVencimentoAjustada);
                        var dataAquisicao = Convert.ToDateTime(_dataAquisicao);
                        var dataReferencia = Convert.ToDateTime(_dataReferencia);

                        // DataVencimento uses the adjusted due date from column 13, and Data uses
                        // the reference date from column 27.
                        var result_conciliacao = new ConciliacaoModel
                        {
                            Guid = Guid.NewGuid(),
                            IdCarteira = model.IdCarteira,
                            Data = dataReferencia,
                            TipoTitulo = _tipoRecebivel,
                            NumeroDocumento = _numeroDocumento,
                            CNPJCedente = _cnpjCedente,
                            NomeCedente = _cedente,
                            CNPJSacado = _cnpjSacado,
                            NomeSacado = _sacado,
                            ValorNominal = _valorNominalConvert,
                            ValorPDD = _valorPDDConvert,
                            ValorPresente = _valorPresenteConvert,
                            TaxaCessao = _taxaRecebivelConvert,
                            DataVencimento = dataVencimentoAjustada,
                            DataAquisicao = dataAquisicao,
                            SeuNumero = _seuNumero
                        };
                        list.Add(result_conciliacao);
                    }
                    i++;
                }
            }
        }


        /// <summary>
        /// Excel variant of the first layout. It reads sheet 0, treats row 0 as the header and
        /// processes rows 1 through LastRowNum inclusive. The header at index 5 decides whether the
        /// columns from there on sit one position to the left.
        /// </summary>
        private void ImportRalrotroExcel(CargaVM model, List<ConciliacaoModel> list)
        {
            var wb = new XSSFWorkbook(model.Arquivo.InputStream);
            var sheet = wb.GetSheetAt(0);
            // NPOI's GetRow returns null for a row that was never written. A sheet without a row
            // at index 1 therefore fails on LastCellNum, and the action reports that as an error.
            var firstRow = sheet.GetRow(1);
            int num_cells = firstRow.LastCellNum;
            var rowCount = sheet.LastRowNum;
            var posNIndexNetto = 0;
            // If the header cell at index 5 does not contain "ORIGINA", that column is taken to be
            // absent and posNIndexNetto becomes 1. Every later read then moves one column left.
            // For example, the cedente name is read from column 6 with the column present and from
            // column 5 without it.
            if (!(sheet.GetRow(0).GetCell(5).ToString()).Contains("ORIGINA"))
                posNIndexNetto = 1;

            // LastRowNum is the index of the last row, not a count, so the comparison is <= to
            // include that row.
            for (int i = (1); i <= rowCount; i++)
            {
                IRow row = sheet.GetRow(i);
                if (row == null) continue;
                // Rows whose defined cells are all blank are skipped. All also returns true for a
                // row with no cells at all, so such a row is skipped too.
                if (row.Cells.All(d => d.CellType == CellType.Blank)) continue;

                // Each value is the cell's ToString text. Missing cells become "", which the date
                // conversions below reject.
                var _tipoTitulo = row.GetCell(0) == null ? "" : row.GetCell(0).ToString();
                var _controle = row.GetCell(1) == null ? "" : row.GetCell(1).ToString();
                var _nomeCedente = row.GetCell(6 - posNIndexNetto) == null ? "" : row.GetCell(6 - posNIndexNetto).ToString();
                var _docCedente = row.GetCell(7 - posNIndexNetto) == null ? "" : row.GetCell(7 - posNIndexNetto).ToString();
                var _nomeSacado = row.GetCell(8 - posNIndexNetto) == null ? "" : row.GetCell(8 - posNIndexNetto).ToString();
                var _docSacado = row.GetCell(9 - posNIndexNetto) == null ? "" : row.GetCell(9 - posNIndexNetto).ToString();
                var _numeroNota = row.GetCell(11 - posNIndexNetto) == null ? "" : row.GetCell(11 - posNIndexNetto).ToString();
                var _seuNumero = row.GetCell(10 - posNIndexNetto) == null ? "" : row.GetCell(10 - posNIndexNetto).ToString();
                var _tipoEmElnodor = row.GetCell(12 - posNIndexNetto) == null ? "" : row.GetCell(12 - posNIndexNetto).ToString();
                var _valorNominal = row.GetCell(13 - posNIndexNetto) == null ? "" : row.GetCell(13 - posNIndexNetto).ToString();
                var _valorPresente = row.GetCell(14 - posNIndexNetto) == null ? "" : row.GetCell(14 - posNIndexNetto).ToString();
                var _valorPDD = row.GetCell(16 - posNIndexNetto) == null ? "" : row.GetCell(16 - posNIndexNetto).ToString();
                var _dataOcorrencia = row.GetCell(19 - posNIndexNetto) == null ? "" : row.GetCell(19 - posNIndexNetto).ToString();
                var _dataPrevisao = row.GetCell(20 - posNIndexNetto) == null ? "" : row.GetCell(20 - posNIndexNetto).ToString();
                var _dataRealizacao = row.GetCell(22 - posNIndexNetto) == null ? "" : row.GetCell(22 - posNIndexNetto).ToString();
                var _dataVencimento = row.GetCell(21 - posNIndexNetto) == null ? "" : row.GetCell(21 - posNIndexNetto).ToString();
                var _dataEmissao = row.GetCell(18 - posNIndexNetto) == null ? "" : row.GetCell(18 - posNIndexNetto).ToString();
                var _taxaCessao = row.GetCell(27 - posNIndexNetto) == null ? "" : row.GetCell(27 - posNIndexNetto).ToString();

                // Amounts that fail to parse are stored as 0.
                decimal.TryParse(_valorNominal.LimparAspas(), out var _valorNominalConvert);
                decimal.TryParse(_valorPresente.LimparAspas(), out var _valorPresenteConvert);
                decimal.TryParse(_taxaCessao.LimparAspas(), out var _taxaCessaoConvert);
                decimal.TryParse(_valorPDD.LimparAspas(), out var _valorPDDConvert);

                // Each date cell is parsed from its text. A blank or unreadable date throws and
                // ends the import.
                var dataOcorrencia = Convert.ToDateTime(_dataOcorrencia);
                var dataPrevisao = Convert.ToDateTime(_dataPrevisao);
                var dataRealizacao = Convert.ToDateTime(_dataRealizacao);
                var dataEmissao = Convert.ToDateTime(_dataEmissao);

                // Whole days from the occurrence date to the forecast date, used below to choose
                // the due date.
                var diasDif = dataPrevisao.Subtract(dataOcorrencia);
                var dias = diasDif.Days;

                var result_conciliacao = new ConciliacaoModel
                {
                    Guid = Guid.NewGuid(),
                    IdCarteira = model.IdCarteira,
                    Data = dataEmissao,
                    TipoTitulo = _tipoEmElnodor,
                    NumeroDocumento = _numeroNota,
                    CNPJCedente = _docCedente,
                    NomeCedente = _nomeCedente,
                    CNPJSacado = _docSacado,
                    NomeSacado = _nomeSacado,
                    ValorNominal = _valorNominalConvert,
                    ValorPDD = _valorPDDConvert,
                    ValorPresente = _valorPresenteConvert,
                    TaxaCessao = _taxaCessaoConvert,
                    DataVencimento = dias > 4 ? dataPrevisao : dataOcorrencia,
                    DataAquisicao = dataRealizacao,
                    SeuNumero = _seuNumero
                };
                list.Add(result_conciliacao);
            }
        }



        /// <summary>
        /// Reads a fixed-column sheet (header in row 0). It derives TaxaCessao from the ratio of
        /// nominal to liquid value, compounded over an approximate count of business days between
        /// acquisition and original due date. The non-business-day list is loaded once and reused
        /// for every row.
        /// </summary>
        private void ImportElnodor(CargaVM model, List<ConciliacaoModel> list)
        {
            var wb = new XSSFWorkbook(model.Arquivo.InputStream);
            var sheet = wb.GetSheetAt(0);
            var firstRow = sheet.GetRow(1);
            int num_cells = firstRow.LastCellNum;
            var rowCount = sheet.LastRowNum;


            DatasNegocio dataNegocio = new DatasNegocio();
            // Loaded before the loop so the list is fetched once per upload, not once per row.
            var dataDiasNaoUteis = dataNegocio.ListarDiasNaoUteis();

            for (int i = (1); i <= rowCount; i++)
            {
                IRow row = sheet.GetRow(i);
                if (row == null) continue;
                if (row.Cells.All(d => d.CellType == CellType.Blank)) continue;

                var _nomeCedente = row.GetCell(3) == null ? "" : row.GetCell(3).ToString();
                var _docCedente = row.GetCell(2) == null ? "" : row.GetCell(2).ToString();
                var _nomeSacado = row.GetCell(9) == null ? "" : row.GetCell(9).ToString();
                var _docSacado = row.GetCell(8) == null ? "" : row.GetCell(8).ToString();
                var _numeroNota = row.GetCell(14) == null ? "" : row.GetCell(14).ToString();
                var _tipoTitulo = row.GetCell(10) == null ? "" : row.GetCell(10).ToString();
                var _valorNominal = row.GetCell(16) == null ? "" : row.GetCell(16).ToString();
                var _valorPDD = row.GetCell(20) == null ? "" : row.GetCell(20).ToString();
                var _valorPresente = row.GetCell(17) == null ? "" : row.GetCell(17).ToString();
                var _valorLiquido = row.GetCell(15) == null ? "" : row.GetCell(15).ToString();
                var _dataDigitacao = row.GetCell(23) == null ? "" : row.GetCell(23).ToString();
                var _dataAquisicao = row.GetCell(11) == null ? "" : row.GetCell(11).ToString();
                var _dataVencimentoOriginal = row.GetCell(12) == null ? "" : row.GetCell(12).ToString();



                var diasUteis = 0;
                var dataVencimentoOriginal = Convert.ToDateTime(_dataVencimentoOriginal);
                var dataAquisicao = Convert.ToDateTime(_dataAquisicao);
                var dataDigitacao = Convert.ToDateTime(_dataDigitacao);
                // Calendar days between the acquisition date and the original due date. The next
                // steps subtract the listed non-business days to approximate business days.
                var diasDif = dataVencimentoOriginal.Subtract(dataAquisicao);
                var dias = diasDif.Days;

                // Counts listed non-business dates within the inclusive range from acquisition to
                // due date. For example, 30 calendar days with 8 listed dates inside the range
                // leave dias = 22.
                var naoUteis = dataDiasNaoUteis.Where(x => x.Data >= dataAquisicao && x.Data <= dataVencimentoOriginal).Count();

                dias = dias - naoUteis;
                double va = 0;
                double vp = 0;
                double tmedia = 0;

                if (_valorLiquido != "")
                {
                    // Ratio of nominal to liquid value, minus 1. A liquid value of 0 gives an
                    // infinite ratio under double arithmetic, and the decimal cast when the model
                    // is built then throws OverflowException.
                    va = (Convert.ToDouble(_valorNominal) / Convert.ToDouble(_valorLiquido)) - 1;

                    // The rate is compounded only when the nominal value exceeds _valorLiquido and the
                    // business-day count is not zero. Otherwise TaxaCessao is saved as 0.
                    if (va > 0 && dias != 0)
                    {
                        // Worked example: nominal value 105 over _valorLiquido 100 gives va = 0.05. With
                        // dias = 20, vp = 1.05^(1/20) - 1 ≈ 0.00244 per day, and tmedia =
                        // 1.00244^252 - 1 ≈ 0.849, an annual rate on a 252-day year.
                        vp = (Math.Pow((va + 1), (1 / Convert.ToDouble(dias)))) - 1;
                        tmedia = (Math.Pow((vp + 1), 252)) - 1;
                    }
                }

                // These amounts are parsed without LimparAspas. Any that fail to parse are stored
                // as 0.
                decimal.TryParse(_valorNominal, out var _valorNominalConvert);
                decimal.TryParse(_valorPresente, out var _valorPresenteConvert);
                decimal.TryParse(_valorPDD, out var _valorPDDConvert);

                // SeuNumero is not set in this layout, so the model keeps its default value for
                // it.
                var result_conciliacao = new ConciliacaoModel
                {
                    Guid = Guid.NewGuid(),
                    IdCarteira = model.IdCarteira,
                    Data = dataDigitacao,
                    TipoTitulo = _tipoTitulo,
                    NumeroDocumento = _numeroNota,
                    CNPJCedente = _docCedente,
                    NomeCedente = _nomeCedente,
                    CNPJSacado = _docSacado,
                    NomeSacado = _nomeSacado,
                    ValorNominal = _valorNominalConvert,
                    ValorPDD = _valorPDDConvert,
                    ValorPresente = _valorPresenteConvert,
                    TaxaCessao = (decimal)tmedia,
                    DataVencimento = dataVencimentoOriginal,
                    DataAquisicao = dataAquisicao
                };
                list.Add(result_conciliacao);
            }
        }

        /// <summary>
        /// Fetches counterparty reconciliation rows from the Rec API for the selected portfolio and
        /// date, and appends them to the list. It returns a JsonResult describing the failure, or
        /// null when the rows were added. The caller relies on that null to go on to CriarLista.
        /// </summary>
        private JsonResult ImportRecAPI(CargaVM model, List<ConciliacaoModel> list)
        {
            // The portfolio is needed both to build the service and to read its counterparty id,
            // so a missing portfolio stops the process before any remote call.
            var Carteira = new CarteiraNegocio().GetCarteiraById(model.IdCarteira);

            if (Carteira == null)
            {
                return Json(new { type = false, text = $"Carteira não encontrada." });
            }

            var service = ObterRecApiService(Carteira);

            // GetValueOrDefault sends 0 when the portfolio has no counterparty id. model.Data is
            // the date chosen in the form.
            var conciliacaoResult = service.SendConciliacaoContraParte(Carteira.IdCarteiraContraParteRec.GetValueOrDefault(), model.Data);

            if (conciliacaoResult == null || !conciliacaoResult.IsSuccessCreated)
            {
                // Any response that is missing or not IsSuccessCreated is reported as a failure.
                // The text is the response content, or null when no response came back.
                return Json(new { type = false, text = conciliacaoResult?.Content });
            }

            // Each returned item is turned into a ConciliacaoModel by GetModel, tagged with the
            // selected portfolio id.
            var conciliacao = conciliacaoResult.ToObject<IEnumerable<ConciliacaoContraparteRecViewModel>>();

            list.AddRange(conciliacao.Select(x => x.GetModel(model.IdCarteira)));

            return null;
        }

        /// <summary>
        /// Strict template import. Every required cell is checked, and the first problem throws
        /// with a message that the action returns to the user. The reported line is NPOI's
        /// zero-based row index, so the first data row is reported as 1 while spreadsheet software
        /// shows it as row 2.
        /// </summary>
        private void ImportRec(CargaVM model, List<ConciliacaoModel> list)
        {
            var wb = new XSSFWorkbook(model.Arquivo.InputStream);
            var sheet = wb.GetSheetAt(0);
            var firstRow = sheet.GetRow(1);
            int num_cells = firstRow.LastCellNum;
            var rowCount = sheet.LastRowNum;

            DatasNegocio dataNegocio = new DatasNegocio();
            var dataDiasNaoUteis = dataNegocio.ListarDiasNaoUteis();

            for (int i = (1); i <= rowCount; i++)
            {
                IRow row = sheet.GetRow(i);
                if (row == null) continue;
                if (row.Cells.All(d => d.CellType == CellType.Blank)) continue;

                var _dataPosicao = row.GetCell(0) == null ? "" : row.GetCell(0).ToString();
                var _idCarteira = row.GetCell(1) == null ? "" : row.GetCell(1).ToString();
                var _tipoTitulo = row.GetCell(2) == null ? "" : row.GetCell(2).ToString();
                var _numeroNota = row.GetCell(3) == null ? "" : row.GetCell(3).ToString();
                var _seuNumero = row.GetCell(4) == null ? "" : row.GetCell(4).ToString();
                var _docCedente = row.GetCell(5) == null ? "" : row.GetCell(5).ToString();
                var _nomeCedente = row.GetCell(6) == null ? "" : row.GetCell(6).ToString();
                var _docSacado = row.GetCell(7) == null ? "" : row.GetCell(7).ToString();
                var _nomeSacado = row.GetCell(8) == null ? "" : row.GetCell(8).ToString();
                var _dataVencimento = row.GetCell(11) == null ? "" : row.GetCell(11).ToString();
                var _dataAquisicao = row.GetCell(10) == null ? "" : row.GetCell(10).ToString();
                var _taxa = row.GetCell(12) == null ? "" : row.GetCell(12).ToString();
                var _valorNominal = row.GetCell(13) == null ? "" : row.GetCell(13).ToString();
                var _valorPresente = row.GetCell(14) == null ? "" : row.GetCell(14).ToString();
                var _valorPDD = row.GetCell(15) == null ? "" : row.GetCell(15).ToString();

                // Required fields are checked in this order, and the first missing one ends the
                // import. The cedente name, sacado name and SeuNumero are optional.
                if (string.IsNullOrEmpty(_dataPosicao)) throw new Exception($"Data posição não informada. Linha: {i}");
                if (string.IsNullOrEmpty(_idCarteira)) throw new Exception($"IdCarteira não informada. Linha: {i}");
                if (string.IsNullOrEmpty(_tipoTitulo)) throw new Exception($"Tipo Titulo não informado. Linha: {i}");
                if (string.IsNullOrEmpty(_numeroNota)) throw new Exception($"Nr Doc não informado. Linha: {i}");
                if (string.IsNullOrEmpty(_docCedente)) throw new Exception($"Documento Cednete não informado. Linha: {i}");
                if (string.IsNullOrEmpty(_docSacado)) throw new Exception($"Documento Sacado não informado. Linha: {i}");
                if (string.IsNullOrEmpty(_dataAquisicao)) throw new Exception($"Data Aquisição não informada. Linha: {i}");
                if (string.IsNullOrEmpty(_dataVencimento)) throw new Exception($"Data Vencimento não informada. Linha: {i}");
                if (string.IsNullOrEmpty(_taxa)) throw new Exception($"Taxa AA não informada. Linha: {i}");
                if (string.IsNullOrEmpty(_valorNominal)) throw new Exception($"Valor Nominal não informado. Linha: {i}");
                if (string.IsNullOrEmpty(_valorPresente)) throw new Exception($"Valor Presente não informado. Linha: {i}");
                if (string.IsNullOrEmpty(_valorPDD)) throw new Exception($"Valor PDD não informado. Linha: {i}");

                // The portfolio cell is compared as text with the selected id. The cell's ToString
                // output must match model.IdCarteira.ToString() exactly, or the row is rejected.
                if (_idCarteira != model.IdCarteira.ToString()) throw new Exception($"Id carteira diferente da carteira selecionada. Linha: {i}");

                DateTime dataPosicao;
                DateTime dataAquisicao;
                DateTime dataVencimento;

                // If any of the three dates fails to parse, the error is replaced by a generic
                // message that carries neither the row number nor the original exception.
                try
                {
                    dataPosicao = Convert.ToDateTime(_dataPosicao);
                    dataVencimento = Convert.ToDateTime(_dataVencimento);
                    dataAquisicao = Convert.ToDateTime(_dataAquisicao);
                }
                catch (Exception)
                {
                    throw new Exception($"Data Posição, Aquisição ou Vencimento com formato inválido");
                }

                int IdCarteira;
                try
                {
                    IdCarteira = Convert.ToInt32(_idCarteira  ); 
                }
                catch (Exception)
                {
                    throw new Exception($"IdCarteira com formato inválido");
                }

                // Convert.ToDecimal uses the current culture, so the decimal separator must match
                // the server's culture settings.
                decimal taxa, valorNominal, valorPresente, valorPDD;
                try
                {

                     taxa = Convert.ToDecimal(_taxa);
                     valorNominal = Convert.ToDecimal(_valorNominal);
                     valorPresente = Convert.ToDecimal(_valorPresente);
                     valorPDD = Convert.ToDecimal(_valorPDD);
                }
                catch (Exception)
                {
                    throw new Exception($"Valor Nominal, Valor Presente, Valor PDD ou Taxa AA com formato inválido");
                }

                // Unlike the other file importers, IdCarteira here comes from the parsed cell,
                // which the text check above has already matched to the selected portfolio.
                var result_conciliacao = new ConciliacaoModel
                {
                    Guid = Guid.NewGuid(),
                    IdCarteira = IdCarteira,
                    Data = dataPosicao,
                    TipoTitulo = _tipoTitulo,
                    NumeroDocumento = _numeroNota,
                    CNPJCedente = _docCedente,
                    NomeCedente = _nomeCedente,
                    CNPJSacado = _docSacado,
                    NomeSacado = _nomeSacado,
                    ValorNominal = valorNominal,
                    ValorPDD = valorPDD,
                    ValorPresente = valorPresente,
                    TaxaCessao = taxa,
                    DataVencimento = dataVencimento,
                    DataAquisicao = dataAquisicao,
                    SeuNumero = _seuNumero
                };
                list.Add(result_conciliacao);
            }
        }



        /// <summary>
        /// Reduced template with eight columns: position date, portfolio, document number,
        /// SeuNumero, rate and three amounts. Validation and error messages follow the full
        /// template. The party fields are stored as empty strings, and both the due date and the
        /// acquisition date are set to the position date.
        /// </summary>
        private void ImportRecSimples(CargaVM model, List<ConciliacaoModel> list)
        {
            var wb = new XSSFWorkbook(model.Arquivo.InputStream);
            var sheet = wb.GetSheetAt(0);
            var firstRow = sheet.GetRow(1);
            int num_cells = firstRow.LastCellNum;
            var rowCount = sheet.LastRowNum;

            DatasNegocio dataNegocio = new DatasNegocio();
            var dataDiasNaoUteis = dataNegocio.ListarDiasNaoUteis();

            for (int i = (1); i <= rowCount; i++)
            {
                IRow row = sheet.GetRow(i);
                if (row == null) continue;
                if (row.Cells.All(d => d.CellType == CellType.Blank)) continue;

                var _dataPosicao = row.GetCell(0) == null ? "" : row.GetCell(0).ToString();
                var _idCarteira = row.GetCell(1) == null ? "" : row.GetCell(1).ToString();
                var _numeroNota = row.GetCell(2) == null ? "" : row.GetCell(2).ToString();
                var _seuNumero = row.GetCell(3) == null ? "" : row.GetCell(3).ToString();
                var _taxa = row.GetCell(4) == null ? "" : row.GetCell(4).ToString();
                var _valorNominal = row.GetCell(5) == null ? "" : row.GetCell(5).ToString();
                var _valorPresente = row.GetCell(6) == null ? "" : row.GetCell(6).ToString();
                var _valorPDD = row.GetCell(7) == null ? "" : row.GetCell(7).ToString();

                // SeuNumero is the only optional column in this template.
                if (string.IsNullOrEmpty(_dataPosicao)) throw new Exception($"Data posição não informada. Linha: {i}");
                if (string.IsNullOrEmpty(_idCarteira)) throw new Exception($"IdCarteira não informada. Linha: {i}");
                if (string.IsNullOrEmpty(_numeroNota)) throw new Exception($"Nr Doc não informado. Linha: {i}");
                if (string.IsNullOrEmpty(_taxa)) throw new Exception($"Taxa AA não informada. Linha: {i}");
                if (string.IsNullOrEmpty(_valorNominal)) throw new Exception($"Valor Nominal não informado. Linha: {i}");
                if (string.IsNullOrEmpty(_valorPresente)) throw new Exception($"Valor Presente não informado. Linha: {i}");
                if (string.IsNullOrEmpty(_valorPDD)) throw new Exception($"Valor PDD não informado. Linha: {i}");

                // The same text comparison with the selected portfolio id as in the full template.
                if (_idCarteira != model.IdCarteira.ToString()) throw new Exception($"Id carteira diferente da carteira selecionada. Linha: {i}");

                DateTime dataPosicao;
                try
                {
                    dataPosicao = Convert.ToDateTime(_dataPosicao);
                }
                catch (Exception)
                {
                    throw new Exception($"Data Posição, Aquisição ou Vencimento com formato inválido");
                }

                int IdCarteira;
                try
                {
                    IdCarteira = Convert.ToInt32(_idCarteira);
                }
                catch (Exception)
                {
                    throw new Exception($"IdCarteira com formato inválido");
                }

                decimal taxa, valorNominal, valorPresente, valorPDD;
                try
                {

                    taxa = Convert.ToDecimal(_taxa);
                    valorNominal = Convert.ToDecimal(_valorNominal);
                    valorPresente = Convert.ToDecimal(_valorPresente);
                    valorPDD = Convert.ToDecimal(_valorPDD);
                }
                catch (Exception)
                {
                    throw new Exception($"Valor Nominal, Valor Presente, Valor PDD ou Taxa AA com formato inválido");
                }

                // The cedente, sacado and title-type fields are filled with "" because this
                // template has no columns for them.
                var result_conciliacao = new ConciliacaoModel
                {
                    Guid = Guid.NewGuid(),
                    IdCarteira = IdCarteira,
                    Data = dataPosicao,
                    TipoTitulo = "",
                    NumeroDocumento = _numeroNota,
                    CNPJCedente = "",
                    NomeCedente = "",
                    CNPJSacado = "",
                    NomeSacado = "",
                    ValorNominal = valorNominal,
                    ValorPDD = valorPDD,
                    ValorPresente = valorPresente,
                    TaxaCessao = taxa,
                    DataVencimento = dataPosicao,
                    DataAquisicao = dataPosicao,
                    SeuNumero = _seuNumero
                };
                list.Add(result_conciliacao);
            }
        }
        #endregion
    }
}
