/*
 * Reads the stored dashboard rows of one portfolio over a date range. Each row is joined to the
 * portfolio's name and to the legacy quota history for closing net worth, and the result can be
 * written to an .xlsx workbook. ConsultarEvolucaoPatrimonial maps the rows to view models.
 * ConsultarEvolucaoPatrimonialDataTable runs the same query with display column titles, and
 * ExportarExcel turns that table into a formatted sheet returned as bytes. Both queries read
 * DashBoardQuadrosInicias, so only dates already processed there appear.
 */
using System;
using System.Collections.Generic;
using System.Data;
using EvraTix.Dados;
using EvraTix.Helpers;
using EvraTix.Repositorio;
using ALROREN.Model.ViewModel;

namespace EvraTix
{
    public class EvolucaoPatrimonialNegocio : IDisposable
    {
        /// <summary>
        /// Passed to each SATDao; the class holds no other state, so Dispose has nothing to
        /// release.
        /// </summary>
        readonly string ConnectionStringSat = ConnectionStringHelper.GetAtlasRecConnectionString();

        public void Dispose()
        {
        }

        public List<EvolucaoPatrimonialVM> ConsultarEvolucaoPatrimonial(int idCarteira, DateTime dataInicio, DateTime dataFim)
        {
            // The amount still to fall due is receivables minus overdue, e.g. 100 and 30 give 70.
            // PL Total is the closing net worth from the history table, or receivables when that
            // is missing or zero. The left join keeps dates with no history row. Dates are written
            // as yyyyMMdd, and both bounds are inclusive.
            var query = $@"
                SELECT  D.Data,
                        C.Id as IdCarteira,
                        C.Nome as NomeCarteira,
                        D.DireitosCreditorios as TotalDireitosCreditorios,
                        D.DireitosCreditorios - D.VencidosNaoPagos as TotalDireitosAVencer,
                        D.VencidosNaoPagos as TotalVencidosNaoPagos,
                        D.Pdd as ProvisaoParaPerdas,
                        CASE WHEN H.PLFechamento IS NULL OR H.PLFechamento = 0
                             THEN D.DireitosCreditorios
                             ELSE H.PLFechamento
                        END as PLTotal
                FROM    Carteira C
                INNER JOIN DashBoardQuadrosInicias D ON C.Id = D.IdCarteira
                LEFT JOIN HistoricoCotaLegado H ON H.IdCarteiraREC = C.Id AND H.DataPos = D.[Data]
                WHERE   C.Id = {idCarteira}
                AND     D.[Data] >= '{dataInicio:yyyyMMdd}'
                AND     D.[Data] <= '{dataFim:yyyyMMdd}'
                ORDER BY D.Data";

            using (var dao = new SATDao(ConnectionStringSat))
            {
                var retorno = dao.ConsultaListaGenerica<EvolucaoPatrimonialVM>(query);
                // A null result from the DAO becomes an empty list, so callers can loop over it
                // without a null check.
                return retorno ?? new List<EvolucaoPatrimonialVM>();
            }
        }

        public DataTable ConsultarEvolucaoPatrimonialDataTable(int idCarteira, DateTime dataInicio, DateTime dataFim)
        {
            // Same selection and ordering as ConsultarEvolucaoPatrimonial. Here the aliases are
            // the column titles shown in the exported sheet, and the portfolio id is left out.
            var query = $@"
                SELECT  D.Data as [Data],
                        C.Nome as [Carteira],
                        D.DireitosCreditorios as [Total Direitos Creditórios],
                        D.DireitosCreditorios - D.VencidosNaoPagos as [Total Direitos à Vencer],
                        D.VencidosNaoPagos as [Total Vencidos e Não Pagos],
                        D.Pdd as [Provisão para Perdas],
                        CASE WHEN H.PLFechamento IS NULL OR H.PLFechamento = 0
                             THEN D.DireitosCreditorios
                             ELSE H.PLFechamento
                        END as [PL Total]
                FROM    Carteira C
                INNER JOIN DashBoardQuadrosInicias D ON C.Id = D.IdCarteira
                LEFT JOIN HistoricoCotaLegado H ON H.IdCarteiraREC = C.Id AND H.DataPos = D.[Data]
                WHERE   C.Id = {idCarteira}
                AND     D.[Data] >= '{dataInicio:yyyyMMdd}'
                AND     D.[Data] <= '{dataFim:yyyyMMdd}'
                ORDER BY D.Data";

            using (var dao = new SATDao(ConnectionStringSat))
            {
                return dao.Consulta(query, ConnectionStringSat);
            }
        }

