/*
 * Builds an in-memory .xlsx from a list by reflection. Export calls ExportWithNumbers with no
 * numeric columns, and ExportWithNumbers does the work. Each requested property name is resolved
 * once to a PropertyInfo. The bold header goes in row 1 and each item fills one row from row 2.
 * Columns are then autosized, and the workbook is saved into a rewound MemoryStream that the
 * caller must dispose.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ClosedXML.Excel;

namespace Atlas.Rec.Utils.Utils
{
    /// <summary>
    /// Planilha .xlsx de uma lista: uma coluna por propriedade pedida (na ordem dada), com o título de
    /// mesma posição na primeira linha. Sem itens, só os títulos (os modelos de importação).
    /// </summary>
    public static class Excel<T>
    {
        public static MemoryStream Export(IEnumerable<T> itens, string nomePlanilha, string[] propriedades, string[] titulos)
        {
            return ExportWithNumbers(itens, nomePlanilha, propriedades, titulos, null);
        }

        /// <summary>
        /// As colunas de colunasNumericas, que chegam como texto formatado ("1.234,56"), vão como número.
        /// </summary>
        public static MemoryStream ExportWithNumbers(IEnumerable<T> itens, string nomePlanilha, string[] propriedades, string[] titulos, IEnumerable<string> colunasNumericas)
        {
            // A null list means no numeric columns, and repeated names collapse into one entry.
            var numericas = new HashSet<string>(colunasNumericas ?? Enumerable.Empty<string>());
            // A name with no matching public property yields null, so its column keeps a header
            // but stays blank in every row.
            var campos = propriedades.Select(p => typeof(T).GetProperty(p)).ToArray();

            using (var livro = new XLWorkbook())
            {
                // Excel limits sheet names to 31 characters, so a 40-character name keeps only its
                // first 31.
                var planilha = livro.Worksheets.Add(nomePlanilha.Length > 31 ? nomePlanilha.Substring(0, 31) : nomePlanilha);

                for (var c = 0; c < propriedades.Length; c++)
                    planilha.Cell(1, c + 1).Value = c < titulos.Length ? titulos[c] : propriedades[c];
                planilha.Row(1).Style.Font.Bold = true;

                var linha = 2;
                foreach (var item in itens ?? Enumerable.Empty<T>())
                {
                    for (var c = 0; c < campos.Length; c++)
                    {
                        var valor = campos[c]?.GetValue(item);
                        var celula = planilha.Cell(linha, c + 1);

                        // Null values leave the cell empty instead of writing text.
                        if (valor == null)
                            continue;
                        // pt-BR parsing reads "1.234,56" as 1234.56. Text that fails to parse
                        // falls through to the later branches and is written as plain text.
                        if (numericas.Contains(propriedades[c]) && valor is string texto
                            && decimal.TryParse(texto, System.Globalization.NumberStyles.Number, new System.Globalization.CultureInfo("pt-BR"), out var numero))
                            celula.Value = numero;
                        else if (valor is DateTime data)
                            celula.Value = data;
                        else if (valor is decimal || valor is double || valor is float || valor is int || valor is long || valor is short)
                            celula.Value = Convert.ToDecimal(valor);
                        else if (valor is bool logico)
                            celula.Value = logico;
                        else
                            celula.Value = valor.ToString();
                    }
                    linha++;
                }

                planilha.Columns().AdjustToContents();

                var saida = new MemoryStream();
                livro.SaveAs(saida);
                // The stream is rewound so the caller reads the file from the start; it stays open
                // after the workbook is disposed.
                saida.Position = 0;
                return saida;
            }
        }
    }
}
