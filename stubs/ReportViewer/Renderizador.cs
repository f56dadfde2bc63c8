// Part of the Microsoft.Reporting.WebForms stand-in: writes the report's parameters and data sources
// as PDF (PDFsharp 6, fonts read from /usr/share/fonts since PDFsharp has no system fonts off Windows)
// or as XLSX (ClosedXML).
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using ClosedXML.Excel;
using PdfSharp;
using PdfSharp.Drawing;
using PdfSharp.Fonts;
using PdfSharp.Pdf;

namespace Microsoft.Reporting.WebForms
{
    internal static class Renderizador
    {
        private const double Margem = 30, AlturaLinha = 12;
        private static readonly object Trava = new object();

        internal static byte[] Pdf(string titulo, IList<ReportParameter> parametros, IList<(string Nome, DataTable Tabela)> fontes)
        {
            lock (Trava)
            {
                if (GlobalFontSettings.FontResolver == null)
                    GlobalFontSettings.FontResolver = new ResolvedorFontes();
            }

            var documento = new PdfDocument();
            documento.Info.Title = titulo;
            var fonteTitulo = new XFont("DejaVu Sans", 14, XFontStyleEx.Bold);
            var fonteNegrito = new XFont("DejaVu Sans", 8, XFontStyleEx.Bold);
            var fonte = new XFont("DejaVu Sans", 8, XFontStyleEx.Regular);

            XGraphics g = null;
            PdfPage pagina = null;
            double y = 0;
            void NovaPagina()
            {
                g?.Dispose();
                pagina = documento.AddPage();
                pagina.Size = PageSize.A4;
                pagina.Orientation = PageOrientation.Landscape;
                g = XGraphics.FromPdfPage(pagina);
                y = Margem;
            }
            bool Cabe(double altura) => y + altura <= pagina.Height.Point - Margem;
            void Texto(string texto, XFont f, double x, double largura)
            {
                g.DrawString(Cortar(g, texto, f, largura - 4), f, XBrushes.Black, new XRect(x + 2, y, largura - 4, AlturaLinha), XStringFormats.CenterLeft);
            }

            NovaPagina();
            var largura = pagina.Width.Point - 2 * Margem;
            g.DrawString(titulo, fonteTitulo, XBrushes.Black, new XRect(Margem, y, largura, 20), XStringFormats.CenterLeft);
            y += 26;

            foreach (var p in parametros)
            {
                if (!Cabe(AlturaLinha)) NovaPagina();
                Texto(p.Name + ": " + string.Join(", ", p.Values.Cast<string>()), fonte, Margem, largura);
                y += AlturaLinha;
            }

            foreach (var (nome, tabela) in fontes)
            {
                y += AlturaLinha;
                if (!Cabe(3 * AlturaLinha)) NovaPagina();
                Texto($"{nome} ({tabela.Rows.Count} linhas)", fonteNegrito, Margem, largura);
                y += AlturaLinha + 2;
                if (tabela.Columns.Count == 0) continue;

                // each column as wide as its header and values; a table wider than the page goes in bands of
                // columns, each band repeating the row's first column
                var larguras = new double[tabela.Columns.Count];
                for (int c = 0; c < larguras.Length; c++)
                {
                    var w = g.MeasureString(tabela.Columns[c].ColumnName, fonteNegrito).Width;
                    foreach (DataRow linha in tabela.Rows)
                        w = Math.Max(w, g.MeasureString(Formatar(linha[c]), fonte).Width);
                    larguras[c] = Math.Min(w + 8, c == 0 ? (larguras.Length == 1 ? largura : largura / 2) : largura - larguras[0]);
                }
                var faixas = new List<List<int>> { new List<int> { 0 } };
                for (int c = 1; c < larguras.Length; c++)
                {
                    var ultima = faixas.Last();
                    if (ultima.Count > 1 && ultima.Sum(i => larguras[i]) + larguras[c] > largura)
                        faixas.Add(ultima = new List<int> { 0 });
                    ultima.Add(c);
                }

                foreach (var faixa in faixas)
                {
                    var larguraFaixa = faixa.Sum(i => larguras[i]);
                    void Cabecalho()
                    {
                        g.DrawRectangle(XBrushes.LightGray, Margem, y, larguraFaixa, AlturaLinha);
                        var x = Margem;
                        foreach (var c in faixa)
                        {
                            Texto(tabela.Columns[c].ColumnName, fonteNegrito, x, larguras[c]);
                            x += larguras[c];
                        }
                        y += AlturaLinha;
                    }
                    if (faixa != faixas[0]) y += AlturaLinha;
                    if (!Cabe(2 * AlturaLinha)) NovaPagina();
                    Cabecalho();
                    foreach (DataRow linha in tabela.Rows)
                    {
                        if (!Cabe(AlturaLinha))
                        {
                            NovaPagina();
                            Cabecalho();
                        }
                        var x = Margem;
                        foreach (var c in faixa)
                        {
                            Texto(Formatar(linha[c]), fonte, x, larguras[c]);
                            x += larguras[c];
                        }
                        g.DrawLine(XPens.LightGray, Margem, y + AlturaLinha, Margem + larguraFaixa, y + AlturaLinha);
                        y += AlturaLinha;
                    }
                }
            }
            g.Dispose();

            using (var saida = new MemoryStream())
            {
                documento.Save(saida, false);
                return saida.ToArray();
            }
        }

