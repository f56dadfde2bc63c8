/*
 * Stores and reads remittance, return and write-off ("Baixa") records, where each header row owns
 * detail rows linked by IdHeaderRemessa. Writes go through three routes:
 * ExecutarComandoParametrizado for parameterized updates and deletes, SATDao for deletes built
 * from integer ids, and repositories that add or update an entity and then Commit. Two detail
 * inserts use bulk copy instead of the repositories. Each header-create method stamps a new Guid
 * before inserting and returns it, so callers can later turn that Guid into the header and then
 * into its detail rows. Each header delete removes the header row first and then its detail rows.
 */
using ALROREN.Model.Importacao;
using EvraTix.Dados;
using System;
using System.Collections.Generic;
using System.Linq;

namespace EvraTix
{
    public partial class ImportacaoNegocio : IDisposable
    {
        /// <summary>
        /// Opens a new connection from ConnectionStringSat for each call, runs the statement once
        /// and disposes both objects, so separate calls share no connection or transaction. The
        /// affected-row count is discarded.
        /// </summary>
        private void ExecutarComandoParametrizado(string sql, params System.Data.SqlClient.SqlParameter[] parametros)
        {
            using (System.Data.SqlClient.SqlConnection conn = new System.Data.SqlClient.SqlConnection(ConnectionStringSat))
            using (System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand(sql, conn))
            {
                // A SqlParameter instance can belong to only one command's collection, so every
                // call site builds new parameter objects.
                cmd.Parameters.AddRange(parametros);
                conn.Open();
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Parses each comma-separated entry as an int and joins the results again, so only integer
        /// text reaches the IN lists below. For example, " 3, 7,,12" becomes "3,7,12". Any
        /// non-numeric entry throws FormatException, and an out-of-range entry throws
        /// OverflowException. A null or empty input yields "", which leaves the caller's SQL with
        /// "in ()", and that statement fails to run.
        /// </summary>
        private static string ListaIdsSegura(string ids)
        {
            return string.Join(",", (ids ?? string.Empty).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(i => int.Parse(i.Trim())));
        }

        /// <summary>
        /// Sets NomePkcs7 on the single detail row with this Id. A null name is stored as an empty
        /// string, not NULL.
        /// </summary>
        public void AtualizarDetalhesRemessaRalrotroIntegracao(ArquivoRemessaRalrotro arquivoRemessaRalrotro)
        {
            try
            {
                string sql = "update ArquivoRemessaRalrotro set NomePkcs7 = @NomePkcs7 where Id = @Id";
                ExecutarComandoParametrizado(sql,
                    new System.Data.SqlClient.SqlParameter("@NomePkcs7", (object)arquivoRemessaRalrotro.NomePkcs7 ?? string.Empty),
                    new System.Data.SqlClient.SqlParameter("@Id", arquivoRemessaRalrotro.Id));

            }
            catch (Exception)
            {

                throw;
            }


        }

        /// <summary>
        /// Same update as the Id-based version, but keyed by IdHeaderRemessa, so every detail row
        /// of that header gets the same NomePkcs7.
        /// </summary>
        public void AtualizarDetalhesRemessaRalrotroCRDC(ArquivoRemessaRalrotro arquivoRemessaRalrotro)
        {
            try
            {
                string sql = "update ArquivoRemessaRalrotro set NomePkcs7 = @NomePkcs7 where IdHeaderRemessa = @IdHeaderRemessa";
                ExecutarComandoParametrizado(sql,
                    new System.Data.SqlClient.SqlParameter("@NomePkcs7", (object)arquivoRemessaRalrotro.NomePkcs7 ?? string.Empty),
                    new System.Data.SqlClient.SqlParameter("@IdHeaderRemessa", arquivoRemessaRalrotro.IdHeaderRemessa));

            }
            catch (Exception)
            {

                throw;
            }


        }

        /// <summary>
        /// Adds the entity through the repository with the false flag, then commits it immediately.
        /// </summary>
        public void GravarRetornoCRDC(RetornoCRDC retornoCRDC)
        {
            try
            {
                _repositorioRetornoCRDC.Adicionar(retornoCRDC, false);
                _repositorioRetornoCRDC.Commit();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Removes every RetornoCRDC row matching both the term number and the wallet. A null term
        /// number is matched as an empty string.
        /// </summary>
        public void DeletarRetornoCRDC(string numeroTermoCessao, int idCarteira)
        {
            string sql = "delete from RetornoCRDC where NumeroTermoCessao = @NumeroTermoCessao and IdCarteira = @IdCarteira";
            ExecutarComandoParametrizado(sql,
                new System.Data.SqlClient.SqlParameter("@NumeroTermoCessao", (object)numeroTermoCessao ?? string.Empty),
                new System.Data.SqlClient.SqlParameter("@IdCarteira", idCarteira));
        }

        /// <summary>
        /// Gives each model a new Guid and then inserts the whole set in one bulk operation into
        /// ArquivoRemessaRalrotro. It returns true on success. Every failure is rethrown, so
        /// callers never receive false.
        /// </summary>
        public bool CriarDetalhesRemessaRalrotro(IEnumerable<ArquivoRemessaRalrotro> list)
        {
            try
            {
                // Select only runs its side effect when enumerated, and ToList forces it to run
                // exactly once. This assigns every Guid on the caller's own objects before the
                // insert.
                var detalhes = list.Select(model =>
                {
                    model.Guid = Guid.NewGuid();
                    return model;
                }).ToList();

                InserirEmLoteComSqlBulkCopy(detalhes, "ArquivoRemessaRalrotro");
                return true;
            }
            catch (Exception ex)
            {
                // Debug.WriteLine is compiled only into DEBUG builds, so in release builds nothing
                // is written before the rethrow.
                if (ex.InnerException != null)
                    System.Diagnostics.Debug.WriteLine("[CriarDetalhesRemessaRalrotro] InnerException: " + ex.InnerException.Message);

                throw;
            }
        }

        /// <summary>
        /// Deletes all detail rows of one header. idHeader is an int, so the interpolated SQL
        /// contains only its numeric text.
        /// </summary>
        public void DeletarDetalhesRemessaRalrotroByIdHeader(int idHeader)
        {
            using (SATDao dao = new SATDao(ConnectionStringSat))
            {
                string sql = $"delete from ArquivoRemessaRalrotro where IdHeaderRemessa = {idHeader}";
                dao.Executar(sql, ConnectionStringSat);
            }

        }
        /// <summary>
        /// Writes the same return text into RetornoRegistradora for every listed Id. For example,
        /// ids "5,9" produces "where Id in (5,9)".
        /// </summary>
        public void AtualizarDetalhesRemessaRalrotroIntegracaoRegistradora(string ids, string retornoRegistradora)
        {
            try
            {
                string sql = $"update ArquivoRemessaRalrotro set RetornoRegistradora = @Retorno where Id in ({ListaIdsSegura(ids)})";
                ExecutarComandoParametrizado(sql, new System.Data.SqlClient.SqlParameter("@Retorno", (object)retornoRegistradora ?? string.Empty));

            }
            catch (Exception)
            {

                throw;
            }


        }
        /// <summary>
        /// Same as the RetornoRegistradora update, but writes to RetornoRegistradoraErro.
        /// </summary>
        public void AtualizarDetalhesRemessaRalrotroIntegracaoRegistradoraErro(string ids, string retornoRegistradora)
        {
            try
            {
                string sql = $"update ArquivoRemessaRalrotro set RetornoRegistradoraErro = @Retorno where Id in ({ListaIdsSegura(ids)})";
                ExecutarComandoParametrizado(sql, new System.Data.SqlClient.SqlParameter("@Retorno", (object)retornoRegistradora ?? string.Empty));

            }
            catch (Exception)
            {

                throw;
            }


        }
        /// <summary>
        /// Takes a single id as a string parameter. If id is null it is sent as DBNull, and "Id =
        /// NULL" matches no row under the default ANSI_NULLS setting.
        /// </summary>
        public void AtualizarDetalhesRemessaRalrotroIntegracaoRegistradoraParcelas(string id, string retornoRegistradora)
        {
            try
            {
                string sql = "update ArquivoRemessaRalrotro set RetornoRegistradoraParcela = @Retorno where Id = @Id";
                ExecutarComandoParametrizado(sql,
                    new System.Data.SqlClient.SqlParameter("@Retorno", (object)retornoRegistradora ?? string.Empty),
                    new System.Data.SqlClient.SqlParameter("@Id", (object)id ?? DBNull.Value));

            }
            catch (Exception)
            {

                throw;
            }


        }

        public List<ArquivoHeaderBaixaRetRalrotro> GetHeaderBaixaRetRalrotrotByCarteira(int id)
        {
            return _repositorioArquivoHeaderBaixaRetRalrotro.GetTodos().Where(a => a.IdCarteira == id).ToList();
        }

        public List<ArquivoHeaderRemessaSelveren> GetHeaderRemessaSelverenByCarteira(int id)
        {
            return _repositorioHeaderRemessaSelveren.GetTodos().Where(a => a.IdCarteira == id).ToList();
        }

        public List<ArquivoBaixaRetRalrotro> ListarDetalhesBaixaRETRalrotroFiltro(int idCarteira, DateTime data)
        {
            // Two steps: first collect the ids of headers with this wallet and exactly this
            // DataGravacaoArquivo value, time part included; then fetch the detail rows whose
            // IdHeaderRemessa is among them. If no header matches, the result is an empty list.
            var headersCarteira = _repositorioArquivoHeaderBaixaRetRalrotro.Get(x => x.IdCarteira == idCarteira && x.DataGravacaoArquivo == data).ToList().Select(x => x.Id);
            var list = _repositorioArquivoBaixaRetRalrotro.Get(x => headersCarteira.Contains(x.IdHeaderRemessa)).ToList();

            return list;
        }

        /// <summary>
        /// Returns every return write-off detail row linked to the given header Id.
        /// </summary>
        public List<ArquivoBaixaRetRalrotro> ListarDetalhesBaixaRETRalrotroPorIdHeader(int idHeader)
        {
            return _repositorioArquivoBaixaRetRalrotro.Get(x => x.IdHeaderRemessa == idHeader).ToList();
        }

        public List<ArquivoHeaderRetornoRalrotro> ListarHeaderRetornoRalrotro(Guid guidHeader)
        {
            return _repositorioHeaderRetornoRalrotro.Get(x => x.Guid == guidHeader).ToList();
        }

        public ArquivoHeaderRetornoRalrotro GetHeaderRetornoRalrotroPorId(int id)
        {
            return _repositorioHeaderRetornoRalrotro.First(x => x.Id == id);
        }

        public ArquivoHeaderRetornoRalrotro GetHeaderRetornoRalrotroPorGuid(string guid)
        {
            // Guid.Parse throws FormatException for malformed text and ArgumentNullException for
            // null, before any query runs.
            var guidFiltrado = Guid.Parse(guid);
            return _repositorioHeaderRetornoRalrotro.First(x => x.Guid == guidFiltrado);
        }

        public List<ArquivoHeaderRetornoRalrotro> GetHeaderRetornoRalrotroByIdCarteira(int id)
        {
            return _repositorioHeaderRetornoRalrotro.GetTodos().Where(a => a.IdCarteira == id).ToList();
        }

        /// <summary>
        /// The Guid is assigned before the insert because the returned value is the key that
        /// GetHeaderRetornoRalrotroPorGuid and ListarDetalhesRetornoRalrotroPorGuidHeader use
        /// later.
        /// </summary>
        public Guid CriarHeaderRetornoRalrotro(ArquivoHeaderRetornoRalrotro model)
        {
            model.Guid = Guid.NewGuid();
            _repositorioHeaderRetornoRalrotro.Adicionar(model, true);
            _repositorioHeaderRetornoRalrotro.Commit();
            return model.Guid;
        }

        /// <summary>
        /// Deletes the header first and its ArquivoRetornoRalrotro details second, as two separate
        /// executions. If the second delete fails, the header is already gone.
        /// </summary>
        public void DeletarHeaderRetornoRalrotro(int id)
        {
            using (SATDao dao = new SATDao(ConnectionStringSat))
            {
                string sql = $"delete from ArquivoHeaderRetornoRalrotro where Id = {id}";
                dao.Executar(sql, ConnectionStringSat);
            }

            DeletarDetalhesRetornoRalrotroByIdHeader(id);
        }

        public List<ArquivoRetornoRalrotro> ListarDetalhesRetornoRalrotroFiltro(int idCarteira, DateTime data)
        {
            // Uses the same header-then-details filter as ListarDetalhesBaixaRETRalrotroFiltro,
            // applied to the return tables.
            var headersCarteira = _repositorioHeaderRetornoRalrotro.Get(x => x.IdCarteira == idCarteira && x.DataGravacaoArquivo == data).ToList().Select(x => x.Id);
            var list = _repositorioArquivoRetornoRalrotro.Get(x => headersCarteira.Contains(x.IdHeaderRemessa)).ToList();

            return list;
        }

        public List<ArquivoRetornoRalrotro> ListarDetalhesRetornoRalrotroPorIdHeader(int idHeader)
        {
            return _repositorioArquivoRetornoRalrotro.Get(x => x.IdHeaderRemessa == idHeader).ToList();
        }

        /// <summary>
        /// Resolves the Guid text to its header, then returns the detail rows whose IdHeaderRemessa
        /// equals that header's Id.
        /// </summary>
        public List<ArquivoRetornoRalrotro> ListarDetalhesRetornoRalrotroPorGuidHeader(string guid)
        {
            var header = GetHeaderRetornoRalrotroPorGuid(guid);
            return _repositorioArquivoRetornoRalrotro.Get(x => x.IdHeaderRemessa == header.Id).ToList();
        }

        /// <summary>
        /// Commits each model separately inside the loop. If any insert throws, the method returns
        /// false, and the rows committed before the failure stay in the table.
        /// </summary>
        public bool CriarDetalhesRetornoRalrotro(IEnumerable<ArquivoRetornoRalrotro> list)
        {
            try
            {
                foreach (var model in list)
                {
                    model.Guid = Guid.NewGuid();
                    _repositorioArquivoRetornoRalrotro.Adicionar(model, false);
                    _repositorioArquivoRetornoRalrotro.Commit();
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public void DeletarDetalhesRetornoRalrotroByIdHeader(int idHeader)
        {
            using (SATDao dao = new SATDao(ConnectionStringSat))
            {
                string sql = $"delete from ArquivoRetornoRalrotro where IdHeaderRemessa = {idHeader}";
                dao.Executar(sql, ConnectionStringSat);
            }
        }

        public List<ArquivoHeaderBaixaRalrotro> ListarHeaderBaixaRalrotro(Guid guidHeader)
        {
            return _repositorioHeaderBaixaRalrotro.Get(x => x.Guid == guidHeader).ToList();
        }

        /// <summary>
        /// Parses the Guid text and returns the first write-off header with that Guid.
        /// ListarBaixaRalrotroPorGuidHeader uses it to reach the header Id.
        /// </summary>
        public ArquivoHeaderBaixaRalrotro ListarHeaderBaixaRalrotroPorGuid(string guid)
        {
            var guidFiltro = Guid.Parse(guid);
            return _repositorioHeaderBaixaRalrotro.First(x => x.Guid == guidFiltro);
        }

        public List<ArquivoHeaderBaixaRalrotro> GetHeaderBaixaRalrotroByIdCarteira(int id)
        {
            return _repositorioHeaderBaixaRalrotro.GetTodos().Where(a => a.IdCarteira == id).ToList();
        }

        /// <summary>
        /// Passes the expression straight to the repository's Get and materializes the result with
        /// ToList.
        /// </summary>
        public List<ArquivoHeaderBaixaRalrotro> ListarBaixaRalrotroHeaderPor(System.Linq.Expressions.Expression<Func<ArquivoHeaderBaixaRalrotro, bool>> predicate)
        {
            return _repositorioHeaderBaixaRalrotro.Get(predicate).ToList();
        }

        public Guid CriarHeaderBaixaRalrotro(ArquivoHeaderBaixaRalrotro model)
        {
            // The new Guid is the key callers pass to ListarHeaderBaixaRalrotroPorGuid, so it has
            // to be assigned before the insert.
            model.Guid = Guid.NewGuid();
            _repositorioHeaderBaixaRalrotro.Adicionar(model, true);
            _repositorioHeaderBaixaRalrotro.Commit();
            return model.Guid;
        }

        /// <summary>
        /// Same header-then-details order as DeletarHeaderRetornoRalrotro, here for
        /// ArquivoHeaderBaixaRalrotro and ArquivoBaixaRalrotro.
        /// </summary>
        public void DeletarHeaderBaixaRalrotroByIdHeader(int idHeader)
        {
            using (SATDao dao = new SATDao(ConnectionStringSat))
            {
                string sql = $"delete from ArquivoHeaderBaixaRalrotro where Id = {idHeader}";
                dao.Executar(sql, ConnectionStringSat);
            }

            DeletarDetalhesBaixaRalrotroByIdHeader(idHeader);
        }

        /// <summary>
        /// Same header-then-details filter by wallet and exact recording date, applied to the
        /// write-off tables.
        /// </summary>
        public List<ArquivoBaixaRalrotro> ListarBaixaRalrotroFiltro(int idCarteira, DateTime data)
        {
            var headersCarteira = _repositorioHeaderBaixaRalrotro.Get(x => x.IdCarteira == idCarteira && x.DataGravacaoArquivo == data).ToList().Select(x => x.Id);
            var list = _repositorioArquivoBaixaRalrotro.Get(x => headersCarteira.Contains(x.IdHeaderRemessa)).ToList();

            return list;
        }

        public List<ArquivoBaixaRalrotro> ListarBaixaRalrotroPorIdHeader(int idHeader)
        {
            return _repositorioArquivoBaixaRalrotro.Get(x => x.IdHeaderRemessa == idHeader).ToList();
        }

        public List<ArquivoBaixaRalrotro> ListarBaixaRalrotroPorGuidHeader(string guid)
        {
            var header = ListarHeaderBaixaRalrotroPorGuid(guid);
            return _repositorioArquivoBaixaRalrotro.Get(x => x.IdHeaderRemessa == header.Id).ToList();
        }

        public ArquivoBaixaRalrotro ListarDetalhesBaixaRalrotroPorId(int id)
        {
            return _repositorioArquivoBaixaRalrotro.First(x => x.Id == id);
        }

        public List<ArquivoBaixaRalrotro> ListarBaixaRalrotroDetalhesPor(System.Linq.Expressions.Expression<Func<ArquivoBaixaRalrotro, bool>> predicate)
        {
            return _repositorioArquivoBaixaRalrotro.Get(predicate).ToList();
        }

        /// <summary>
        /// Stamps new Guids, converts the list to a DataTable and bulk-copies it into
        /// ArquivoBaixaRalrotro. Unlike CriarDetalhesRemessaRalrotro, any exception is swallowed
        /// and reported only as a false return.
        /// </summary>
        public bool CriarDetalhesBaixaRalrotro(IEnumerable<ArquivoBaixaRalrotro> list)
        {
            try
            {
                var detalhes = list.Select(model =>
                {
                    model.Guid = Guid.NewGuid();
                    return model;
                }).ToList();

                // The DataTable column names must match the ArquivoBaixaRalrotro columns, because
                // the mappings below are built from them by name.
                var dataTable = ConvertCnab444BaixaToDataTable(detalhes);

                // The bulk copy runs on its own connection and without a transaction, so batches
                // already written stay in the table if a later batch fails.
                using (System.Data.SqlClient.SqlConnection conn = new System.Data.SqlClient.SqlConnection(ConnectionStringSat))
                {
                    conn.Open();
                    using (System.Data.SqlClient.SqlBulkCopy copy = new System.Data.SqlClient.SqlBulkCopy(conn))
                    {
                        copy.DestinationTableName = "ArquivoBaixaRalrotro";
                        // With 5000 rows per batch, 12000 rows are sent as batches of 5000, 5000
                        // and 2000. The timeout of 600 seconds covers the whole copy.
                        copy.BatchSize = 5000;
                        copy.BulkCopyTimeout = 600;

                        // Without explicit mappings, SqlBulkCopy matches columns by ordinal
                        // position. Mapping each column to the same name lets the DataTable's
                        // column order differ from the table's.
                        foreach (System.Data.DataColumn col in dataTable.Columns)
                        {
                            copy.ColumnMappings.Add(col.ColumnName, col.ColumnName);
                        }

                        copy.WriteToServer(dataTable);
                    }
                }

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Deletes all write-off detail rows belonging to one header.
        /// </summary>
        public void DeletarDetalhesBaixaRalrotroByIdHeader(int idHeader)
        {
            using (SATDao dao = new SATDao(ConnectionStringSat))
            {
                string sql = $"delete from ArquivoBaixaRalrotro where IdHeaderRemessa = {idHeader}";
                dao.Executar(sql, ConnectionStringSat);
            }

        }

        /// <summary>
        /// Updates one write-off detail through the repository and commits right away. Exceptions
        /// are rethrown unchanged.
        /// </summary>
        public void AtualizarDetalhesBaixaRalrotro(ArquivoBaixaRalrotro arquivoBaixa)
        {
            try
            {
                _repositorioArquivoBaixaRalrotro.Atualizar(arquivoBaixa);
                _repositorioArquivoBaixaRalrotro.Commit();
            }
            catch (Exception)
            {

                throw;
            }
        }

        /// <summary>
        /// Same per-row commit and false-on-failure behaviour as CriarDetalhesRetornoRalrotro,
        /// applied to ArquivoBaixaRetRalrotro.
        /// </summary>
        public bool CriarDetalhesBaixaRetRalrotro(IEnumerable<ArquivoBaixaRetRalrotro> list)
        {
            try
            {
                foreach (var model in list)
                {
                    model.Guid = Guid.NewGuid();

                    _repositorioArquivoBaixaRetRalrotro.Adicionar(model, false);
                    _repositorioArquivoBaixaRetRalrotro.Commit();
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Deletes all return write-off detail rows of one header. It is also called by
        /// DeletarHeaderBaixaRetRalrotroByIdHeader.
        /// </summary>
        public void DeletarDetalhesBaixaRetRalrotroByIdHeader(int idHeader)
        {
            using (SATDao dao = new SATDao(ConnectionStringSat))
            {
                string sql = $"delete from ArquivoBaixaRetRalrotro where IdHeaderRemessa = {idHeader}";
                dao.Executar(sql, ConnectionStringSat);
            }

        }

        /// <summary>
        /// Updates one return write-off detail and commits it immediately.
        /// </summary>
        public void AtualizarDetalhesBaixaRetRalrotro(ArquivoBaixaRetRalrotro arquivoBaixa)
        {
            try
            {
                _repositorioArquivoBaixaRetRalrotro.Atualizar(arquivoBaixa);
                _repositorioArquivoBaixaRetRalrotro.Commit();
            }
            catch (Exception)
            {

                throw;
            }
        }

        public List<ArquivoHeaderBaixaRetRalrotro> ListarHeaderBaixaRetRalrotroPor(System.Linq.Expressions.Expression<Func<ArquivoHeaderBaixaRetRalrotro, bool>> predicate)
        {
            return _repositorioHeaderBaixaRetRalrotro.Get(predicate).ToList();
        }

        public List<ArquivoHeaderBaixaRetRalrotro> ListarHeaderBaixaRetRalrotro(Guid guidHeader)
        {
            return _repositorioHeaderBaixaRetRalrotro.Get(x => x.Guid == guidHeader).ToList();
        }

        public ArquivoBaixaRetRalrotro ListarDetalhesBaixaRetRalrotroPorId(int id)
        {
            return _repositorioArquivoBaixaRetRalrotro.First(x => x.Id == id);
        }

        public List<ArquivoBaixaRetRalrotro> ListarDetalhesBaixaRetRalrotroPor(System.Linq.Expressions.Expression<Func<ArquivoBaixaRetRalrotro, bool>> predicate)
        {
            return _repositorioArquivoBaixaRetRalrotro.Get(predicate).ToList();
        }

        /// <summary>
        /// The new Guid is assigned before the insert and returned, so callers can find the header
        /// with ListarHeaderBaixaRetRalrotro.
        /// </summary>
        public Guid CriarHeaderBaixaRetRalrotro(ArquivoHeaderBaixaRetRalrotro model)
        {
            model.Guid = Guid.NewGuid();
            _repositorioHeaderBaixaRetRalrotro.Adicionar(model, true);
            _repositorioHeaderBaixaRetRalrotro.Commit();
            return model.Guid;
        }

        /// <summary>
        /// Deletes the header row, then its ArquivoBaixaRetRalrotro details, as two separate
        /// executions.
        /// </summary>
        public void DeletarHeaderBaixaRetRalrotroByIdHeader(int idHeader)
        {
            using (SATDao dao = new SATDao(ConnectionStringSat))
            {
                string sql = $"delete from ArquivoHeaderBaixaRetRalrotro where Id = {idHeader}";
                dao.Executar(sql, ConnectionStringSat);
            }

            DeletarDetalhesBaixaRetRalrotroByIdHeader(idHeader);
        }

        public List<ArquivoHeaderRemessaNorrevia> ListarHeaderRemessaNorrevia(Guid guidHeader)
        {
            return _repositorioHeaderRemessaNorrevia.Get(x => x.Guid == guidHeader).ToList();
        }

        /// <summary>
        /// Parses the Guid text and returns the first Norrevia remittance header carrying it.
        /// </summary>
        public ArquivoHeaderRemessaNorrevia ListarHeaderRemessaNorreviaPorGuid(string guid)
        {
            var guidFiltrar = Guid.Parse(guid);
            return _repositorioHeaderRemessaNorrevia.First(a => a.Guid == guidFiltrar);
        }

        public ArquivoHeaderRemessaNorrevia GetHeaderRemessaNorreviaById(int id)
        {
            return _repositorioHeaderRemessaNorrevia.First(a => a.Id == id);
        }

        /// <summary>
        /// Stamps the header with a new Guid, inserts and commits it, and returns that Guid for
        /// later lookups by ListarHeaderRemessaNorreviaPorGuid. Any failure is rethrown.
        /// </summary>
        public Guid CriarHeaderRemessaNorrevia(ArquivoHeaderRemessaNorrevia model)
        {
            try
            {
                model.Guid = Guid.NewGuid();
                _repositorioHeaderRemessaNorrevia.Adicionar(model, true);
                _repositorioHeaderRemessaNorrevia.Commit();
                return model.Guid;
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