        public byte[] ExportarExcel(int idCarteira, DateTime dataInicio, DateTime dataFim, string nomeCarteira)
        {
            // The DataTable's column names become the header row, so renaming a query alias
            // renames the sheet column.
            var dt = ConsultarEvolucaoPatrimonialDataTable(idCarteira, dataInicio, dataFim);
            
            var workbook = new NPOI.XSSF.UserModel.XSSFWorkbook();
            var sheet = workbook.CreateSheet("Evolução Patrimonial");

            // Estilo para cabeçalho
            var headerStyle = workbook.CreateCellStyle();
            var headerFont = workbook.CreateFont();
            headerFont.IsBold = true;
            headerStyle.SetFont(headerFont);
            headerStyle.FillForegroundColor = NPOI.SS.UserModel.IndexedColors.Grey25Percent.Index;
            headerStyle.FillPattern = NPOI.SS.UserModel.FillPattern.SolidForeground;
            headerStyle.BorderBottom = NPOI.SS.UserModel.BorderStyle.Thin;
            headerStyle.BorderTop = NPOI.SS.UserModel.BorderStyle.Thin;
            headerStyle.BorderLeft = NPOI.SS.UserModel.BorderStyle.Thin;
            headerStyle.BorderRight = NPOI.SS.UserModel.BorderStyle.Thin;

            // Estilo para células com borda
            var borderStyle = workbook.CreateCellStyle();
            borderStyle.BorderBottom = NPOI.SS.UserModel.BorderStyle.Thin;
            borderStyle.BorderTop = NPOI.SS.UserModel.BorderStyle.Thin;
            borderStyle.BorderLeft = NPOI.SS.UserModel.BorderStyle.Thin;
            borderStyle.BorderRight = NPOI.SS.UserModel.BorderStyle.Thin;

            // Estilo para valores monetários (2 casas decimais)
            var valorStyle = workbook.CreateCellStyle();
            // CloneStyleFrom copies the thin borders, so number and date cells keep the same
            // outline as text cells.
            valorStyle.CloneStyleFrom(borderStyle);
            var valorFormat = workbook.CreateDataFormat();
            valorStyle.DataFormat = valorFormat.GetFormat("#,##0.00");

            // Estilo para data no formato dd/MM/yyyy
            var dateStyle = workbook.CreateCellStyle();
            dateStyle.CloneStyleFrom(borderStyle);
            var dateFormat = workbook.CreateDataFormat();
            dateStyle.DataFormat = dateFormat.GetFormat("dd/MM/yyyy");

            // Cabeçalho
            var headerRow = sheet.CreateRow(0);
            for (int c = 0; c < dt.Columns.Count; c++)
            {
                var cell = headerRow.CreateCell(c);
                cell.SetCellValue(dt.Columns[c].ColumnName);
                cell.CellStyle = headerStyle;
            }

            // Dados
            for (int r = 0; r < dt.Rows.Count; r++)
            {
                // Data rows start at index 1, below the header row at 0.
                var row = sheet.CreateRow(r + 1);
                for (int c = 0; c < dt.Columns.Count; c++)
                {
                    var cell = row.CreateCell(c);
                    var value = dt.Rows[r][c];
                    
                    // Tratar valores nulos
                    if (value == null || value == DBNull.Value)
                    {
                        cell.SetCellValue("");
                        cell.CellStyle = borderStyle;
                    }
                    // Valores monetários (decimal/double)
                    else if (value is decimal || value is double || value is float)
                    {
                        cell.SetCellValue(Convert.ToDouble(value));
                        cell.CellStyle = valorStyle;
                    }
                    // Datas
                    else if (value is DateTime dateValue)
                    {
                        cell.SetCellValue(dateValue);
                        cell.CellStyle = dateStyle;
                    }
                    // Texto
                    else
                    {
                        cell.SetCellValue(value.ToString());
                        cell.CellStyle = borderStyle;
                    }
                }
            }

            // Auto ajustar colunas
            for (int c = 0; c < dt.Columns.Count; c++)
            {
                // Runs after every row is written, so the widths fit the data as well as the
                // headers.
                sheet.AutoSizeColumn(c);
            }

            // Salvar em MemoryStream
            using (var ms = new System.IO.MemoryStream())
            {
                // The whole workbook is built in memory, and the returned array is the complete
                // .xlsx content.
                workbook.Write(ms);
                return ms.ToArray();
            }
        }
    }
}
