/*
 * Reads, creates, updates and deletes rows in import tables: Garretix remittance headers and
 * details, REC standard cession and write-off (baixa) headers and details, and CNAB 500 and CNAB
 * 900 remittance headers. Lookups and single-row saves go through per-table repositories, and each
 * Adicionar or Atualizar is followed by Commit. Deletes and the registry-return update build raw
 * SQL and run it through Dados.SATDao. Detail batches are written with SqlBulkCopy from a
 * DataTable built by reflection. Headers get a fresh Guid when created, Guid lookups parse a
 * string to find a header, and detail queries then filter on that header's Id through IdHeader.
 */
using Atlas.Rec.Utils.Utils;
using ALROREN.Model.Importacao;
using ALROREN.Model.Importacao.PadraoRec;
using EvraTix.Repositorio;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

namespace EvraTix
{
    public partial class ImportacaoNegocio : IDisposable
    {
        #region - Métodos referente a importação de REMESSA PARA GARRETIX

        /// <summary>
        /// Deletes the header row first and then every detail row whose IdHeader equals the same
        /// id. Both statements share one SATDao, and ConnectionStringSat is given to the
        /// constructor and again to each Executar call.
        /// </summary>
        public void DeletarRemessaGarretix(int idHeader)
        {
            using (var sat = new Dados.SATDao(ConnectionStringSat))
            {
                var sql = string.Format("delete from ArquivoHeaderRemessaGarretix where Id = {0}", idHeader);
                sat.Executar(sql, ConnectionStringSat);

                var sqlDetalhes = string.Format("delete from ArquivoRemessaGarretix where IdHeader = {0}", idHeader); //também deletar os detalhes
                sat.Executar(sqlDetalhes, ConnectionStringSat);
            }
        }

        /// <summary>
        /// Deletar remessa garretix
        /// </summary>
        /// <param name="idCarteira"></param>
        /// <param name="dataImportacao"></param>
        public void DeletarRemessaGarretix(int idCarteira, DateTime dataImportacao)
        {
            using (var sat = new Dados.SATDao(ConnectionStringSat))
            {
                // Removes only detail rows for that portfolio and import date. Header rows stay in
                // ArquivoHeaderRemessaGarretix.
                var sql = string.Format("delete from ArquivoRemessaGarretix where IdCarteira = {0} and DataImportacao = '{1}'", idCarteira, dataImportacao.ConvertToDateSQL());
                // ConvertToDateSQL supplies the date text that is placed between the quotes, so
                // only rows whose stored DataImportacao equals that value are removed.
                sat.Executar(sql, ConnectionStringSat);
            }
        }

        #endregion - Métodos referente a importação de REMESSA PARA GARRETIX

        #region - Métodos criados para acessar a tabela de header REC PADRÃO. CESSÃO E BAIXA

