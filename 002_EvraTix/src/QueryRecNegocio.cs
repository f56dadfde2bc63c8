/*
 * Keeps saved SQL queries and per-user favorites in two tables, accessed through Dapper and
 * ADO.NET. Each method opens its own connection, so the class holds no open resources and Dispose
 * does nothing. Execution loads a query by Id, puts the placeholder values into its text, runs it
 * with no timeout and returns a DataTable. That table can then be checked for size and turned into
 * an Excel workbook or a landscape A4 PDF, each returned as a byte array.
 */
using ALROREN.Model;
using ClosedXML.Excel;
using Dapper;
using EvraTix.Helpers;
using PdfSharp;
using PdfSharp.Drawing;
using PdfSharp.Fonts;
using PdfSharp.Pdf;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace EvraTix
{
    /// <summary>
    /// Consultas SQL salvas (tabela QueryRec) com os favoritos de cada usuário (QueryRecFavorito):
    /// cadastro, execução por carteira e período e exportação do resultado (Excel/PDF). Na
    /// consulta, {0} é o Id da carteira e {1}/{2} as datas inicial/final ('yyyyMMdd'); os mesmos
    /// valores também vão como @IdCarteira, @DataInicio e @DataFinal.
    /// </summary>
    public partial class QueryRecNegocio : IDisposable
    {
        /// <summary>
        /// This marker is matched anywhere in Descricao, ignoring case, to mark queries hidden from
        /// clients.
        /// </summary>
        private const string MarcaInterna = "[SAT]";
        /// <summary>
        /// The connection string is read once, when the object is created.
        /// </summary>
        private readonly string connStr = ConnectionStringHelper.GetAtlasRecConnectionString();

        public void Dispose()
        {
        }

        #region Cadastro

        public List<QueryRecModel> ListarTodos()
        {
            using (var conn = new SqlConnection(connStr))
            {
                var consultas = conn.Query<QueryRecModel>("select Id, Descricao, TituloResumido, Consulta, MostrarTela from QueryRec").ToList();
                var favoritos = conn.Query<QueryRecFavorito>("select Id, IdQuery, GuidUsuario from QueryRecFavorito").ToList();
                // Both tables are read in full, and favorites are attached in memory by IdQuery. A
                // query with no favorites gets an empty list.
                consultas.ForEach(c => c.Favoritos = favoritos.Where(f => f.IdQuery == c.Id).ToList());
                return consultas;
            }
        }

        /// <summary>
        /// As consultas dos clientes: todas menos as marcadas "[SAT]" na descrição.
        /// </summary>
        public List<QueryRecModel> ListarTodosClientes()
        {
            // A null description counts as empty, so that query is kept. The marker written as
            // "[sat]", or in any other case, is also excluded.
            return ListarTodos().Where(x => (x.Descricao ?? "").IndexOf(MarcaInterna, StringComparison.OrdinalIgnoreCase) < 0).ToList();
        }

        public QueryRecModel ListarPorId(int id)
        {
            using (var conn = new SqlConnection(connStr))
            {
                var consulta = conn.Query<QueryRecModel>("select Id, Descricao, TituloResumido, Consulta, MostrarTela from QueryRec where Id = @id", new { id }).FirstOrDefault();
                // Returns null when the Id is unknown. Favorites are loaded only for a query that
                // was found.
                if (consulta != null)
                    consulta.Favoritos = conn.Query<QueryRecFavorito>("select Id, IdQuery, GuidUsuario from QueryRecFavorito where IdQuery = @id", new { id }).ToList();
                return consulta;
            }
        }

        /// <summary>
        /// Grava e retorna vazio (o Id novo fica no model).
        /// </summary>
        public string Criar(QueryRecModel model)
        {
            using (var conn = new SqlConnection(connStr))
            {
                // The insert and scope_identity run in one batch on the same connection, so the Id
                // read back is the one generated by this insert.
                model.Id = conn.ExecuteScalar<int>("insert into QueryRec (Descricao, TituloResumido, Consulta, MostrarTela) values (@Descricao, @TituloResumido, @Consulta, @MostrarTela); " +
                                                   "select cast(scope_identity() as int)", model);
            }
            return string.Empty;
        }

        public string Atualizar(QueryRecModel model)
        {
            using (var conn = new SqlConnection(connStr))
            {
                conn.Execute("update QueryRec set Descricao = @Descricao, TituloResumido = @TituloResumido, Consulta = @Consulta, MostrarTela = @MostrarTela where Id = @Id", model);
            }
            return string.Empty;
        }

        /// <summary>
        /// Exclui a consulta e os favoritos dela; retorna vazio.
        /// </summary>
        public string Excluir(int id)
        {
            using (var conn = new SqlConnection(connStr))
            {
                // Favorites are deleted first because they point to the query by IdQuery.
                conn.Execute("delete from QueryRecFavorito where IdQuery = @id", new { id });
                conn.Execute("delete from QueryRec where Id = @id", new { id });
            }
            return string.Empty;
        }

        /// <summary>
        /// Marca ou desmarca a consulta como favorita do usuário; retorna se ficou favorita.
        /// </summary>
        public bool ToggleFavorito(int idConsulta, string guidUsuario)
        {
            // A guid string that does not parse throws before any database call is made.
            var usuario = Guid.Parse(guidUsuario);
            using (var conn = new SqlConnection(connStr))
            {
                var removidos = conn.Execute("delete from QueryRecFavorito where IdQuery = @idConsulta and GuidUsuario = @usuario", new { idConsulta, usuario });
                // A deleted row means the query was a favorite and is now unmarked. Otherwise a
                // row is inserted and the query becomes a favorite.
                if (removidos > 0) return false;

                conn.Execute("insert into QueryRecFavorito (IdQuery, GuidUsuario) values (@idConsulta, @usuario)", new { idConsulta, usuario });
                return true;
            }
        }

        #endregion

        #region Execução

        /// <summary>
        /// Executa a consulta salva para a carteira (0 = todas) e o período.
        /// </summary>
        public DataTable ConsultaExecucaoConsulta(int idCarteira, DateTime dataInicio, DateTime dataFinal, int idConsulta)
        {
            // An unknown Id throws instead of returning an empty table.
            var consulta = ListarPorId(idConsulta) ?? throw new Exception("Consulta não encontrada.");
            // Only {0}, {1} and {2} are replaced in the text. For portfolio 7, {0} becomes 7 and
            // the two dates become eight-digit yyyyMMdd strings, while any other braces are left
            // as written.
            var sql = Regex.Replace(consulta.Consulta, @"\{([0-2])\}", m =>
                m.Groups[1].Value == "0" ? idCarteira.ToString(CultureInfo.InvariantCulture)
                : (m.Groups[1].Value == "1" ? dataInicio : dataFinal).ToString("yyyyMMdd"));

            var tabela = new DataTable();
            // The command is created with CommandTimeout 0, which lets a long query run without
            // timing out.
            using (var conn = new SqlConnection(connStr))
            using (var cmd = new SqlCommand(sql, conn) { CommandTimeout = 0 })
            {
                // The parameters are added even when the text uses only the placeholders. The
                // dates are passed without their time part.
                cmd.Parameters.AddWithValue("@IdCarteira", idCarteira);
                cmd.Parameters.AddWithValue("@DataInicio", dataInicio.Date);
                cmd.Parameters.AddWithValue("@DataFinal", dataFinal.Date);
                using (var adapter = new SqlDataAdapter(cmd))
                {
                    adapter.Fill(tabela);
                }
            }
            return tabela;
        }

        public bool IsLargeVolume(DataTable dataTable, int limiteLinhas)
        {
            // The test is strictly greater than: with a limit of 1000, exactly 1000 rows does not
            // count as large. A null table never does.
            return dataTable != null && dataTable.Rows.Count > limiteLinhas;
        }

        #endregion

        #region Exportação

        public byte[] ExportToExcel(DataTable dataTable, string nomeArquivo)
        {
            using (var workbook = new XLWorkbook())
            using (var stream = new MemoryStream())
            {
                // Removes the characters Excel forbids in sheet names and cuts the name to Excel's
                // 31-character limit. A name made only of forbidden characters falls back to
                // "Consulta".
                var nomePlanilha = new string((nomeArquivo ?? "Consulta").Where(c => !"[]*?/\\:".Contains(c)).Take(31).ToArray());
                var planilha = workbook.Worksheets.Add(string.IsNullOrEmpty(nomePlanilha) ? "Consulta" : nomePlanilha);
                // A table without columns produces a workbook with one empty sheet.
                if (dataTable != null && dataTable.Columns.Count > 0)
                {
                    planilha.Cell(1, 1).InsertTable(dataTable);
                    planilha.Columns().AdjustToContents();
                }
                workbook.SaveAs(stream);
                return stream.ToArray();
            }
        }

        /// <summary>
        /// PDF (A4 paisagem) com o título, os filtros (rótulo: valor), os gráficos enviados pela tela
        /// (imagens base64) e a tabela do resultado.
        /// </summary>
        public byte[] ExportToPdf(DataTable dataTable, string titulo, Dictionary<string, string> filtros, List<ChartDataModel> graficos)
        {
            // This is called before any of the fonts below are created.
            FontesDoSistema.Registrar();

            // Sizes are in points: a 30-point margin on each side and 12-point rows.
            const double margem = 30, alturaLinha = 12;
            var documento = new PdfDocument();
            documento.Info.Title = titulo ?? "Consulta";
            var fonteTitulo = new XFont("DejaVu Sans", 14, XFontStyleEx.Bold);
            var fonteNegrito = new XFont("DejaVu Sans", 7, XFontStyleEx.Bold);
            var fonte = new XFont("DejaVu Sans", 7, XFontStyleEx.Regular);

            XGraphics g = null;
            double y = 0, largura = 0, altura = 0;
            // Disposes the previous page's graphics, adds an A4 landscape page, computes the
            // usable width and the bottom limit, and resets y to the top margin.
            void NovaPagina()
            {
                g?.Dispose();
                var pagina = documento.AddPage();
                pagina.Size = PageSize.A4;
                pagina.Orientation = PageOrientation.Landscape;
                g = XGraphics.FromPdfPage(pagina);
                largura = pagina.Width.Point - 2 * margem;
                altura = pagina.Height.Point - margem;
                y = margem;
            }
            void Texto(string texto, XFont f, double x, double w)
            {
                texto = texto ?? "";
                // Removes one character at a time until the text fits the cell less 2 points of
                // padding on each side, so long values are cut rather than wrapped.
                while (texto.Length > 0 && g.MeasureString(texto, f).Width > w - 4)
                    texto = texto.Substring(0, texto.Length - 1);
                g.DrawString(texto, f, XBrushes.Black, new XRect(x + 2, y, w - 4, alturaLinha), XStringFormats.CenterLeft);
            }

            // The first page must be created before drawing, because g is null until then.
            NovaPagina();
            g.DrawString(titulo ?? "", fonteTitulo, XBrushes.Black, new XRect(margem, y, largura, 20), XStringFormats.CenterLeft);
            y += 26;
            foreach (var filtro in filtros ?? new Dictionary<string, string>())
            {
                Texto(filtro.Key + ": " + filtro.Value, fonte, margem, largura);
                y += alturaLinha;
            }

            foreach (var grafico in graficos ?? new List<ChartDataModel>())
            {
                // Drops any data-URL prefix up to the first comma, so that only the base64 part is
                // decoded.
                var base64 = grafico.Base64Image.Contains(",") ? grafico.Base64Image.Substring(grafico.Base64Image.IndexOf(',') + 1) : grafico.Base64Image;
                using (var imagem = XImage.FromStream(new MemoryStream(Convert.FromBase64String(base64))))
                {
                    // Images wider than the usable width are scaled down with their proportions
                    // kept. An image twice that width is drawn at half size.
                    var w = Math.Min(largura, imagem.PointWidth);
                    var h = imagem.PointHeight * w / imagem.PointWidth;
                    // The caption line and the image are kept together: if both do not fit below
                    // y, they move to a new page.
                    if (y + alturaLinha + h > altura) NovaPagina();
                    Texto(grafico.Title, fonteNegrito, margem, largura);
                    y += alturaLinha;
                    g.DrawImage(imagem, margem, y, w, h);
                    y += h + alturaLinha;
                }
            }

            if (dataTable != null && dataTable.Columns.Count > 0)
            {
                // The columns share the width equally, so ten columns each get a tenth of it.
                var coluna = largura / dataTable.Columns.Count;
                void Cabecalho()
                {
                    g.DrawRectangle(XBrushes.LightGray, margem, y, largura, alturaLinha);
                    for (int c = 0; c < dataTable.Columns.Count; c++)
                        Texto(dataTable.Columns[c].ColumnName, fonteNegrito, margem + c * coluna, coluna);
                    y += alturaLinha;
                }
                y += alturaLinha;
                // A blank line comes before the table. If the header and one row no longer fit,
                // the table starts on a new page.
                if (y + 2 * alturaLinha > altura) NovaPagina();
                Cabecalho();
                foreach (DataRow linha in dataTable.Rows)
                {
                    // Each new page repeats the header row before the rows continue.
                    if (y + alturaLinha > altura)
                    {
                        NovaPagina();
                        Cabecalho();
                    }
                    for (int c = 0; c < dataTable.Columns.Count; c++)
                    {
                        var valor = linha[c];
                        // Dates at midnight show only the day. Decimals use two places in
                        // Brazilian format, so 1234.5 becomes 1.234,50. Any other value goes
                        // through Convert.ToString, which turns DBNull into empty text.
                        var texto = valor is DateTime data ? (data.TimeOfDay.TotalSeconds == 0 ? data.ToString("dd/MM/yyyy") : data.ToString("dd/MM/yyyy HH:mm:ss"))
                                  : valor is decimal numero ? numero.ToString("N2", CultureInfo.GetCultureInfo("pt-BR"))
                                  : Convert.ToString(valor);
                        Texto(texto, fonte, margem + c * coluna, coluna);
                    }
                    y += alturaLinha;
                }
            }
            // The last page's graphics are released before the document is saved.
            g.Dispose();

            using (var saida = new MemoryStream())
            {
                // The document is saved into memory without closing the stream, so its bytes can
                // then be copied out.
                documento.Save(saida, false);
                return saida.ToArray();
            }
        }

        #endregion
    }
}
