/*
 * Runs SQL typed into a console for master users against the REC database. ValidarComando and
 * ExecutarQuery both pass the text through LimparComando, which strips the screen marker and
 * comments, and both take its first word as the command kind. ValidarComando accepts a kind from
 * the allowed list only when the blocked-word pattern finds no match, and ExecutarQuery does not
 * call it itself. Reads return column names and rows, other commands return the affected count,
 * and database errors come back in the result instead of being thrown.
 */
using EvraTix.Helpers;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Linq;
using System.Text.RegularExpressions;

namespace EvraTix.Ferramentas
{
    /// <summary>
    /// Console SQL dos usuários master sobre a base REC: só consultas e DML simples (SELECT, WITH,
    /// INSERT, UPDATE, DELETE); comandos de estrutura, permissão e execução são bloqueados.
    /// </summary>
    public class QueryAnalyserNegocio : IDisposable
    {
        /// <summary>
        /// A prefix the screen may put before the text; LimparComando removes it only at the very
        /// start, ignoring case.
        /// </summary>
        private const string Marcador = "--TMDNW--cmdSELECT";
        /// <summary>
        /// Compared with the upper-cased first word, so "select" and "Select(" both count as
        /// SELECT.
        /// </summary>
        private static readonly string[] _comandosPermitidos = { "SELECT", "WITH", "INSERT", "UPDATE", "DELETE" };
        /// <summary>
        /// Word boundaries keep a name like CREATED_AT from matching CREATE. The pattern scans the
        /// whole cleaned text, so a blocked word anywhere, even inside a string literal, rejects
        /// the command.
        /// </summary>
        private static readonly Regex _comandosBloqueados = new Regex(
            @"\b(DROP|TRUNCATE|ALTER|CREATE|GRANT|REVOKE|DENY|EXEC|EXECUTE|SHUTDOWN|BACKUP|RESTORE|DBCC|MERGE|OPENROWSET|OPENQUERY|OPENDATASOURCE|BULK|KILL|USE|sp_\w+|xp_\w+)\b",
            RegexOptions.IgnoreCase | RegexOptions.Compiled);

        /// <summary>
        /// Read once per instance; each execution opens and disposes its own connection.
        /// </summary>
        private readonly string connStr = ConnectionStringHelper.GetAtlasRecConnectionString();

        /// <summary>
        /// Nothing to release, because connections live only inside ExecutarQuery.
        /// </summary>
        public void Dispose()
        {
        }

        public bool ValidarComando(string sqlCommand)
        {
            var comando = LimparComando(sqlCommand);
            // Text that is empty once the marker and comments are removed is rejected.
            if (comando == string.Empty) return false;

            // Splitting on '(' as well means text such as "(SELECT 1)" still yields SELECT; a null
            // first word fails the Contains check.
            var primeiraPalavra = comando.Split(new[] { ' ', '\t', '\r', '\n', '(' }, StringSplitOptions.RemoveEmptyEntries).FirstOrDefault()?.ToUpperInvariant();
            return _comandosPermitidos.Contains(primeiraPalavra) && !_comandosBloqueados.IsMatch(comando);
        }

        /// <summary>
        /// Executa o comando: SELECT/WITH devolvem colunas e linhas; os demais, as linhas afetadas.
        /// Erros do banco voltam em ErrorMessage.
        /// </summary>
        public QueryAnalyserResultado ExecutarQuery(string sqlCommand)
        {
            var comando = LimparComando(sqlCommand);
            // Empty text gives an empty kind, which then goes down the non-query branch.
            var tipo = comando.Split(new[] { ' ', '\t', '\r', '\n', '(' }, StringSplitOptions.RemoveEmptyEntries).FirstOrDefault()?.ToUpperInvariant() ?? string.Empty;
            var resultado = new QueryAnalyserResultado { CommandType = tipo, ExecutedAt = DateTime.Now };
            // The timing covers opening the connection and running the command, and it is recorded
            // even after a database error.
            var cronometro = Stopwatch.StartNew();

            try
            {
                using (var conn = new SqlConnection(connStr))
                using (var cmd = new SqlCommand(comando, conn))
                {
                    conn.Open();
                    // Only SELECT and WITH are read into a table; every other first word runs as a
                    // non-query.
                    if (tipo == "SELECT" || tipo == "WITH")
                    {
                        var tabela = new DataTable();
                        using (var adapter = new SqlDataAdapter(cmd))
                        {
                            adapter.Fill(tabela);
                        }
                        resultado.Columns = tabela.Columns.Cast<DataColumn>().Select(c => c.ColumnName).ToList();
                        // Each row becomes a dictionary keyed by column name, with DBNull turned
                        // into null.
                        resultado.Results = tabela.Rows.Cast<DataRow>()
                            .Select(r => tabela.Columns.Cast<DataColumn>().ToDictionary(c => c.ColumnName, c => r[c] == DBNull.Value ? null : r[c]))
                            .ToList();
                        // For reads, RowsAffected reports the number of rows returned.
                        resultado.RowsAffected = tabela.Rows.Count;
                    }
                    else
                    {
                        // ExecuteNonQuery returns the affected row count, or -1 for statements
                        // that change no rows.
                        resultado.RowsAffected = cmd.ExecuteNonQuery();
                    }
                }
                resultado.Success = true;
            }
            catch (SqlException ex)
            {
                resultado.Success = false;
                resultado.ErrorMessage = ex.Message;
            }

            resultado.ExecutionTimeMs = cronometro.ElapsedMilliseconds;
            return resultado;
        }

        /// <summary>
        /// Tira o marcador da tela e os comentários do texto.
        /// </summary>
        private static string LimparComando(string sqlCommand)
        {
            var comando = sqlCommand ?? string.Empty;
            if (comando.StartsWith(Marcador, StringComparison.OrdinalIgnoreCase))
                comando = comando.Substring(Marcador.Length);

            // Block comments are removed first, non-greedy and across lines, so two comments on
            // one line each vanish without taking the code between them; the space keeps the words
            // on either side apart.
            comando = Regex.Replace(comando, @"/\*.*?\*/", " ", RegexOptions.Singleline);
            // Line comments run to the end of the line, and a "--" inside a block comment is
            // already gone by this step.
            comando = Regex.Replace(comando, @"--[^\r\n]*", " ");
            return comando.Trim();
        }
    }
}