        /// <summary>
        /// Criar header rec padrão
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public ArquivoHeaderCessaoPadraoRec CriarHeaderCessaoRecPadrao(ArquivoHeaderCessaoPadraoRec model)
        {
            // Sets a new Guid before Adicionar, so the saved row can later be found by
            // ListarHeaderCessaoRecPadraoPorGuid. Commit persists the row, and the caller gets
            // back the same instance it passed in. The catch rethrows the original exception with
            // its stack trace unchanged.
            try
            {
                model.Guid = Guid.NewGuid();
                _repositorioArquivoHeaderCessaoPadraoRec.Adicionar(model, true);
                _repositorioArquivoHeaderCessaoPadraoRec.Commit();
                return model;
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Listar header cessao rec padrao
        /// </summary>
        /// <returns></returns>
        public List<ArquivoHeaderCessaoPadraoRec> ListarHeaderCessaoRecPadrao()
        {
            // ToList materializes every header row into memory at once.
            return _repositorioArquivoHeaderCessaoPadraoRec.GetTodos().ToList();
        }

        public ArquivoHeaderCessaoPadraoRec ListarHeaderCessaoRecPadraoPorGuid(string guid)
        {
            // Guid.Parse throws on a null or malformed string before any query runs, so callers
            // must pass a valid Guid text.
            var guidFiltrado = Guid.Parse(guid);
            return _repositorioArquivoHeaderCessaoPadraoRec.First(x => x.Guid == guidFiltrado);
        }

        /// <summary>
        /// Listar header cessao rec padrao por id
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public ArquivoHeaderCessaoPadraoRec ListarHeaderCessaoRecPadraoPorId(int id)
        {
            // Lookup by primary key. What happens when no row matches depends on the repository's
            // First.
            return _repositorioArquivoHeaderCessaoPadraoRec.First(x => x.Id == id);
        }

        /// <summary>
        /// Listar header rec padrão cessão por Id carteira
        /// </summary>
        /// <param name="idCarteira"></param>
        /// <returns></returns>
        public List<ArquivoHeaderCessaoPadraoRec> ListarHeaderCessaoRecPadraoPorIdCarteira(int idCarteira)
        {
            // Returns every cession header of one portfolio. The result is an empty list when the
            // portfolio has none.
            return _repositorioArquivoHeaderCessaoPadraoRec.Get(x => x.IdCarteira == idCarteira).ToList();
        }

        /// <summary>
        /// Atualizar header cessão rec padrão
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public bool AtualizarHeaderCessaoRecPadrao(ArquivoHeaderCessaoPadraoRec model)
        {
            // Returns true unconditionally once Commit finishes; a failure reaches the caller as
            // an exception, never as false.
            _repositorioArquivoHeaderCessaoPadraoRec.Atualizar(model);
            _repositorioArquivoHeaderCessaoPadraoRec.Commit();
            return true;
        }

        #endregion - Métodos criados para acessar a tabela de header REC PADRÃO. CESSÃO E BAIXA

        #region - Métodos criados para acessar a tabela de REC PADRÃO. CESSÃO

        public List<ArquivoPadraoRecCessao> ListarDetalhesCessaoRecPadraoFiltro(int idCarteira, DateTime data)
        {
            // DataImportacao is compared with full DateTime equality, so the time part of data
            // must match the stored value exactly. A date at midnight matches only rows stored at
            // midnight.
            return _repositorioArquivoPadraoRecCessao.Get(x => x.IdCarteira == idCarteira && x.DataImportacao == data).ToList();
        }

        public List<ArquivoPadraoRecCessao> ListarDetalhesCessaoRecPadraoPorGuidHeader(string guid)
        {
            // Two queries: the header is resolved from the Guid string, and its Id then filters
            // the cession details.
            var header = ListarHeaderCessaoRecPadraoPorGuid(guid);
            return _repositorioArquivoPadraoRecCessao.Get(x => x.IdHeader == header.Id).ToList();
        }

        public List<ArquivoPadraoRecCessao> ListarDetalhesCessaoRecPadraoPorIdHeader(int idHeader)
        {
            // Returns all cession details linked to the given header id.
            return _repositorioArquivoPadraoRecCessao.Get(x => x.IdHeader == idHeader).ToList();
        }

        public List<ArquivoPadraoRecCessao> ListarCessaoRecPadraoPorIdHeader(int idHeader)
        {
            // Uses the same filter as ListarDetalhesCessaoRecPadraoPorIdHeader and returns the
            // same rows.
            return _repositorioArquivoPadraoRecCessao.Get(x => x.IdHeader == idHeader).ToList();
        }

        /// <summary>
        /// Lista de Cessão REC Padrão para o loop
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        public bool CriarDetalhesCessaoRecPadrao(IEnumerable<ArquivoPadraoRecCessao> list)
        {
            // Gives each incoming model a new Guid by mutating the caller's objects inside Select.
            // ToList forces that to run once before the bulk insert. Any exception, including a
            // null list or a bulk-copy failure, is caught and reported only as false, so the
            // caller gets no error detail.
            try
            {
                var listComGuid = list.Select(model =>
                {
                    model.Guid = Guid.NewGuid();
                    return model;
                }).ToList();
                InserirEmLoteComSqlBulkCopy(listComGuid, "ArquivoPadraoRecCessao");
                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        /// <summary>
        /// Generic bulk insert used for cession details. It builds a DataTable from the list, opens
        /// its own SqlConnection and takes a table lock, with no outer transaction because the
        /// third argument is null. Each column is mapped by name to a destination column of the
        /// same name, so the order of the DataTable columns does not matter. Every mapped property
        /// name must exist in NomeTabela or WriteToServer throws. Because Id is never included, the
        /// server assigns it.
        /// </summary>
        private void InserirEmLoteComSqlBulkCopy<T>(List<T> list, string NomeTabela)
        {
            DataTable dataTable = ConvertRecCessaoToDataTable(list, NomeTabela);

            using (SqlConnection connection = new SqlConnection(ConnectionStringSat))
            {
                connection.Open();
                using (SqlBulkCopy bulkCopy = new SqlBulkCopy(connection, SqlBulkCopyOptions.TableLock, null))
                {
                    bulkCopy.DestinationTableName = NomeTabela;
                    bulkCopy.BatchSize = 500;      // tamanho ideal: 500–2000 para tabelas largas
                    bulkCopy.BulkCopyTimeout = 0;  // sem timeout para grandes volumes
                    bulkCopy.EnableStreaming = true; // streaming reduz uso de memória

                    foreach (DataColumn dataColumn in dataTable.Columns)
                    {
                        bulkCopy.ColumnMappings.Add(dataColumn.ColumnName, dataColumn.ColumnName);
                    }

                    // The reader walks the in-memory DataTable, so every row is already
                    // materialized before it is streamed to the server.
                    using (DataTableReader reader = dataTable.CreateDataReader())
                    {
                        bulkCopy.WriteToServer(reader);
                    }
                }
            }
        }

        /// <summary>
        /// Despite the name, the method works for any T. Columns come from T's readable public
        /// properties, except Id and any property marked [NotMapped]. The table is named after
        /// nomeTabela.
        /// </summary>
        private DataTable ConvertRecCessaoToDataTable<T>(List<T> list, string nomeTabela)
        {
            DataTable dataTable = new DataTable(nomeTabela);

            // Obtém todas as propriedades do tipo, exceto 'Id' e campos marcados como [NotMapped]
            var properties = typeof(T).GetProperties()
                .Where(p => p.CanRead && p.Name != "Id" && !p.GetCustomAttributes(typeof(NotMappedAttribute), true).Any())
                .ToList();

            // Adiciona as colunas respeitando o tipo correto
            foreach (var property in properties)
            {
                Type propType = property.PropertyType;

                // Se o tipo é nullable, mantém o tipo subjacente correto
                if (propType.IsGenericType && propType.GetGenericTypeDefinition() == typeof(Nullable<>))
                {
                    dataTable.Columns.Add(property.Name, Nullable.GetUnderlyingType(propType)); // 🔹 Mantém o tipo correto
                }
                else
                {
                    dataTable.Columns.Add(property.Name, propType);
                }
            }

            // Preenche os dados na DataTable
            foreach (var item in list)
            {
                var row = dataTable.NewRow();
                foreach (var property in properties)
                {
                    var value = property.GetValue(item);

                    // Proteção contra strings maiores que 8000 caracteres
                    if (value is string strValue && strValue.Length > 8000)
                    {
                        value = strValue.Substring(0, 8000);
                    }

                    // Null property values become DBNull.Value, which SqlBulkCopy writes as SQL
                    // NULL.
                    row[property.Name] = value ?? DBNull.Value;
                }
                dataTable.Rows.Add(row);
            }

            return dataTable;
        }

        /// <summary>
        /// Deletar cessão rec padrão
        /// </summary>
        /// <param name="idHeader"></param>
        public void DeletarCessaoRecPadrao(int idHeader)
        {
            // Removes the cession header by Id first and then every ArquivoPadraoRecCessao row
            // linked to it through IdHeader.
            using (var sat = new Dados.SATDao(ConnectionStringSat))
            {
                //deletar header padrao
                var sql = string.Format("delete from ArquivoHeaderCessaoPadraoRec where Id = {0}", idHeader);
                sat.Executar(sql, ConnectionStringSat);

                //deletar detalhes padrão
                var sqlDetalhesPadrao = string.Format("delete from ArquivoPadraoRecCessao where IdHeader = {0}", idHeader); //também deletar os detalhes
                sat.Executar(sqlDetalhesPadrao, ConnectionStringSat);
            }
        }

        /// <summary>
        /// Writes one return text onto many cession detail rows. ids is a comma-separated list.
        /// Each piece is trimmed, and pieces that do not parse as int are dropped, so "12, 7,abc"
        /// becomes "12,7". Single quotes in the return text are doubled for the SQL literal, so O'K
        /// is stored as O'K through 'O''K'. A null ids or retornoRegistradora is treated as an
        /// empty string.
        /// </summary>
        public void AtualizarDetalhesCessaoRecPadraoIntegracaoRegistradora(string ids, string retornoRegistradora)
        {
            try
            {
                using (var sat = new Dados.SATDao(ConnectionStringSat))
                {
                    var retornoSeguro = (retornoRegistradora ?? string.Empty).Replace("'", "''");
                    var idsSeguros = string.Join(",", (ids ?? string.Empty).Split(',').Select(i => i.Trim()).Where(i => int.TryParse(i, out _)));
                    var sql = "update ArquivoPadraoRecCessao set RetornoRegistradora = '" + retornoSeguro + "' where Id in (" + idsSeguros + ")";
                    sat.Executar(sql, ConnectionStringSat);
                }
            }
            catch (Exception)
            {
                // Rethrows unchanged, so failures reach the caller with their original stack
                // trace.
                throw;
            }
        }

        #endregion - Métodos criados para acessar a tabela de REC PADRÃO. CESSÃO

        #region - Métodos criados para acessar a tabela de header REC PADRÃO. BAIXA

        /// <summary>
        /// Listar header baixa rec padrao
        /// </summary>
        /// <returns></returns>
        public List<ArquivoHeaderBaixaPadraoRec> ListarHeaderBaixaRecPadrao()
        {
            // Loads every write-off header into memory.
            return _repositorioArquivoHeaderBaixaPadraoRec.GetTodos().ToList();
        }

        public ArquivoHeaderBaixaPadraoRec ListarHeaderBaixaRecPadraoPorGuid(string guid)
        {
            // Guid.Parse throws on a null or malformed string before the repository is queried.
            var guidFiltrar = Guid.Parse(guid);
            return _repositorioArquivoHeaderBaixaPadraoRec.First(x => x.Guid == guidFiltrar);
        }

        /// <summary>
        /// Listar header baixa rec padrao por id
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public ArquivoHeaderBaixaPadraoRec ListarHeaderBaixaRecPadraoPorId(int id)
        {
            // Lookup by primary key; the no-match behaviour depends on the repository's First.
            return _repositorioArquivoHeaderBaixaPadraoRec.First(x => x.Id == id);
        }

        /// <summary>
        /// Listar header rec padrão baixa por Id carteira
        /// </summary>
        /// <param name="idCarteira"></param>
        /// <returns></returns>
        public List<ArquivoHeaderBaixaPadraoRec> ListarHeaderBaixaRecPadraoPorIdCarteira(int idCarteira)
        {
            // Returns all write-off headers of one portfolio, or an empty list.
            return _repositorioArquivoHeaderBaixaPadraoRec.Get(x => x.IdCarteira == idCarteira).ToList();
        }

        /// <summary>
        /// Criar header rec padrão BAIXA
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public ArquivoHeaderBaixaPadraoRec CriarHeaderBaixaRecPadrao(ArquivoHeaderBaixaPadraoRec model)
        {
            try
            {
                // The new Guid is set before the insert so that ListarHeaderBaixaRecPadraoPorGuid
                // and ListarBaixaRecPadraoPorGuidHeader can find this header later. The same
                // instance is returned after Commit.
                model.Guid = Guid.NewGuid();
                _repositorioArquivoHeaderBaixaPadraoRec.Adicionar(model, true);
                _repositorioArquivoHeaderBaixaPadraoRec.Commit();
                return model;
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        public void AtualizarHeaderBaixaRecPadrao(ArquivoHeaderBaixaPadraoRec model)
        {
            try
            {
                // Atualizar followed by Commit saves the changes; the catch only rethrows, so the
                // method returns nothing on success and throws on failure.
                _repositorioArquivoHeaderBaixaPadraoRec.Atualizar(model);
                _repositorioArquivoHeaderBaixaPadraoRec.Commit();
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Deletar baixa rec padrão
        /// </summary>
        /// <param name="idHeader"></param>
        public void DeletarBaixaRecPadrao(int idHeader)
        {
            // Deletes the write-off header first and then its ArquivoPadraoRecBaixa details
            // matched by IdHeader, all through one SATDao.
            using (var sat = new Dados.SATDao(ConnectionStringSat))
            {
                //deletar header padrao
                var sql = string.Format("delete from ArquivoHeaderBaixaPadraoRec where Id = {0}", idHeader);
                sat.Executar(sql, ConnectionStringSat);

                //deletar detalhes padrão
                var sqlDetalhe = string.Format("delete from ArquivoPadraoRecBaixa where IdHeader = {0}", idHeader);
                sat.Executar(sqlDetalhe, ConnectionStringSat);
            }
        }

        #endregion - Métodos criados para acessar a tabela de header REC PADRÃO. BAIXA

        #region - Métodos criados para acessar a tabela de REC PADRÃO. BAIXA

        public List<ArquivoPadraoRecBaixa> ListarDetalhesBaixaRecPadraoFiltro(int idCarteira, DateTime data)
        {
            // Exact DateTime equality again, so a time of day on data must match the stored
            // DataImportacao.
            return _repositorioArquivoPadraoRecBaixa.Get(x => x.IdCarteira == idCarteira && x.DataImportacao == data).ToList();
        }

        public List<ArquivoPadraoRecBaixa> ListarBaixaRecPadraoPorIdHeader(int idHeader)
        {
            // Returns all write-off details of one header, or an empty list.
            return _repositorioArquivoPadraoRecBaixa.Get(x => x.IdHeader == idHeader).ToList();
        }

        public List<ArquivoPadraoRecBaixa> ListarBaixaRecPadraoPorGuidHeader(string guid)
        {
            // Resolves the header from its Guid text, then filters write-off details by that
            // header's Id.
            var header = ListarHeaderBaixaRecPadraoPorGuid(guid);
            return _repositorioArquivoPadraoRecBaixa.Get(x => x.IdHeader == header.Id).ToList();
        }

        public ArquivoPadraoRecBaixa ListarDetalhesBaixaPadraoPorId(int id)
        {
            // Single detail by primary key through the repository's First.
            return _repositorioArquivoPadraoRecBaixa.First(x => x.Id == id);
        }

        /// <summary>
        /// Lista de Baixa REC Padrão para o loop
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        public bool CriarDetalhesBaixaRecPadrao(IEnumerable<ArquivoPadraoRecBaixa> list)
        {
            // Same Guid-then-bulk-insert pattern as the cession path, but it uses the
            // write-off-specific bulk copy. Any exception is swallowed and returned as false.
            try
            {
                var listComGuid = list.Select(model =>
                {
                    model.Guid = Guid.NewGuid();
                    return model;
                }).ToList();
                InserirRecBaixaEmLoteComSqlBulkCopy(listComGuid);
                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        /// <summary>
        /// Differs from the generic cession insert. It uses default SqlBulkCopy options with no
        /// table lock, batches of 5000 rows, a 600-second timeout and no streaming, and it passes
        /// the DataTable itself instead of a reader. The destination table name is fixed, and
        /// columns are mapped by name.
        /// </summary>
        private void InserirRecBaixaEmLoteComSqlBulkCopy(List<ArquivoPadraoRecBaixa> list)
        {
            DataTable dataTable = ConvertRecBaixaToDataTable(list);
            using (SqlConnection connection = new SqlConnection(ConnectionStringSat))
            {
                connection.Open();
                using (SqlBulkCopy bulkCopy = new SqlBulkCopy(connection))
                {
                    bulkCopy.DestinationTableName = "ArquivoPadraoRecBaixa";
                    bulkCopy.BatchSize = 5000;
                    bulkCopy.BulkCopyTimeout = 600;
                    foreach (DataColumn dataColumn in dataTable.Columns)
                    {
                        bulkCopy.ColumnMappings.Add(dataColumn.ColumnName, dataColumn.ColumnName);
                    }
                    bulkCopy.WriteToServer(dataTable);
                }
            }
        }

        /// <summary>
        /// Uses the same property selection and Nullable handling as ConvertRecCessaoToDataTable,
        /// but strings are not truncated and the DataTable is unnamed. Text longer than the
        /// destination column therefore reaches the server as is.
        /// </summary>
        private DataTable ConvertRecBaixaToDataTable(List<ArquivoPadraoRecBaixa> list)
        {
            DataTable dataTable = new DataTable();

            // Obtém todas as propriedades do ArquivoPadraoRecBaixa, exceto 'Id' e campos marcados como [NotMapped]
            var properties = typeof(ArquivoPadraoRecBaixa).GetProperties()
                .Where(p => p.CanRead && p.Name != "Id" && !p.GetCustomAttributes(typeof(NotMappedAttribute), true).Any())
                .ToList();

            // Adiciona as colunas respeitando o tipo correto
            foreach (var property in properties)
            {
                Type propType = property.PropertyType;

                // Se o tipo é nullable, mantém o tipo subjacente correto
                if (propType.IsGenericType && propType.GetGenericTypeDefinition() == typeof(Nullable<>))
                {
                    dataTable.Columns.Add(property.Name, Nullable.GetUnderlyingType(propType)); // 🔹 Mantém o tipo correto
                }
                else
                {
                    dataTable.Columns.Add(property.Name, propType);
                }
            }

            // Preenche os dados na DataTable
            foreach (var item in list)
            {
                var row = dataTable.NewRow();
                foreach (var property in properties)
                {
                    // Null values become DBNull.Value so that nullable properties insert as SQL
                    // NULL.
                    var value = property.GetValue(item) ?? DBNull.Value;
                    row[property.Name] = value;
                }
                dataTable.Rows.Add(row);
            }

            return dataTable;
        }

        /// <summary>
        /// Deletar baixa rec padrão
        /// </summary>
        /// <param name="idCarteira"></param>
        /// <param name="dataImportacao"></param>
        public void DeletarBaixaRecPadrao(int idCarteira, DateTime dataImportacao)
        {
            // Removes only the write-off detail rows for that portfolio and import date, matched
            // on the text from ConvertToDateSQL. Their headers in ArquivoHeaderBaixaPadraoRec are
            // not touched.
            using (var sat = new Dados.SATDao(ConnectionStringSat))
            {
                var sql = string.Format("delete from ArquivoPadraoRecBaixa where IdCarteira = {0} and DataImportacao = '{1}'", idCarteira, dataImportacao.ConvertToDateSQL());
                sat.Executar(sql, ConnectionStringSat);
            }
        }

        public void AtualizarDetalhesBaixaPadrao(ArquivoPadraoRecBaixa arquivoBaixa)
        {
            try
            {
                // Saves changes to one write-off detail with Atualizar and Commit. The empty catch
                // only rethrows.
                _repositorioArquivoPadraoRecBaixa.Atualizar(arquivoBaixa);
                _repositorioArquivoPadraoRecBaixa.Commit();
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        #endregion - Métodos criados para acessar a tabela de REC PADRÃO. BAIXA

        #region - Métodos referente a REMESSA DE COBRANÇA Cnab 500 Ralrotro

        public List<ArquivoHeaderCnab500RemessaRalrotro> ListarHeaderRemessaRalrotroCnab500(Guid guidHeader)
        {
            // Returns a list even though each header created here receives its own new Guid, so
            // callers read the header with FirstOrDefault or an index.
            return _repositorioArquivoHeaderCnab500RemessaRalrotro.Get(x => x.Guid == guidHeader).ToList();
        }

        public List<ArquivoHeaderCnab900Remessa> ListarHeaderRemessaCnab900(Guid guidHeader)
        {
            // CNAB 900 counterpart of the Guid lookup above, also returned as a list.
            return _repositorioArquivoHeaderCnab900Remessa.Get(x => x.Guid == guidHeader).ToList();
        }

        public ArquivoHeaderCnab500RemessaRalrotro GetHeaderRemessaRalrotroCnab500ByIdReg(int id)
        {
            // Lookup by Id through the repository's First; GetHeaderRemessaRalrotroCnab500ById
            // runs the same query.
            return _repositorioArquivoHeaderCnab500RemessaRalrotro.First(a => a.Id == id);
        }

        public ArquivoHeaderCnab500RemessaRalrotro GetHeaderRemessaRalrotroCnab500Por(System.Linq.Expressions.Expression<System.Func<ArquivoHeaderCnab500RemessaRalrotro, bool>> predicate)
        {
            // Caller-supplied filter. FirstOrDefault returns null when no header matches, so
            // callers must check the result.
            return _repositorioArquivoHeaderCnab500RemessaRalrotro.Get(predicate).FirstOrDefault();
        }

        public ArquivoHeaderCnab900Remessa GetHeaderRemessaCnab900ByIdReg(int id)
        {
            // Same query as GetHeaderRemessaCnab900ById.
            return _repositorioArquivoHeaderCnab900Remessa.First(a => a.Id == id);
        }

        public ArquivoHeaderCnab900Remessa GetHeaderRemessaRalrotroCnab900Por(System.Linq.Expressions.Expression<System.Func<ArquivoHeaderCnab900Remessa, bool>> predicate)
        {
            // Despite the Ralrotro in the name, this queries the CNAB 900 header repository. It
            // returns null when nothing matches the predicate.
            return _repositorioArquivoHeaderCnab900Remessa.Get(predicate).FirstOrDefault();
        }

        public ArquivoHeaderCnab500RemessaRalrotro GetHeaderRemessaRalrotroCnab500PorGuid(string guid)
        {
            // Guid.Parse throws on a null or malformed string before the query runs.
            var guidFiltrado = Guid.Parse(guid);
            return _repositorioArquivoHeaderCnab500RemessaRalrotro.First(a => a.Guid == guidFiltrado);
        }

        public ArquivoHeaderCnab500RemessaRalrotro GetHeaderRemessaRalrotroCnab500ById(int id)
        {
            // Same query as GetHeaderRemessaRalrotroCnab500ByIdReg.
            return _repositorioArquivoHeaderCnab500RemessaRalrotro.First(a => a.Id == id);
        }

        public ArquivoHeaderCnab900Remessa GetHeaderRemessaCnab900ById(int id)
        {
            // Same query as GetHeaderRemessaCnab900ByIdReg.
            return _repositorioArquivoHeaderCnab900Remessa.First(a => a.Id == id);
        }

        public List<ArquivoHeaderCnab500RemessaRalrotro> GetHeaderRemessaRalrotroCnab500ByCarteira(int id)
        {
            // The parameter named id is compared with IdCarteira, not with the header's own Id.
            return _repositorioArquivoHeaderCnab500RemessaRalrotro.Get(a => a.IdCarteira == id).ToList();
        }

        public List<ArquivoHeaderCnab900Remessa> GetHeaderRemessaCnab900ByCarteira(int id)
        {
            // The parameter named id filters by IdCarteira, so every CNAB 900 header of that
            // portfolio is returned.
            return _repositorioArquivoHeaderCnab900Remessa.Get(a => a.IdCarteira == id).ToList();
        }

        /// <summary>
        /// Assigns a new Guid before saving and returns it, so the caller can reload the header
        /// with ListarHeaderRemessaRalrotroCnab500.
        /// </summary>
        public Guid CriarHeaderRemessaRalrotroCnab500(ArquivoHeaderCnab500RemessaRalrotro model)
        {
            model.Guid = Guid.NewGuid();
            _repositorioArquivoHeaderCnab500RemessaRalrotro.Adicionar(model, true);
            _repositorioArquivoHeaderCnab500RemessaRalrotro.Commit();
            return model.Guid;
        }

        public Guid CriarHeaderRemessaCnab900(ArquivoHeaderCnab900Remessa model)
        {
            // Assigns a new Guid, saves and commits, and returns the Guid, which can be used with
            // ListarHeaderRemessaCnab900.
            model.Guid = Guid.NewGuid();
            _repositorioArquivoHeaderCnab900Remessa.Adicionar(model, true);
            _repositorioArquivoHeaderCnab900Remessa.Commit();
            return model.Guid;
        }

        public bool AtualizarHeaderRemessaRalrotroCnab500(ArquivoHeaderCnab500RemessaRalrotro model)
        {
            // Returns true once Commit finishes; errors come back as exceptions.
            _repositorioArquivoHeaderCnab500RemessaRalrotro.Atualizar(model);
            _repositorioArquivoHeaderCnab500RemessaRalrotro.Commit();
            return true;
        }

        public bool AtualizarHeaderRemessaCnab900(ArquivoHeaderCnab900Remessa model)
        {
            // Returns true after Commit; it never returns false.
            _repositorioArquivoHeaderCnab900Remessa.Atualizar(model);
            _repositorioArquivoHeaderCnab900Remessa.Commit();
            return true;
        }

        public void DeletarHeaderRemessaRalrotroCnab500(int id)
        {
            // The header is deleted in its own SATDao scope, which is disposed before the details
            // call below runs.
            using (var sat = new Dados.SATDao(ConnectionStringSat))
            {
                var sql = string.Format("delete from ArquivoHeaderCnab500RemessaRalrotro where Id = {0}", id);
                sat.Executar(sql, ConnectionStringSat);
            }

            // The same id is passed as the header link to
            // DeletarDetalhesRemessaRalrotroCnab500ByIdHeader after the header row is gone.
            DeletarDetalhesRemessaRalrotroCnab500ByIdHeader(id);
        }

        public void DeletarHeaderRemessaCnab900(int id)
        {
            // The CNAB 900 header delete runs and its SATDao is disposed before the detail
            // deletion starts.
            using (var sat = new Dados.SATDao(ConnectionStringSat))
            {
                var sql = string.Format("delete from ArquivoHeaderCnab900Remessa where Id = {0}", id);
                sat.Executar(sql, ConnectionStringSat);
            }

            // The removed header's id is handed to DeletarDetalhesRemessaCnab900ByIdHeader as the
            // detail link.
            DeletarDetalhesRemessaCnab900ByIdHeader(id);
        }

        #endregion - Métodos referente a REMESSA DE COBRANÇA Cnab 500 Ralrotro
    }
}
