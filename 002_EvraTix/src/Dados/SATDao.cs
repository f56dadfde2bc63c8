/*
 * Runs SQL against SQL Server, either directly through ADO.NET and Dapper or, when the
 * UseProductionData setting parses as true, through ApiClient, which receives the query text, a
 * parameter dictionary and a connection string. The query methods either look up a named query in
 * SqlQuery or take raw SQL, and they return a DataTable, a list, or a first row. Parametrizar
 * turns {n} placeholders into @p parameters so that the API path and the Dapper path send the same
 * parameterized text. Most methods store their connection in the shared conexaoBD field and close
 * it in finally; Dispose releases whatever connection is held last.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.Linq;
using Dapper;
using AtlasRec.Negocio.Helpers;
using System.Collections;
using System.Linq.Expressions;
using System.Net.Http;
using System.Text.RegularExpressions;
using EvraTix.Services;


namespace EvraTix.Dados
{
    public class SATDao : IDisposable
    {
        /// <summary>
        /// Read once in the constructor. A missing or unparsable setting leaves it false, and every
        /// method then talks to SQL Server directly.
        /// </summary>
        private readonly bool _useApi;
        /// <summary>
        /// Assigned only when _useApi is true, so it stays null in direct mode. Only the API
        /// branches, which are guarded by the same flag, dereference it.
        /// </summary>
        private readonly ApiClient _apiClient;
        private readonly string _connectionStringDebug;

        /// <summary>
        /// Construtor das classes legadas (Log, Importacao, Exportacao), que passam a conexão a cada comando: padrão PAS
        /// </summary>
        public SATDao() : this(Helpers.ConnectionStringHelper.GetAtlasPASConnectionString())
        {
        }

        /// <summary>
        /// Construtor
        /// </summary>
        public SATDao(string strConn)
        {
            // Read settings
            stringConnection = strConn;
            
            //Recupera os dados da appSettings
            bool.TryParse(AppSettingsProvider.Get("UseProductionData"), out _useApi);
            _connectionStringDebug = AppSettingsProvider.Get("connStrREC");


            // Initialize API client if needed
            if (_useApi)
            {
                _apiClient = new ApiClient(null);
            }
        }
        /// <summary>
        /// Método da classe Acesso Que executa comandos SELECT <returns>Retorna um DataTable</returns>
        /// </summary>
        /// <param name="consulaSQL">Comando SQL</param>
        public DataTable Consulta(string consulaSQL, string strConn, Dictionary<string, object> parametros = null)
        {
            //Cria a tabela que será preenchida na consulta
            DataTable tabela = new DataTable();
            try
            {
                // This overload ignores _useApi and the stored connection string: it always opens
                // the strConn it is given. A null parametros becomes an empty dictionary, so the
                // command is sent without parameters.
                conexaoBD = new SqlConnection(strConn);
                // Abre a conexão com o banco de dados
                conexaoBD.Open();
                //Monta a string de execução da consulta
                SqlCommand sqlExec = new SqlCommand(consulaSQL, conexaoBD);
                //Passa os valores da consulta como parâmetros
                foreach (var parametro in parametros ?? new Dictionary<string, object>()) sqlExec.Parameters.AddWithValue(parametro.Key, parametro.Value);
                //Cria a consulta (DataAdpater) para leitura da tabela
                SqlDataAdapter adapter = new SqlDataAdapter(sqlExec);
                //Realiza a consulta Fill (tabela origem)
                adapter.Fill(tabela);
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                //Fecha a conexão com o SGDB SqlServer
                conexaoBD.Close();
            }
            //Retorna os resultados
            return tabela;
        }

        /// <summary>
        /// Método da classe Acesso Que executa comandos SELECT
        /// </summary>

        public IEnumerable<T> Consulta<T>(string nomeQuery)
        {
            if (_useApi)
            {
                try
                {
                    // string.Format is called with no arguments, so escaped braces collapse and
                    // any {n} placeholder makes it throw. The catch below turns that into null, so
                    // this overload only fits named queries without placeholders.
                    string sqlQuery = string.Format(SqlQuery.GetQuery(nomeQuery));

                    // GetAwaiter().GetResult() blocks the calling thread until the API answers and
                    // rethrows the task's own exception rather than an AggregateException.
                    var results = _apiClient.ExecuteQueryAsync<T>(sqlQuery, null, this.stringConnection).GetAwaiter().GetResult();
                    
                    return results;
                }
                catch (Exception)
                {
                    // Every failure, whether lookup, formatting or transport, is reported as null,
                    // so callers cannot tell an error apart from a missing result without a null
                    // check.
                    return null;
                }
            }
            else
            {
                try
                {
                    string sqlQuery = string.Format(SqlQuery.GetQuery(nomeQuery));

                    conexaoBD = new SqlConnection(this.stringConnection);
                    conexaoBD.Open();
                    // The timeout is in seconds, and int.MaxValue lets the query run as long as
                    // the server keeps it going.
                    var resultadoFromDb = conexaoBD.Query<T>(sqlQuery, commandTimeout: int.MaxValue);

                    // The rows are materialized into a list here, before finally closes the
                    // connection they are read from.
                    return resultadoFromDb.ToList();
                }
                catch (Exception)
                {
                    return null;
                }
                finally
                {
                    conexaoBD.Close();
                }
            }
        }

        /// <summary>
        /// Returns the first row, or default(T) when there are no rows. Unlike the list overloads
        /// it throws on failure instead of returning null.
        /// </summary>
        public T ConsultaSimples<T>(string nomeQuery, params string[] param )
        {
            if (_useApi)
            {
                try
                {
                    var parametros = new Dictionary<string, object>();
                    // For example, a query ending in "WHERE Id = {0}" with param ["42"] becomes
                    // "WHERE Id = @p0", with @p0 bound to the int 42.
                    string sqlQuery = Parametrizar(SqlQuery.GetQuery(nomeQuery), param, parametros);
                    var results = _apiClient.ExecuteQueryAsync<T>(sqlQuery, parametros, this.stringConnection).GetAwaiter().GetResult();
                    return results.FirstOrDefault();
                }
                catch (Exception ex)
                {
                    // Only the message is carried over: the original exception type and stack
                    // trace are not kept.
                    throw new Exception(ex.Message);
                }
            }
            else 
            {
                try
                {
                    var parametros = new Dictionary<string, object>();
                    string sqlQuery = Parametrizar(SqlQuery.GetQuery(nomeQuery), param, parametros);

                    conexaoBD = new SqlConnection(this.stringConnection);
                    conexaoBD.Open();
                    
                    var resultadoFromDb = conexaoBD.Query<T>(sqlQuery, parametros, commandTimeout: int.MaxValue);
                    
                    return resultadoFromDb.FirstOrDefault();
                }
                catch (Exception ex)
                {
                    throw new Exception(ex.Message);
                }
                finally
                {
                    conexaoBD.Close();
                }
            }
        }

        /// <summary>
        /// Same path as ConsultaSimples, but it returns every row and answers any failure with
        /// null. That includes a placeholder index beyond the length of param, which makes
        /// Parametrizar throw.
        /// </summary>
        public IEnumerable<T> Consulta<T>(string nomeQuery, params string[] param)
        {
            if (_useApi)
            {
                try
                {
                    var parametros = new Dictionary<string, object>();
                    string sqlQuery = Parametrizar(SqlQuery.GetQuery(nomeQuery), param, parametros);
                    return _apiClient.ExecuteQueryAsync<T>(sqlQuery, parametros, this.stringConnection).GetAwaiter().GetResult();
                }
                catch (Exception)
                {
                    return null;
                }
            }
            else 
            {
                try
                {
                    var parametros = new Dictionary<string, object>();
                    string sqlQuery = Parametrizar(SqlQuery.GetQuery(nomeQuery), param, parametros);

                    conexaoBD = new SqlConnection(this.stringConnection);
                    conexaoBD.Open();
                    var resultadoFromDb = conexaoBD.Query<T>(sqlQuery, parametros, commandTimeout: int.MaxValue);

                    return resultadoFromDb.ToList();
                }
                catch (Exception)
                {
                    return null;
                }
                finally
                {
                    conexaoBD.Close();
                }
            }
        }

        /// <summary>
        /// Troca cada {n} da query nomeada pelo parâmetro @pn com o valor param[n], para que nenhum valor entre no texto do SQL:
        /// '{n}' vira @pn (texto) e dentro de um literal ('%{n}%') vira ' + @pn + '; fora de aspas o valor vai como número,
        /// como o literal que era (TOP {n} vira TOP (@pn)), e IN ({n}), uma lista separada por vírgulas, vira um parâmetro por item
        /// </summary>
        private static string Parametrizar(string query, string[] param, Dictionary<string, object> parametros)
        {
            // Records a value under the key @p+nome and returns that key for insertion into the
            // SQL. If the same index appears twice, the same key is written again, and the last
            // occurrence decides the stored type.
            string Parametro(string nome, string valor, bool numero)
            {
                // Numeric slots try int, then decimal with invariant culture, and otherwise fall
                // back to the raw string. For example, "10" gives 10, "5.5" gives 5.5m and "abc"
                // stays "abc". NumberStyles.Integer also accepts surrounding spaces, so " 2" gives
                // 2. A null value is stored as "".
                parametros["@p" + nome] = numero && int.TryParse(valor, NumberStyles.Integer, CultureInfo.InvariantCulture, out var inteiro) ? inteiro
                    : numero && decimal.TryParse(valor, NumberStyles.Integer | NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out var numeroDecimal) ? numeroDecimal
                    : (object)(valor ?? "");
                return "@p" + nome;
            }
            // Reads the value by the digits captured in the placeholder. An index that is out of
            // range throws IndexOutOfRangeException.
            string Valor(Group n) => param[int.Parse(n.Value)];

            // The alternatives are tried in order at each position. A whole-literal '{n}' is
            // caught first, then any other quoted literal (with '' as an escaped quote) is
            // consumed in one piece, so braces inside it never reach the unquoted cases. Only
            // after that come IN ({n}), TOP {n} and a bare {n}.
            return Regex.Replace(query, @"'\{(?<texto>\d+)\}'|'(?:[^']|'')*'|(?<=\bIN\s*\(\s*)\{(?<lista>\d+)\}|(?<=\bTOP\s+)\{(?<top>\d+)\}|\{(?<numero>\d+)\}", m =>
                m.Groups["texto"].Success ? Parametro(m.Groups["texto"].Value, Valor(m.Groups["texto"]), false)
                : m.Groups["lista"].Success ? string.Join(", ", (Valor(m.Groups["lista"]) ?? "").Split(',').Select((item, i) => Parametro(m.Groups["lista"].Value + "_" + i, item, true)))
                : m.Groups["top"].Success ? "(" + Parametro(m.Groups["top"].Value, Valor(m.Groups["top"]), true) + ")"
                : m.Groups["numero"].Success ? Parametro(m.Groups["numero"].Value, Valor(m.Groups["numero"]), true)
                : Regex.Replace(m.Value, @"\{(\d+)\}", p => "' + " + Parametro(p.Groups[1].Value, Valor(p.Groups[1]), false) + " + '"),
                RegexOptions.IgnoreCase);
        }

        /// <summary>
        /// Runs the query text exactly as given, with no lookup in SqlQuery and no parameters. Any
        /// failure returns null.
        /// </summary>
        public IEnumerable<T> ConsultaWithQueryParam<T>(string query)
        {
            if (_useApi)
            {
                try
                {
                    return _apiClient.ExecuteQueryAsync<T>(query, null, this.stringConnection).GetAwaiter().GetResult();
                }
                catch (Exception)
                {
                    return null;
                }
            }
            else 
            {
                try
                {
                    conexaoBD = new SqlConnection(this.stringConnection);
                    conexaoBD.Open();
                    var resultadoFromDb = conexaoBD.Query<T>(query, commandTimeout: int.MaxValue);

                    return resultadoFromDb.ToList();
                }
                catch (Exception)
                {
                    return null;
                }
                finally
                {
                    conexaoBD.Close();
                }
            }
        }

        public List<T> ConsultaListaGenerica<T>(string query)
        {
            if (_useApi)
            {
                try
                {
                    var results = _apiClient.ExecuteQueryAsync<T>(query, null, this.stringConnection).GetAwaiter().GetResult();
                    // The API result is copied into a List, so callers in both modes get the same
                    // collection type.
                    return results.ToList();
                }
                catch (Exception)
                {
                    return null;
                }
            }
            else 
            {
                try
                {
                    conexaoBD = new SqlConnection(this.stringConnection);
                    conexaoBD.Open();
                    var resultadoFromDb = conexaoBD.Query<T>(query, commandTimeout: int.MaxValue);

                    return resultadoFromDb.ToList();
                }
                catch (Exception)
                {
                    return null;
                }
                finally
                {
                    conexaoBD.Close();
                }
            }
        }


        /// <summary>
        /// On failure it returns default(T), which is the same value as for an empty result, so
        /// null or zero does not mean there was an error.
        /// </summary>
        public T ConsultaFirstWithQueryParam<T>(string query)
        {
            if (_useApi)
            {
                try
                {
                    var results = _apiClient.ExecuteQueryAsync<T>(query, null, this.stringConnection).GetAwaiter().GetResult();
                    return results.FirstOrDefault();
                }
                catch (Exception)
                {
                    return default(T);
                }
            }
            else 
            {
                try
                {
                    conexaoBD = new SqlConnection(this.stringConnection);
                    conexaoBD.Open();

                    var resultadoFromDb = conexaoBD.Query<T>(query, commandTimeout: int.MaxValue);

                    return resultadoFromDb.FirstOrDefault();
                }
                catch (Exception)
                {
                    return default(T);
                }
                finally
                {
                    conexaoBD.Close();
                }
            }
        }

        /// <summary>
        /// Unlike the other Consulta overloads, nomeQuery is sent as SQL text here and is not
        /// looked up in SqlQuery.
        /// </summary>
        public IEnumerable<T> Consulta<T>(string nomeQuery, bool pas)
        {
            if (_useApi)
            {
                try
                {
                    return _apiClient.ExecuteQueryAsync<T>(nomeQuery, null, this.stringConnection).GetAwaiter().GetResult();
                }
                catch (Exception)
                {
                    return null;
                }
            }
            else 
            {
                try
                {
                    conexaoBD = new SqlConnection(this.stringConnection);
                    conexaoBD.Open();

                    var resultadoFromDb = conexaoBD.Query<T>(nomeQuery, commandTimeout: int.MaxValue);

                    return resultadoFromDb.ToList();
                }
                catch (Exception)
                {
                    return null;
                }
                finally
                {
                    conexaoBD.Close();
                }
            }
        }
        #region Propriedades
        /// <summary>
        /// Each query method replaces this field with a new connection built from its connection
        /// string and closes it in finally, so the instance holds at most the last one. Because the
        /// state is shared, overlapping calls on the same instance would overwrite each other's
        /// connection.
        /// </summary>
        private SqlConnection conexaoBD = new SqlConnection();
        /// <summary>
        /// Used by every method except Consulta(string, string, ...) and Executar, which take their
        /// connection string as an argument.
        /// </summary>
        private string stringConnection = string.Empty;

        #endregion

        #region Métodos
        /// <summary>
        /// Destrutor
        /// </summary>
        public void Dispose()
        {
            // Libera a conexão com o banco
            conexaoBD.Dispose();
            // After this the field is null. The methods that use the field assign a new connection
            // before touching it, and Executar uses its own local connection.
            conexaoBD = null;
        }

        /// <summary>
        /// Método da classe Acesso que executa comandos INSERT, UPDATE, DELETE, ADD, DROP e ALTER
        /// </summary>
        /// <param name="query">Comando SQL</param>
        public int Executar(string query, string strConn)
        {
            // Both paths run against the strConn argument rather than the connection string passed
            // to the constructor.
            if(this._useApi)
            {
                try 
                {
                    _apiClient.ExecuteNonQueryAsync(query, null, strConn).GetAwaiter().GetResult();
                    // The API path reports 1 without looking at the API result. Any failure is
                    // rethrown with the message prefixed.
                    return 1;
                }
                catch (Exception ex)
                {
                    throw new Exception("Erro ao executar a query via API, segue EXCEÇÃO: " + ex.Message);
                }
                 
            }
            else 
            {
                // This local variable hides the field, so Executar neither replaces nor closes the
                // shared connection.
                var conexaoBD = new SqlConnection(strConn);
                try
                {
                    conexaoBD.Open();

                    var Cmd = new SqlCommand(query, conexaoBD);

                    // As in the query methods, the timeout is in seconds.
                    Cmd.CommandTimeout = int.MaxValue; // Define o tempo máximo como o valor máximo de um int32

                    Cmd.ExecuteNonQuery();
                }
                catch (Exception e)
                {
                    throw new Exception("Erro ao executar a query, segue EXCEÇÃO: " + e.Message);
                }
                finally
                {
                    conexaoBD.Close();
                }
            }

            // The affected-row count from ExecuteNonQuery is discarded, so a successful call
            // always returns 1 and a failed one throws.
            return 1;
        }

        /// <summary>
        /// Passes nameProcedure to Dapper's Execute with the default command type, binding the
        /// parameters object's members as named parameters.
        /// </summary>
        public void ExecutarQueryLong(string nameProcedure, object parameters)
        {
            // API mode throws before any connection is created.
            if (_useApi)
            {
                // Procedures are not supported in API mode
                throw new NotImplementedException("Execução de stored procedures via API ainda não foi implementada.");
            }

            try
            {
                this.conexaoBD = new SqlConnection(this.stringConnection);

                // Abre a conexão com o banco de dados
                conexaoBD.Open();

                // Dapper opens no transaction here, so partial work done by the command is not
                // rolled back when an exception follows.
                conexaoBD.Execute(nameProcedure, parameters, commandTimeout: int.MaxValue);
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                //Fecha a conexão com o SGDB SqlServer
                conexaoBD.Close();
            }
        }

        #endregion

    }
}