        internal static byte[] Xlsx(string titulo, IList<ReportParameter> parametros, IList<(string Nome, DataTable Tabela)> fontes)
        {
            using (var pasta = new XLWorkbook())
            {
                var aba = pasta.Worksheets.Add("Parametros");
                aba.Cell(1, 1).Value = titulo;
                aba.Cell(1, 1).Style.Font.Bold = true;
                aba.Cell(3, 1).Value = "Parâmetro";
                aba.Cell(3, 2).Value = "Valor";
                var linha = 4;
                foreach (var p in parametros)
                {
                    aba.Cell(linha, 1).Value = p.Name;
                    aba.Cell(linha, 2).Value = string.Join(", ", p.Values.Cast<string>());
                    linha++;
                }

                var usados = new HashSet<string>(StringComparer.OrdinalIgnoreCase) { "Parametros" };
                var indice = 0;
                foreach (var (nome, tabela) in fontes)
                {
                    indice++;
                    var nomeAba = new string((nome ?? "Dados").Where(ch => "[]:*?/\\".IndexOf(ch) < 0).ToArray());
                    nomeAba = nomeAba.Length == 0 ? "Dados" : nomeAba.Substring(0, Math.Min(28, nomeAba.Length));
                    var unico = nomeAba;
                    for (int n = 2; usados.Contains(unico); n++) unico = nomeAba + n;
                    usados.Add(unico);
                    var abaDados = pasta.Worksheets.Add(unico);
                    if (tabela.Columns.Count > 0)
                        abaDados.Cell(1, 1).InsertTable(tabela, "Tabela" + indice, true);
                }

                using (var saida = new MemoryStream())
                {
                    pasta.SaveAs(saida);
                    return saida.ToArray();
                }
            }
        }

        private static string Formatar(object valor)
        {
            switch (valor)
            {
                case null:
                case DBNull _: return "";
                case DateTime d: return d.TimeOfDay == TimeSpan.Zero ? d.ToString("d", CultureInfo.CurrentCulture) : d.ToString("g", CultureInfo.CurrentCulture);
                case decimal m: return m.ToString("N2", CultureInfo.CurrentCulture);
                case double n: return n.ToString("N2", CultureInfo.CurrentCulture);
                case float f: return f.ToString("N2", CultureInfo.CurrentCulture);
                default: return Convert.ToString(valor, CultureInfo.CurrentCulture);
            }
        }

        private static string Cortar(XGraphics g, string texto, XFont fonte, double largura)
        {
            texto = texto ?? "";
            if (g.MeasureString(texto, fonte).Width <= largura) return texto;
            while (texto.Length > 0 && g.MeasureString(texto + "…", fonte).Width > largura)
                texto = texto.Substring(0, texto.Length - 1);
            return texto + "…";
        }

        /// <summary>Every family maps to DejaVu Sans (regular or bold), read from the system's fonts.</summary>
        private sealed class ResolvedorFontes : IFontResolver
        {
            public FontResolverInfo ResolveTypeface(string familyName, bool isBold, bool isItalic) =>
                new FontResolverInfo(isBold ? "DejaVuSans-Bold" : "DejaVuSans");

            public byte[] GetFont(string faceName)
            {
                foreach (var pasta in new[] { "/usr/share/fonts", "/usr/local/share/fonts" })
                {
                    if (!Directory.Exists(pasta)) continue;
                    var arquivo = Directory.GetFiles(pasta, faceName + ".ttf", SearchOption.AllDirectories).FirstOrDefault();
                    if (arquivo != null) return File.ReadAllBytes(arquivo);
                }
                throw new FileNotFoundException($"Fonte {faceName}.ttf não encontrada em /usr/share/fonts (pacote fonts-dejavu-core).");
            }
        }
    }
}
