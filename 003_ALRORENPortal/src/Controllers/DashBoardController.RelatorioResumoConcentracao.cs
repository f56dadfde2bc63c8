/*
 * Builds the concentration summary export for a carteira in two formats: a PDF rendered from the
 * ResumoConcentracao.rdlc local report, and an .xlsx workbook built with NPOI. Both actions find
 * an export entry by its Guid string in _listExportacaoRelatorioResumoConcentracao and read its
 * Data and IdCarteira. They then run the same six DashBoardNegocio concentration queries
 * (liquidez, inadimplência and PDD, each by cedente and by sacado) with the same arguments. The
 * PDF path binds the results to named report data sources, and the Excel path writes one sheet per
 * query. A helper renders a partial Razor view to a string through the controller's context.
 */
using Atlas.Rec.Utils.Utils;
using ALROREN.Model;
using EvraTix;
using Microsoft.Reporting.WebForms;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Hosting;
using System.Web.Mvc;
using System.Web.UI.WebControls;

namespace ALROREN.Portal.Controllers
{
    public partial class DashBoardController : BaseController
    {
        /// <summary>
        /// Produces the PDF. It resolves the export entry and configures a local ReportViewer. It
        /// passes header parameters (logo, font, reference date, carteira label, emission date),
        /// binds six data sources, and returns the stream from Export with the application/pdf
        /// content type.
        /// </summary>
        public FileResult RelatorioResumoConcentracaoReport(string guid)
        {
            // The lookup compares against Guid.ToString(), which gives the lowercase, hyphenated
            // "D" format. A guid argument in uppercase or wrapped in braces matches no entry and
            // leads to the exception below. If several entries share the Guid, the first one wins.
            ExportacaoRelatorioResumoConcentracao exportaca = _listExportacaoRelatorioResumoConcentracao.FirstOrDefault(x => x.Guid.ToString() == guid);

            // A null result covers both an unknown guid and a null guid argument, because null
            // never equals a Guid string. The Excel action throws the same message.
            if (exportaca == null)
                throw new Exception("Erro ao exportar, tente novamente");

            // Both values come from the stored entry, not from the request, so the report reflects
            // whatever date and carteira were saved under this Guid.
            DateTime data = exportaca.Data;
            int IdCarteira = exportaca.IdCarteira;
            // Local processing mode renders the report in-process from the .rdlc file and the data
            // sources attached below, with no report server involved.
            ReportViewer ReportViewer1 = new ReportViewer
           {
               ProcessingMode = ProcessingMode.Local,
               SizeToReportContent = false,
               AsyncRendering = false,
               Width = Unit.Percentage(100),
               Height = Unit.Percentage(100),
               BorderWidth = 0,
               BorderStyle = System.Web.UI.WebControls.BorderStyle.None
           };

            // MapPath resolves the virtual ~/Reports folder under the application root. The file
            // name is appended after a backslash, so the path follows Windows separators.
            string Folder_Report = HostingEnvironment.MapPath("~/Reports");
            string FullReport = Folder_Report + "\\ResumoConcentracao.rdlc";
            ReportViewer1.LocalReport.ReportPath = FullReport;

            // Every parameter added to this list must be declared in the .rdlc, or SetParameters
            // throws when the list is applied.
            List<ReportParameter> parametrosRel = new List<ReportParameter>();

            DadosParametrosNegocio dadosParametrosNegocio = new DadosParametrosNegocio();
            // Only the first row returned by Listar is used. If the list is empty, parametros is
            // null and the logo falls back to an empty string below.
            var parametros = dadosParametrosNegocio.Listar().FirstOrDefault();

            // The logo bytes are sent as a Base64 string because report parameters carry text. The
            // null-conditional covers both a missing parameters row and a row with no logo.
            string logoLamina = parametros?.Logo != null ? Convert.ToBase64String(parametros.Logo, 0, parametros.Logo.Length) : "";
            parametrosRel.Add(new ReportParameter("LogoLamina", logoLamina));

            // The MIME type is fixed to image/jpeg whatever the format of the stored logo bytes.
            var imageFormat = "image/jpeg";

            parametrosRel.Add(new ReportParameter("LogoLaminaTipoArquivo", imageFormat));
            parametrosRel.Add(new ReportParameter("Fonte", "Arial"));

            // ToShortDateString follows the current thread culture, so the DataDia text changes
            // with the server or request culture settings.
            var dat = data.ToShortDateString();

            parametrosRel.Add(new ReportParameter("DataDia",
                                                    dat));

            // The carteira is loaded only to build the "Id - Nome" label; for example, Id 7 with a
            // null Nome gives "7 - ". The code expects GetCarteiraById to return a model, since Id
            // is read without a null check.
            var carteiraModel = new CarteiraNegocio().GetCarteiraById(IdCarteira);

            parametrosRel.Add(new ReportParameter("Carteira", $"{carteiraModel.Id} - {carteiraModel.Nome ?? ""}"));

            // DataEmissao is the moment of rendering, while DataDia is the reference date stored
            // in the export entry.
            parametrosRel.Add(new ReportParameter("DataEmissao", DateTime.Now.ToShortDateString()));

            ReportViewer1.LocalReport.SetParameters(parametrosRel);

            var dashBoardNegocio = new DashBoardNegocio();

            // Each query receives the export's date, the carteira id and the value 20. The Excel
            // action passes the same three arguments, so both formats list the same rows for a
            // given entry.
            var cedentesLiquidez = dashBoardNegocio.ConsultaQuadroConcentracaoLiquidezCedente(data, IdCarteira, 20);
            
            // The data source name is the key the .rdlc dataset binds to. If it is renamed here
            // without changing the report, rendering fails because that dataset has no data
            // supplied.
            ReportViewer1.LocalReport.DataSources.Add(new ReportDataSource("QuadroConcentracaoLiquidezCedentes", cedentesLiquidez));

            var sacadosLiquidez = dashBoardNegocio.ConsultaQuadroConcentracaoLiquidezSacado(data, IdCarteira, 20);
            
            ReportViewer1.LocalReport.DataSources.Add(new ReportDataSource("QuadroConcentracaoLiquidezSacados", sacadosLiquidez));

            var cedenteInadimplencia = dashBoardNegocio.ConsultaQuadroConcentracaoInadimplenciaCedente(data, IdCarteira, 20);

            ReportViewer1.LocalReport.DataSources.Add(new ReportDataSource("QuadroConcentracaoInadimplentesCedentes", cedenteInadimplencia));

            var sacadoInadimplencia = dashBoardNegocio.ConsultaQuadroConcentracaoInadimplenciaSacado(data, IdCarteira, 20);

            ReportViewer1.LocalReport.DataSources.Add(new ReportDataSource("QuadroConcentracaoInadimplentesSacados", sacadoInadimplencia));

            var cedentePDD = dashBoardNegocio.ConsultaQuadroConcentracaoPDDCedente(data, IdCarteira, 20);

            ReportViewer1.LocalReport.DataSources.Add(new ReportDataSource("QuadroConcentracaoPddCedentes", cedentePDD));

            var sacadoPDD = dashBoardNegocio.ConsultaQuadroConcentracaoPDDSacado(data, IdCarteira, 20);

            ReportViewer1.LocalReport.DataSources.Add(new ReportDataSource("QuadroConcentracaoPddSacados", sacadoPDD));


            // Export must run before the LocalReport is disposed, because rendering needs the
            // report definition and the attached data sources. The returned stream is handed to
            // FileStreamResult and is not disposed here.
            MemoryStream stream = Export(ReportViewer1.LocalReport);
            ReportViewer1.LocalReport.Dispose();
            ReportViewer1.LocalReport.ReportPath = "";
            return new FileStreamResult(stream, "application/pdf");

        }
        /// <summary>
        /// Produces an .xlsx with six sheets in a fixed order. Each sheet has a header row at index
        /// 0 and one row per query result from index 1. The liquidez and inadimplência sheets use
        /// the ten-column header; the PDD sheets use the eight-column one.
        /// </summary>
        public FileResult RelatorioResumoConcentracaoExcel(string guid)
        {
            // Same lookup as the PDF action, with the same requirement on the Guid string format.
            var exportacao = _listExportacaoRelatorioResumoConcentracao.FirstOrDefault(x => x.Guid.ToString() == guid);
            
            if (exportacao == null)
                throw new Exception("Erro ao exportar, tente novamente");

            DateTime data = exportacao.Data;
            int IdCarteira = exportacao.IdCarteira;

            // The column order here must match the cell indexes written in the liquidez and
            // inadimplência loops: indexes 3 to 7 are the Faixa buckets, 8 is Valor and 9 is
            // Percentual.
            string[] arrayFirstHeader = { "Nome", "CNPJ", "Título", "Até 15 dias", "De 16 a 30 dias", "De 31 a 60 dias", "De 61 a 720 dias", "Acima de 720 dias", "Valor", "Percentual" };

            // Used by both PDD sheets: indexes 3 and 4 are Valor and Percentual, followed by
            // FaixaPDD, De and Ate at indexes 5 to 7.
            string[] arraySecondHeader = { "Nome", "CNPJ", "Título", "Valor", "Percentual", "Faixa PDD", "De", "Até" };

            // Declared outside the try so its buffer can still be read after the block ends.
            var memoryStream = new MemoryStream();

            // Any exception while querying or building the workbook is replaced by the generic
            // message. The caller then sees the same error as for an unknown guid, and the
            // original exception is not attached.
            try
            {
                var workbook = new XSSFWorkbook();
                var dashBoardNegocio = new DashBoardNegocio();

                #region Liquidez Cedente
                // ToList gives a list that the loop below can index by position x.
                var cedentesLiquidez = dashBoardNegocio.ConsultaQuadroConcentracaoLiquidezCedente(data, IdCarteira, 20).ToList();
                // Sheet names must be unique within the workbook, and NPOI throws on a second
                // sheet with an existing name. So each of the six regions uses its own name.
                var cedentesLiquidezSheet = workbook.CreateSheet("Liquidez - Por Cedente");
                var cedentesLiquidezDataHeaderRow = cedentesLiquidezSheet.CreateRow(0);

                for (var x = 0; x < arrayFirstHeader.Length; x++)
                {
                    var cell = cedentesLiquidezDataHeaderRow.CreateCell(x);
                    cell.SetCellValue(arrayFirstHeader[x]);
                }

                // Every iteration writes all ten columns, so the header row and the data rows stay
                // aligned one to one.
                for (var x = 0; x < cedentesLiquidez.Count(); x++)
                {
                    // Data rows start at 1 because row 0 holds the header. An empty result leaves
                    // the sheet with only the header row.
                    var cedenteLiquidezDataRow = cedentesLiquidezSheet.CreateRow(x + 1);
                    var cell = cedenteLiquidezDataRow.CreateCell(0);
                    cell.SetCellValue(cedentesLiquidez[x].Nome);
                    cell = cedenteLiquidezDataRow.CreateCell(1);
                    cell.SetCellValue(cedentesLiquidez[x].Cnpj);
                    cell = cedenteLiquidezDataRow.CreateCell(2);
                    cell.SetCellValue(cedentesLiquidez[x].TipoTitulo);
                    cell = cedenteLiquidezDataRow.CreateCell(3);
                    // Each bucket is written as text produced by
                    // ConverterDecimalEmNumeroIntEmString, so Excel receives string cells rather
                    // than numeric cells in these columns.
                    cell.SetCellValue(NumberUtils.ConverterDecimalEmNumeroIntEmString(cedentesLiquidez[x].Faixa_0_15));
                    cell = cedenteLiquidezDataRow.CreateCell(4);
                    cell.SetCellValue(NumberUtils.ConverterDecimalEmNumeroIntEmString(cedentesLiquidez[x].Faixa_16_30));
                    cell = cedenteLiquidezDataRow.CreateCell(5);
                    cell.SetCellValue(NumberUtils.ConverterDecimalEmNumeroIntEmString(cedentesLiquidez[x].Faixa_31_60));
                    cell = cedenteLiquidezDataRow.CreateCell(6);
                    cell.SetCellValue(NumberUtils.ConverterDecimalEmNumeroIntEmString(cedentesLiquidez[x].Faixa_61_720));
                    cell = cedenteLiquidezDataRow.CreateCell(7);
                    cell.SetCellValue(NumberUtils.ConverterDecimalEmNumeroIntEmString(cedentesLiquidez[x].Faixa_720_0));
                    cell = cedenteLiquidezDataRow.CreateCell(8);
                    // Replace strips every "." from the formatted value; for example, a formatted
                    // "1.234,56" would be written as "1234,56". The cell remains a string cell.
                    cell.SetCellValue(NumberUtils.ConvertToNumberFormat(cedentesLiquidez[x].Valor).Replace(".", ""));
                    cell = cedenteLiquidezDataRow.CreateCell(9);
                    // The percentage is written as comma-decimal text from
                    // ConverterDecimalEmStringComVirgula, again as a string cell.
                    cell.SetCellValue(NumberUtils.ConverterDecimalEmStringComVirgula(cedentesLiquidez[x].Percentual));
                }
                // Autosizing runs after all rows exist, because column widths are measured from
                // the cells present when the call is made.
                for (int i = 0; i < arrayFirstHeader.Length; i++)
                {
                    cedentesLiquidezSheet.AutoSizeColumn(i);
                }
                #endregion

                #region Liquidez Sacado
                var sacadoLiquidez = dashBoardNegocio.ConsultaQuadroConcentracaoLiquidezSacado(data, IdCarteira, 20).ToList();

                var sacadoLiquidezSheet = workbook.CreateSheet("Liquidez - Por Sacado");
                var sacadoLiquidezDataHeaderRow = sacadoLiquidezSheet.CreateRow(0);
                for (var x = 0; x < arrayFirstHeader.Length; x++)
                {
                    var cell = sacadoLiquidezDataHeaderRow.CreateCell(x);
                    cell.SetCellValue(arrayFirstHeader[x]);
                }

                // Same layout and conversions as the cedente sheet, filled from the sacado query.
                // A column change has to be repeated in all four ten-column sheets to keep them
                // consistent.
                for (var x = 0; x < sacadoLiquidez.Count(); x++)
                {
                    var sacadoLiquidezDataRow = sacadoLiquidezSheet.CreateRow(x + 1);
                    var cell = sacadoLiquidezDataRow.CreateCell(0);
                    cell.SetCellValue(sacadoLiquidez[x].Nome);
                    cell = sacadoLiquidezDataRow.CreateCell(1);
                    cell.SetCellValue(sacadoLiquidez[x].Cnpj);
                    cell = sacadoLiquidezDataRow.CreateCell(2);
                    cell.SetCellValue(sacadoLiquidez[x].TipoTitulo);
                    cell = sacadoLiquidezDataRow.CreateCell(3);
                    cell.SetCellValue(NumberUtils.ConverterDecimalEmNumeroIntEmString(sacadoLiquidez[x].Faixa_0_15));
                    cell = sacadoLiquidezDataRow.CreateCell(4);
                    cell.SetCellValue(NumberUtils.ConverterDecimalEmNumeroIntEmString(sacadoLiquidez[x].Faixa_16_30));
                    cell = sacadoLiquidezDataRow.CreateCell(5);
                    cell.SetCellValue(NumberUtils.ConverterDecimalEmNumeroIntEmString(sacadoLiquidez[x].Faixa_31_60));
                    cell = sacadoLiquidezDataRow.CreateCell(6);
                    cell.SetCellValue(NumberUtils.ConverterDecimalEmNumeroIntEmString(sacadoLiquidez[x].Faixa_61_720));
                    cell = sacadoLiquidezDataRow.CreateCell(7);
                    cell.SetCellValue(NumberUtils.ConverterDecimalEmNumeroIntEmString(sacadoLiquidez[x].Faixa_720_0));
                    cell = sacadoLiquidezDataRow.CreateCell(8);
                    cell.SetCellValue(NumberUtils.ConvertToNumberFormat(sacadoLiquidez[x].Valor).Replace(".", ""));
                    cell = sacadoLiquidezDataRow.CreateCell(9);
                    cell.SetCellValue(NumberUtils.ConverterDecimalEmStringComVirgula(sacadoLiquidez[x].Percentual));
                }
                for (int i = 0; i < arrayFirstHeader.Length; i++)
                {
                    sacadoLiquidezSheet.AutoSizeColumn(i);
                }
                #endregion

                #region Inadimplencia Cedente
                var cedentesInadimplencia = dashBoardNegocio.ConsultaQuadroConcentracaoInadimplenciaCedente(data, IdCarteira, 20).ToList();
                var cedentesInadimplenciaSheet = workbook.CreateSheet("Inadimplência - Por Cedente");
                var cedentesInadimplenciaDataHeaderRow = cedentesInadimplenciaSheet.CreateRow(0);
                for (var x = 0; x < arrayFirstHeader.Length; x++)
                {
                    var cell = cedentesInadimplenciaDataHeaderRow.CreateCell(x);
                    cell.SetCellValue(arrayFirstHeader[x]);
                }

                // The inadimplência rows share the liquidez row shape (Faixa buckets, Valor,
                // Percentual), so the same ten-column header fits.
                for (var x = 0; x < cedentesInadimplencia.Count(); x++)
                {
                    var cedenteInadimplenciaDataRow = cedentesInadimplenciaSheet.CreateRow(x + 1);
                    var cell = cedenteInadimplenciaDataRow.CreateCell(0);
                    cell.SetCellValue(cedentesInadimplencia[x].Nome);
                    cell = cedenteInadimplenciaDataRow.CreateCell(1);
                    cell.SetCellValue(cedentesInadimplencia[x].Cnpj);
                    cell = cedenteInadimplenciaDataRow.CreateCell(2);
                    cell.SetCellValue(cedentesInadimplencia[x].TipoTitulo);
                    cell = cedenteInadimplenciaDataRow.CreateCell(3);
                    cell.SetCellValue(NumberUtils.ConverterDecimalEmNumeroIntEmString(cedentesInadimplencia[x].Faixa_0_15));
                    cell = cedenteInadimplenciaDataRow.CreateCell(4);
                    cell.SetCellValue(NumberUtils.ConverterDecimalEmNumeroIntEmString(cedentesInadimplencia[x].Faixa_16_30));
                    cell = cedenteInadimplenciaDataRow.CreateCell(5);
                    cell.SetCellValue(NumberUtils.ConverterDecimalEmNumeroIntEmString(cedentesInadimplencia[x].Faixa_31_60));
                    cell = cedenteInadimplenciaDataRow.CreateCell(6);
                    cell.SetCellValue(NumberUtils.ConverterDecimalEmNumeroIntEmString(cedentesInadimplencia[x].Faixa_61_720));
                    cell = cedenteInadimplenciaDataRow.CreateCell(7);
                    cell.SetCellValue(NumberUtils.ConverterDecimalEmNumeroIntEmString(cedentesInadimplencia[x].Faixa_720_0));
                    cell = cedenteInadimplenciaDataRow.CreateCell(8);
                    cell.SetCellValue(NumberUtils.ConvertToNumberFormat(cedentesInadimplencia[x].Valor).Replace(".", ""));
                    cell = cedenteInadimplenciaDataRow.CreateCell(9);
                    cell.SetCellValue(NumberUtils.ConverterDecimalEmStringComVirgula(cedentesInadimplencia[x].Percentual));
                }
                for (int i = 0; i < arrayFirstHeader.Length; i++)
                {
                    cedentesInadimplenciaSheet.AutoSizeColumn(i);
                }
                #endregion

                #region Inadimplencia Sacados
                var sacadosInadimplencia = dashBoardNegocio.ConsultaQuadroConcentracaoInadimplenciaSacado(data, IdCarteira, 20).ToList();
                var sacadosInadimplenciaSheet = workbook.CreateSheet("Inadimplência - Por Sacados");
                var sacadosInadimplenciaDataHeaderRow = sacadosInadimplenciaSheet.CreateRow(0);

                for (var x = 0; x < arrayFirstHeader.Length; x++)
                {
                    var cell = sacadosInadimplenciaDataHeaderRow.CreateCell(x);
                    cell.SetCellValue(arrayFirstHeader[x]);
                }

                for (var x = 0; x < sacadosInadimplencia.Count(); x++)
                {
                    var sacadoInadimplenciaDataRow = sacadosInadimplenciaSheet.CreateRow(x + 1);
                    var cell = sacadoInadimplenciaDataRow.CreateCell(0);
                    cell.SetCellValue(sacadosInadimplencia[x].Nome);
                    cell = sacadoInadimplenciaDataRow.CreateCell(1);
                    cell.SetCellValue(sacadosInadimplencia[x].Cnpj);
                    cell = sacadoInadimplenciaDataRow.CreateCell(2);
                    cell.SetCellValue(sacadosInadimplencia[x].TipoTitulo);
                    cell = sacadoInadimplenciaDataRow.CreateCell(3);
                    cell.SetCellValue(NumberUtils.ConverterDecimalEmNumeroIntEmString(sacadosInadimplencia[x].Faixa_0_15));
                    cell = sacadoInadimplenciaDataRow.CreateCell(4);
                    cell.SetCellValue(NumberUtils.ConverterDecimalEmNumeroIntEmString(sacadosInadimplencia[x].Faixa_16_30));
                    cell = sacadoInadimplenciaDataRow.CreateCell(5);
                    cell.SetCellValue(NumberUtils.ConverterDecimalEmNumeroIntEmString(sacadosInadimplencia[x].Faixa_31_60));
                    cell = sacadoInadimplenciaDataRow.CreateCell(6);
                    cell.SetCellValue(NumberUtils.ConverterDecimalEmNumeroIntEmString(sacadosInadimplencia[x].Faixa_61_720));
                    cell = sacadoInadimplenciaDataRow.CreateCell(7);
                    cell.SetCellValue(NumberUtils.ConverterDecimalEmNumeroIntEmString(sacadosInadimplencia[x].Faixa_720_0));
                    cell = sacadoInadimplenciaDataRow.CreateCell(8);
                    cell.SetCellValue(NumberUtils.ConvertToNumberFormat(sacadosInadimplencia[x].Valor).Replace(".", ""));
                    cell = sacadoInadimplenciaDataRow.CreateCell(9);
                    cell.SetCellValue(NumberUtils.ConverterDecimalEmStringComVirgula(sacadosInadimplencia[x].Percentual));
                }

                for (int i = 0; i < arrayFirstHeader.Length; i++)
                {
                    sacadosInadimplenciaSheet.AutoSizeColumn(i);
                }
                #endregion

                #region PDD Cedente
                // The PDD rows carry FaixaPDD, De and Ate instead of the day buckets, which is why
                // these sheets use arraySecondHeader.
                var cedentesPDD = dashBoardNegocio.ConsultaQuadroConcentracaoPDDCedente(data, IdCarteira, 20).ToList();
                var cedentesPDDSheet = workbook.CreateSheet("PDD - Por Cedente");
                var cedentesPDDDataHeaderRow = cedentesPDDSheet.CreateRow(0);

                for (var x = 0; x < arraySecondHeader.Length; x++)
                {
                    var cell = cedentesPDDDataHeaderRow.CreateCell(x);
                    cell.SetCellValue(arraySecondHeader[x]);
                }

                for (var x = 0; x < cedentesPDD.Count(); x++)
                {
                    var cedentesPDDDataRow = cedentesPDDSheet.CreateRow(x + 1);
                    var cell = cedentesPDDDataRow.CreateCell(0);
                    cell.SetCellValue(cedentesPDD[x].Nome);
                    cell = cedentesPDDDataRow.CreateCell(1);
                    cell.SetCellValue(cedentesPDD[x].Cnpj);
                    cell = cedentesPDDDataRow.CreateCell(2);
                    cell.SetCellValue(cedentesPDD[x].TipoTitulo);
                    cell = cedentesPDDDataRow.CreateCell(3);
                    cell.SetCellValue(NumberUtils.ConvertToNumberFormat(cedentesPDD[x].Valor).Replace(".", ""));
                    cell = cedentesPDDDataRow.CreateCell(4);
                    cell.SetCellValue(NumberUtils.ConverterDecimalEmStringComVirgula(cedentesPDD[x].Percentual));
                    cell = cedentesPDDDataRow.CreateCell(5);
                    // FaixaPDD, De and Ate are written as returned by the query, without the
                    // number helpers applied to Valor and Percentual.
                    cell.SetCellValue(cedentesPDD[x].FaixaPDD);
                    cell = cedentesPDDDataRow.CreateCell(6);
                    cell.SetCellValue(cedentesPDD[x].De);
                    cell = cedentesPDDDataRow.CreateCell(7);
                    cell.SetCellValue(cedentesPDD[x].Ate);
                }
                for (int i = 0; i < arraySecondHeader.Length; i++)
                {
                    cedentesPDDSheet.AutoSizeColumn(i);
                }
                #endregion

                #region PDD Sacados
                var sacadosPDD = dashBoardNegocio.ConsultaQuadroConcentracaoPDDSacado(data, IdCarteira, 20).ToList();
                var sacadosPDDSheet = workbook.CreateSheet("PDD - Por Sacados");
                var sacadosPDDDataHeaderRow = sacadosPDDSheet.CreateRow(0);
                for (var x = 0; x < arraySecondHeader.Length; x++)
                {
                    var cell = sacadosPDDDataHeaderRow.CreateCell(x);
                    cell.SetCellValue(arraySecondHeader[x]);
                }

                // Same eight-column layout as the cedente PDD sheet, filled from the sacado PDD
                // query.
                for (var x = 0; x < sacadosPDD.Count(); x++)
                {
                    var sacadosPDDDataRow = sacadosPDDSheet.CreateRow(x + 1);
                    var cell = sacadosPDDDataRow.CreateCell(0);
                    cell.SetCellValue(sacadosPDD[x].Nome);
                    cell = sacadosPDDDataRow.CreateCell(1);
                    cell.SetCellValue(sacadosPDD[x].Cnpj);
                    cell = sacadosPDDDataRow.CreateCell(2);
                    cell.SetCellValue(sacadosPDD[x].TipoTitulo);
                    cell = sacadosPDDDataRow.CreateCell(3);
                    cell.SetCellValue(NumberUtils.ConvertToNumberFormat(sacadosPDD[x].Valor).Replace(".", ""));
                    cell = sacadosPDDDataRow.CreateCell(4);
                    cell.SetCellValue(NumberUtils.ConverterDecimalEmStringComVirgula(sacadosPDD[x].Percentual));
                    cell = sacadosPDDDataRow.CreateCell(5);
                    cell.SetCellValue(sacadosPDD[x].FaixaPDD);
                    cell = sacadosPDDDataRow.CreateCell(6);
                    cell.SetCellValue(sacadosPDD[x].De);
                    cell = sacadosPDDDataRow.CreateCell(7);
                    cell.SetCellValue(sacadosPDD[x].Ate);
                }

                for (int i = 0; i < arraySecondHeader.Length; i++)
                {
                    sacadosPDDSheet.AutoSizeColumn(i);
                }
                #endregion
                
                // Write serialises the whole workbook into the stream. Close then ends the stream,
                // and ToArray below still works because a MemoryStream keeps its buffer readable
                // after closing.
                workbook.Write(memoryStream);
                memoryStream.Close();
            }
            catch (Exception)
            {
                throw new Exception("Erro ao exportar, tente novamente");
            }            

            // ToArray copies the full content regardless of the stream position, so no rewind is
            // needed before building the file result.
            var buffer = memoryStream.ToArray();
            // Only the xlsx content type is set; no download file name is given.
            return File(buffer, "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet");
        }
        /// <summary>
        /// Renders a partial view to a string. It assigns the model to the controller's ViewData,
        /// finds the view through the registered view engines, and renders it into a StringWriter
        /// with the current ControllerContext and TempData. It releases the view back to its engine
        /// before returning the text.
        /// </summary>
        private string RenderRazorViewToString(string viewName, object model)
        {
            // This overwrites the model on the controller's shared ViewData, replacing any model
            // set earlier in the same request.
            ViewData.Model = model;
            using (var sw = new StringWriter())
            {
                // If no engine finds viewName, viewResult.View is null and the Render call below
                // throws, so the name must resolve to a partial view.
                var viewResult = ViewEngines.Engines.FindPartialView(ControllerContext, viewName);
                var viewContext = new ViewContext(ControllerContext, viewResult.View, ViewData, TempData, sw);
                viewResult.View.Render(viewContext, sw);
                // The view is released only after rendering has written everything into the
                // StringWriter, so the returned text is complete.
                viewResult.ViewEngine.ReleaseView(ControllerContext, viewResult.View);
                return sw.GetStringBuilder().ToString();
            }
        }        
    }
}
