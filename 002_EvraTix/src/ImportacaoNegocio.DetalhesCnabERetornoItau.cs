/*
 * Reads, creates, updates and deletes the detail rows of imported remessa files in the Cnab500 and
 * Cnab900 tables, and the header and detail rows of retorno files. Most reads go through the
 * repository fields with expression predicates. Several reads first resolve a header, by guid or
 * by carteira and import date, and then filter details by its Id. Cnab500 bulk inserts reflect the
 * model into a DataTable and push it with SqlBulkCopy. Targeted updates, existence checks and
 * deletes open their own SqlConnection or SATDao on ConnectionStringSat and bypass the
 * repositories, so they are not part of any pending repository commit.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using Atlas.Rec.Utils;
using ALROREN.Model;
using Dapper;
using ALROREN.Model.Importacao;
using ALROREN.Model.Importacao.Itau;
using EvraTix.Dados;
using EvraTix.Repositorio;

namespace EvraTix
{
    public partial class ImportacaoNegocio : IDisposable
    {
        /// <summary>
        /// Returns every Cnab500 detail whose IdHeader equals the given id, or an empty list when
        /// the header has none.
        /// </summary>
        public List<ArquivoCnab500RemessaRalrotro> ListarDetalhesRemessaRalrotroCnab500PorHeader(int idHeader)
        {
            return _repositorioArquivoCnab500RemessaRalrotro.Get(x => x.IdHeader == idHeader).ToList();
        }

        public List<ArquivoCnab900Remessa> ListarDetalhesRemessaCnab900PorHeader(int idHeader)
        {
            return _repositorioArquivoCnab900Remessa.Get(x => x.IdHeader == idHeader).ToList();
        }

        /// <summary>
        /// Resolves the header by guid first. If that lookup yields null, reading header.Id throws
        /// a NullReferenceException before any detail query runs.
        /// </summary>
        public List<ArquivoCnab500RemessaRalrotro> ListarDetalhesRemessaRalrotroCnab500PorGuidHeader(string guid)
        {
            var header = GetHeaderRemessaRalrotroCnab500PorGuid(guid);
            return _repositorioArquivoCnab500RemessaRalrotro.Get(x => x.IdHeader == header.Id).ToList();
        }

        public List<ArquivoCnab500RemessaRalrotro> ListarDetalhesRemessaRalrotroCnab500Filtro(int idCarteira, DateTime data)
        {
            // DataImportacao is compared for exact equality, so a data carrying a time part
            // matches only headers stored with that same instant, not the whole day. The header
            // ids are materialized first and then used as a Contains filter on the details.
            var headersCarteira = _repositorioArquivoHeaderCnab500RemessaRalrotro.Get(x => x.IdCarteira == idCarteira && x.DataImportacao == data)
                .ToList()
                .Select(x => x.Id);

            return _repositorioArquivoCnab500RemessaRalrotro.Get(x => headersCarteira.Contains(x.IdHeader)).ToList();
        }

        /// <summary>
        /// FirstOrDefault yields null when no row has this Id.
        /// </summary>
        public ArquivoCnab500RemessaRalrotro ListarDetalhesRemessaRalrotroCnab500PorId(int id)
        {
            return _repositorioArquivoCnab500RemessaRalrotro.Get(x => x.Id == id).FirstOrDefault();
        }
        public ArquivoCnab900Remessa ListarDetalhesRemessaCnab900PorId(int id)
        {
            return _repositorioArquivoCnab900Remessa.Get(x => x.Id == id).FirstOrDefault();
        }

        /// <summary>
        /// The caller supplies the filter. Only the first match is returned, or null when none
        /// match, and no ordering is applied here.
        /// </summary>
        public ArquivoCnab500RemessaRalrotro ListarDetalhesRemessaRalrotroCnab500Por(System.Linq.Expressions.Expression<Func<ArquivoCnab500RemessaRalrotro, bool>> predicate)
        {
            return _repositorioArquivoCnab500RemessaRalrotro.Get(predicate).FirstOrDefault();
        }
        public ArquivoCnab900Remessa ListarDetalhesRemessaCnab900Por(System.Linq.Expressions.Expression<Func<ArquivoCnab900Remessa, bool>> predicate)
        {
            return _repositorioArquivoCnab900Remessa.Get(predicate).FirstOrDefault();
        }

        /// <summary>
        /// Atualizar stages the change and Commit persists it. The bare throw rethrows the original
        /// exception with its stack trace intact.
        /// </summary>
        public void AtualizarDetalhesRemessaRalrotroCnab500(ArquivoCnab500RemessaRalrotro arquivoRemessaCnab500)
        {
            try
            {
                _repositorioArquivoCnab500RemessaRalrotro.Atualizar(arquivoRemessaCnab500);
                _repositorioArquivoCnab500RemessaRalrotro.Commit();
            }
            catch (Exception exc)
            {
                throw;
            }
        }

        /// <summary>
        /// The Select mutates the caller's own objects, and ToList forces it, so every record has a
        /// new Guid before the bulk insert starts. Any exception is swallowed and reported only as
        /// false.
        /// </summary>
        public bool CriarDetalhesRemessaRalrotroCnab500(IEnumerable<ArquivoCnab500RemessaRalrotro> list)
        {
            try
            {
                var listComGuid = list.Select(model =>
                {
                    model.Guid = Guid.NewGuid();
                    return model;
                }).ToList();

                InserirCnab500EmLoteComSqlBulkCopy(listComGuid);

                return true;
            }
            catch (Exception exc)
            {
                return false;
            }
        }
        /// <summary>
        /// Writes straight to the table through a fresh connection rather than through the
        /// repository.
        /// </summary>
        private void InserirCnab500EmLoteComSqlBulkCopy(List<ArquivoCnab500RemessaRalrotro> list)
        {
            var dt = ConvertCnab500ToDataTable(list);

            using (SqlConnection conn = new SqlConnection(ConnectionStringSat))
            {
                conn.Open();
                using (SqlBulkCopy bulkCopy = new SqlBulkCopy(conn))
                {
                    // Columns are mapped by name, so DataTable column order does not have to match
                    // the table. Every DataTable column must exist in the destination table,
                    // though, or WriteToServer fails.
                    bulkCopy.DestinationTableName = "ArquivoCnab500RemessaRalrotro";
                    // Without an internal transaction, each batch of 5000 rows is committed as it
                    // is sent. For 12000 rows that gives batches of 5000, 5000 and 2000, and
                    // batches sent before a failure stay written. The timeout is 600 seconds.
                    bulkCopy.BatchSize = 5000;
                    bulkCopy.BulkCopyTimeout = 600;

                    foreach (DataColumn column in dt.Columns)
                    {
                        bulkCopy.ColumnMappings.Add(column.ColumnName, column.ColumnName);
                    }

                    bulkCopy.WriteToServer(dt);
                }
            }
        }

        /// <summary>
        /// Builds a DataTable for ArquivoBaixaRalrotro the same way ConvertCnab500ToDataTable does:
        /// one column per readable property except Id and NotMapped ones. Leaving Id out lets the
        /// database generate it on insert.
        /// </summary>
        private DataTable ConvertCnab444BaixaToDataTable(List<ArquivoBaixaRalrotro> list)
        {
            var tabela = new DataTable();

            // Obtém colunas útil
            var colunasUteis = typeof(ArquivoBaixaRalrotro)
                .GetProperties()
                .Where(p => p.CanRead &&
                            p.Name != "Id" &&
                            !p.GetCustomAttributes(typeof(NotMappedAttribute), true).Any())
                .ToList();

            // DataTable columns cannot be declared as Nullable<T>, so a nullable property such as
            // int? becomes an int column. Its null values are stored as DBNull below.
            foreach (var prop in colunasUteis)
            {
                var tipo = prop.PropertyType;

                if (tipo.IsGenericType && tipo.GetGenericTypeDefinition() == typeof(Nullable<>))
                {
                    tabela.Columns.Add(prop.Name, Nullable.GetUnderlyingType(tipo));
                }
                else
                {
                    tabela.Columns.Add(prop.Name, tipo);
                }
            }

            foreach (var model in list)
            {
                var row = tabela.NewRow();

                foreach (var prop in colunasUteis)
                {
                    var valor = prop.GetValue(model);
                    // A null property value becomes DBNull.Value, because a DataRow cell cannot
                    // hold a CLR null.
                    row[prop.Name] = valor ?? DBNull.Value;
                }

                tabela.Rows.Add(row);
            }

            return tabela;
        }
        /// <summary>
        /// Turns Cnab500 details into a DataTable whose column names equal the property names. The
        /// name-based mapping in InserirCnab500EmLoteComSqlBulkCopy depends on that.
        /// </summary>
        private DataTable ConvertCnab500ToDataTable(List<ArquivoCnab500RemessaRalrotro> list)
        {
            var tabela = new DataTable();

            // Obtém colunas útil
            var colunasUteis = typeof(ArquivoCnab500RemessaRalrotro)
                .GetProperties()
                .Where(p => p.CanRead &&
                            p.Name != "Id" &&
                            !p.GetCustomAttributes(typeof(NotMappedAttribute), true).Any())
                .ToList();

            foreach (var prop in colunasUteis)
            {
                var tipo = prop.PropertyType;

                // Unwraps Nullable<T> to T, for example DateTime? to DateTime, because DataTable
                // rejects nullable column types.
                if (tipo.IsGenericType && tipo.GetGenericTypeDefinition() == typeof(Nullable<>))
                {
                    tabela.Columns.Add(prop.Name, Nullable.GetUnderlyingType(tipo));
                }
                else
                {
                    tabela.Columns.Add(prop.Name, tipo);
                }
            }

            foreach (var model in list)
            {
                var row = tabela.NewRow();

                foreach (var prop in colunasUteis)
                {
                    var valor = prop.GetValue(model);
                    row[prop.Name] = valor ?? DBNull.Value;
                }

                tabela.Rows.Add(row);
            }

            return tabela;
        }

        /// <summary>
        /// Persists the whole entity through the repository and rethrows any failure.
        /// </summary>
        public void AtualizarDetalhesRemessaCnab900(ArquivoCnab900Remessa arquivoRemessaCnab900)
        {
            try
            {
                _repositorioArquivoCnab900Remessa.Atualizar(arquivoRemessaCnab900);
                _repositorioArquivoCnab900Remessa.Commit();
            }
            catch (Exception exc)
            {
                throw;
            }
        }

        /// <summary>
        /// Changes only the NomePkcs7 column of the row with this Id and leaves every other column
        /// as it is. A null NomePkcs7 is stored as an empty string.
        /// </summary>
        public void AtualizarDetalhesRemessaCnab900Integracao(ArquivoCnab900Remessa arquivoRemessaCnab900)
        {
            try
            {
                using (var conn = new SqlConnection(ConnectionStringSat))
                {
                    string query = "update ArquivoCnab900Remessa set NomePkcs7 = @NomePkcs7 where Id = @Id";

                    // Dapper opens the closed connection for the call, and the using block
                    // disposes it afterwards.
                    conn.Execute(query, new { NomePkcs7 = arquivoRemessaCnab900.NomePkcs7 ?? "", arquivoRemessaCnab900.Id });
                }
            }
            catch (Exception exc)
            {
                throw;
            }
        }

        /// <summary>
        /// Each detail gets its own Guid and its own Commit. If one fails partway through, the
        /// earlier ones are already saved, the method returns false and the exception is dropped.
        /// </summary>
        public bool CriarDetalhesRemessaCnab900(IEnumerable<ArquivoCnab900Remessa> list)
        {
            try
            {
                foreach (var detalhe in list)
                {
                    detalhe.Guid = Guid.NewGuid();
                    _repositorioArquivoCnab900Remessa.Adicionar(detalhe, false);
                    _repositorioArquivoCnab900Remessa.Commit();
                }

                return true;
            }
            catch (Exception exc)
            {
                return false;
            }
        }

        /// <summary>
        /// Both the stored and the given document numbers are left-padded with zeros to 14
        /// characters before comparing, so "123" and "00123" both become "00000000000123" and
        /// match. For a value longer than 14 characters, REPLICATE gets a negative count and
        /// returns NULL, so that row never matches.
        /// </summary>
        public bool ConsultaExisteDocumentoRemessaRalrotro500Cnab(string numeroDocumento, int IdCarteira, DateTime dataAquisicao)
        {
            using (var conn = new SqlConnection(ConnectionStringSat))
            {
                // The date is written as yyyyMMdd text and compared with the header's
                // DataGravacaoArquivo. The header and detail tables are joined through A.IdHeader
                // = H.Id in the WHERE clause.
                string query = " select top 1 *  from ArquivoCnab500RemessaRalrotro A, ArquivoHeaderCnab500RemessaRalrotro H "
                               + "where REPLICATE('0',14 - len(A.NumeroDocumento)) + A.NumeroDocumento = REPLICATE('0',14 - len(@numeroDocumento)) + @numeroDocumento"
                               + " and A.IdCarteira = " + IdCarteira.ToString()
                               + " and H.DataGravacaoArquivo = '" + dataAquisicao.ToString("yyyyMMdd") + "' and A.IdHeader = H.Id";
                // The row is mapped only to test for existence: any first row means true. A null
                // document number is sent as an empty string.
                return conn.Query<ArquivoRemessaRalrotro>(query, new { numeroDocumento = numeroDocumento ?? "" }).FirstOrDefault() != null;
            }
        }

        /// <summary>
        /// Same zero-padded 14-character comparison as
        /// ConsultaExisteDocumentoRemessaRalrotro500Cnab, but against the cessao tables, with the
        /// date matched to DataAquisicaoTitulo.
        /// </summary>
        public bool ConsultaExisteDocumentoRemessaREC(string numeroDocumento, int IdCarteira, DateTime dataAquisicao)
        {
            using (var conn = new SqlConnection(ConnectionStringSat))
            {
                string query = " select top 1 *  from ArquivoHeaderCessaoPadraoRec H, ArquivoPadraoRecCessao A "
                               + " where REPLICATE('0',14 - len(A.NumeroDocumento)) + A.NumeroDocumento = REPLICATE('0',14 - len(@numeroDocumento)) + @numeroDocumento"
                               + " and A.IdCarteira = " + IdCarteira.ToString() + " and H.DataAquisicaoTitulo = '" + dataAquisicao.ToString("yyyyMMdd") + "' and A.IdHeader = H.Id";
                return conn.Query<ALROREN.Model.Importacao.PadraoRec.ArquivoPadraoRecCessao>(query, new { numeroDocumento = numeroDocumento ?? "" }).FirstOrDefault() != null;
            }
        }

        /// <summary>
        /// Same existence check for the Cnab900 tables. NumeroDocumento and IdCarteira are written
        /// without a table prefix here.
        /// </summary>
        public bool ConsultaExisteDocumentoRemessa900Cnab(string numeroDocumento, int IdCarteira, DateTime dataAquisicao)
        {
            using (var conn = new SqlConnection(ConnectionStringSat))
            {
                string query = " select top 1 *  from ArquivoCnab900Remessa A, ArquivoHeaderCnab900Remessa H "
                               + " where REPLICATE('0',14 - len(NumeroDocumento)) + NumeroDocumento = REPLICATE('0',14 - len(@numeroDocumento)) + @numeroDocumento"
                               + " and IdCarteira = " + IdCarteira.ToString()
                               + " and H.DataGravacaoArquivo = '" + dataAquisicao.ToString("yyyyMMdd") + "' and A.IdHeader = H.Id";
                return conn.Query<ArquivoRemessaRalrotro>(query, new { numeroDocumento = numeroDocumento ?? "" }).FirstOrDefault() != null;
            }
        }

        /// <summary>
        /// Returns an empty string when no title is found; otherwise returns "Data compra: " plus
        /// DataCompa formatted as day/month/two-digit year.
        /// </summary>
        public string ConsultaExisteDocumentoMovimento(string numeroDocumento, int IdCarteira, string CpfCnpjSacado)
        {
            using (var conn = new SqlConnection(ConnectionStringSat))
            {
                // The document number is padded to 25 characters to match NrDocPadronizado, and
                // the CPF/CNPJ to 15. PadLeft never truncates, so longer values pass through
                // unchanged. A null argument throws before any query runs.
                numeroDocumento = numeroDocumento.PadLeft(25, '0');
                string query = " select top 1 *  from  TitulosBase  where NrDocPadronizado = @numeroDocumento and " +
                                "  IdCarteira = " + IdCarteira.ToString() + " and " +
                                "  CpfCnpjSacado = @cpfCnpjSacado";
                var objTitulo = conn.Query<TitulosBase>(query, new { numeroDocumento, cpfCnpjSacado = CpfCnpjSacado.PadLeft(15, '0') }).FirstOrDefault();
                if (objTitulo == null)
                    return "";
                else
                    return "Data compra: " + objTitulo.DataCompa.ToString("dd/MM/yy");
            }
        }
        /// <summary>
        /// Runs the named query ConsultaTitulosBaseNrDocumento through SATDao, passing the carteira
        /// id as its only string argument, and materializes the result.
        /// </summary>
        public List<TitulosBase> ConsultaTitulosBaseNrDocumento(int IdCarteira)
        {
            using (var dao = new SATDao(ConnectionStringSat))
            {
                var listTitulos = dao.Consulta<TitulosBase>("ConsultaTitulosBaseNrDocumento", new string[] { IdCarteira.ToString() });

                return listTitulos.ToList();
            }
        }

        /// <summary>
        /// Removes every Cnab500 detail of the header. The integer id is formatted straight into
        /// the SQL text.
        /// </summary>
        public void DeletarDetalhesRemessaRalrotroCnab500ByIdHeader(int idHeader)
        {
            using (var dao = new SATDao(ConnectionStringSat))
            {
                string query = $"delete from ArquivoCnab500RemessaRalrotro where IdHeader = {idHeader}";

                dao.Executar(query, ConnectionStringSat);
            }
        }

        public void DeletarDetalhesRemessaCnab900ByIdHeader(int idHeader)
        {
            using (var dao = new SATDao(ConnectionStringSat))
            {
                string query = $"delete from ArquivoCnab900Remessa where IdHeader = {idHeader}";

                dao.Executar(query, ConnectionStringSat);
            }
        }

        /// <summary>
        /// ids is a comma-separated list such as "4, 7,9", which becomes [4, 7, 9]. Dapper expands
        /// that list into an IN list. An empty entry, as from a trailing comma, makes int.Parse
        /// throw a FormatException, which is rethrown and leaves no row updated.
        /// </summary>
        public void AtualizarDetalhesRemessaCnab500IntegracaoRegistradora(string ids, string retornoRegistradora)
        {
            try
            {
                using (var conn = new SqlConnection(ConnectionStringSat))
                {
                    string query = "update ArquivoCnab500RemessaRalrotro set RetornoRegistradora = @retornoRegistradora where Id in @ids";

                    conn.Execute(query, new { retornoRegistradora = retornoRegistradora ?? "", ids = ids.Split(',').Select(i => int.Parse(i.Trim())).ToList() });
                }
            }
            catch (Exception exc)
            {
                throw;
            }
        }

        /// <summary>
        /// Updates RetornoRegistradoraParcela on a single row. The id arrives as a string
        /// parameter, and a null return text is stored as an empty string.
        /// </summary>
        public void AtualizarDetalhesRemessaCnab500IntegracaoRegistradoraParcela(string id, string retornoRegistradoraParcela)
        {
            try
            {
                using (var conn = new SqlConnection(ConnectionStringSat))
                {
                    string query = "update ArquivoCnab500RemessaRalrotro set RetornoRegistradoraParcela = @retornoRegistradoraParcela where Id = @id";

                    conn.Execute(query, new { retornoRegistradoraParcela = retornoRegistradoraParcela ?? "", id });
                }
            }
            catch (Exception exc)
            {
                throw;
            }
        }

        /// <summary>
        /// Cnab900 counterpart of AtualizarDetalhesRemessaCnab500IntegracaoRegistradora, with the
        /// same comma-separated id parsing and rethrow on a bad entry.
        /// </summary>
        public void AtualizarDetalhesRemessa900IntegracaoRegistradora(string ids, string retornoRegistradora)
        {
            try
            {
                using (var conn = new SqlConnection(ConnectionStringSat))
                {
                    string query = "update ArquivoCnab900Remessa set RetornoRegistradora = @retornoRegistradora where Id in @ids";

                    conn.Execute(query, new { retornoRegistradora = retornoRegistradora ?? "", ids = ids.Split(',').Select(i => int.Parse(i.Trim())).ToList() });
                }
            }
            catch (Exception exc)
            {
                throw;
            }
        }

        /// <summary>
        /// Cnab900 counterpart of the per-row parcela update; a null text becomes an empty string.
        /// </summary>
        public void AtualizarDetalhesRemessa900IntegracaoRegistradoraParcela(string id, string retornoRegistradoraParcela)
        {
            try
            {
                using (var conn = new SqlConnection(ConnectionStringSat))
                {
                    string query = "update ArquivoCnab900Remessa set RetornoRegistradoraParcela = @retornoRegistradoraParcela where Id = @id";

                    conn.Execute(query, new { retornoRegistradoraParcela = retornoRegistradoraParcela ?? "", id });
                }
            }
            catch (Exception exc)
            {
                throw;
            }
        }

        #region retorno itau

        /// <summary>
        /// Returns a list even though it filters on a single Guid; it is empty when no header
        /// carries that Guid.
        /// </summary>
        public List<ArquivoHeaderRetornoItau> ListarHeaderRetornoItau(Guid guidHeader)
        {
            return _repositorioArquivoHeaderRetornoItau.Get(x => x.Guid == guidHeader).ToList();
        }

        /// <summary>
        /// Guid.Parse throws a FormatException for text that is not a valid Guid, before the
        /// repository is queried.
        /// </summary>
        public ArquivoHeaderRetornoItau ListarHeaderRetornoItauPorGuid(string guid)
        {
            var guidFiltrar = Guid.Parse(guid);
            return _repositorioArquivoHeaderRetornoItau.First(x => x.Guid == guidFiltrar);
        }
        public List<ArquivoHeaderRetornoItau> ListarHeaderRetornoItauPorCarteira(int idCarteira)
        {
            return _repositorioArquivoHeaderRetornoItau.Get(x => x.IdCarteira == idCarteira).ToList();
        }

        /// <summary>
        /// The Guid is set before Adicionar and returned after Commit. The caller can later pass it
        /// to ListarHeaderRetornoItauPorGuid or the detail lookups by guid.
        /// </summary>
        public Guid CriarHeaderRetornoItau(ArquivoHeaderRetornoItau model)
        {
            model.Guid = Guid.NewGuid();
            _repositorioArquivoHeaderRetornoItau.Adicionar(model, true);
            _repositorioArquivoHeaderRetornoItau.Commit();
            return model.Guid;
        }

        /// <summary>
        /// Deletes the header first and then its detail and TipoU rows, each on its own connection
        /// with no shared transaction. A failure after the header delete leaves the detail rows in
        /// place.
        /// </summary>
        public void DeletarHeaderRetornoItau(int id)
        {
            using (var dao = new SATDao(ConnectionStringSat))
            {
                string query = $"delete from ArquivoHeaderRetornoItau where Id = {id}";

                dao.Executar(query, ConnectionStringSat);
            }

            DeletarDetalhesRetornoItauIdHeader(id);
            DeletarDetalhesRetornoItauTipoUIdHeader(id);
        }

        /// <summary>
        /// Same order for the other retorno header table: the header first, then its detail and
        /// TipoU tables, keyed by the same id.
        /// </summary>
        public void DeletarHeaderRetornoSantader(int id)
        {
            using (var dao = new SATDao(ConnectionStringSat))
            {
                string query = $"delete from ArquivoHeaderRetornoSantander where Id = {id}";

                dao.Executar(query, ConnectionStringSat);
            }

            DeletarRetornoSantanderIdHeader(id);
            DeletarRetornoUSantanderIdHeader(id);
        }

        /// <summary>
        /// Uses the same exact DataImportacao match as the other filter methods, collecting header
        /// ids first and then the detail rows that reference them.
        /// </summary>
        public List<ArquivoRetornoItau> ListarDetalhesRetornoItauFiltro(int idCarteira, DateTime data)
        {
            var headersCarteira = _repositorioArquivoHeaderRetornoItau.Get(x => x.IdCarteira == idCarteira && x.DataImportacao == data)
                .ToList()
                .Select(x => x.Id);

            return _repositorioArquivoRetornoItau.Get(x => headersCarteira.Contains(x.IdHeader)).ToList();
        }

        /// <summary>
        /// Throws if the guid is not valid. It also throws a NullReferenceException if the header
        /// lookup returns null.
        /// </summary>
        public List<ArquivoRetornoItau> ListarDetalhesRetornoItauPorGuidHeader(string guid)
        {
            var header = ListarHeaderRetornoItauPorGuid(guid);
            return _repositorioArquivoRetornoItau.Get(x => x.IdHeader == header.Id).ToList();
        }

        /// <summary>
        /// Same guid-to-header resolution, but reads the TipoU detail table.
        /// </summary>
        public List<ArquivoRetornoItauTipoU> ListarDetalhesRetornoItauTipoUPorGuidHeader(string guid)
        {
            var header = ListarHeaderRetornoItauPorGuid(guid);
            return _repositorioArquivoRetornoItauTipoU.Get(x => x.IdHeader == header.Id).ToList();
        }

        public List<ArquivoRetornoItau> ListarDetalhesRetornoItauPorIdHeader(int idHeader)
        {
            return _repositorioArquivoRetornoItau.Get(x => x.IdHeader == idHeader).ToList();
        }

        public ArquivoRetornoItau ListarDetalhesRetornoItauPorId(int id)
        {
            return _repositorioArquivoRetornoItau.Get(x => x.Id == id).FirstOrDefault();
        }

        /// <summary>
        /// Every record gets a new Guid. AdicionarLista stages the whole list, so a single Commit
        /// writes it; a failure returns false and the exception is dropped.
        /// </summary>
        public bool CriarRetornoItau(List<ArquivoRetornoItau> list)
        {
            try
            {
                list.ForEach(x => { x.Guid = Guid.NewGuid(); });

                _repositorioArquivoRetornoItau.AdicionarLista(list, false);
                _repositorioArquivoRetornoItau.Commit();

                return true;
            }
            catch (Exception exc)
            {
                return false;
            }
        }

        /// <summary>
        /// Unlike the other update methods, this one reports failure as false instead of
        /// rethrowing.
        /// </summary>
        public bool AtualizarRetornoItau(ArquivoRetornoItau model)
        {
            try
            {
                _repositorioArquivoRetornoItau.Atualizar(model);
                _repositorioArquivoRetornoItau.Commit();

                return true;
            }
            catch (Exception exc)
            {
                return false;
            }
        }

        /// <summary>
        /// Called by DeletarHeaderRetornoItau after the header row is removed, and usable on its
        /// own to clear details.
        /// </summary>
        public void DeletarDetalhesRetornoItauIdHeader(int idHeader)
        {
            using (var dao = new SATDao(ConnectionStringSat))
            {
                string query = $"delete from ArquivoRetornoItau where IdHeader = {idHeader}";

                dao.Executar(query, ConnectionStringSat);
            }
        }

        public void DeletarRetornoSantanderIdHeader(int idHeader)
        {
            using (var dao = new SATDao(ConnectionStringSat))
            {
                string query = $"delete from ArquivoRetornoSantander where IdHeader = {idHeader}";

                dao.Executar(query, ConnectionStringSat);
            }
        }

        public void DeletarRetornoUSantanderIdHeader(int idHeader)
        {
            using (var dao = new SATDao(ConnectionStringSat))
            {
                string query = $"delete from ArquivoRetornoSantanderTipoU where IdHeader = {idHeader}";

                dao.Executar(query, ConnectionStringSat);
            }
        }

        /// <summary>
        /// Returns TipoU details for all headers of the carteira imported at exactly this data,
        /// using the same two-step header-then-detail filter.
        /// </summary>
        public List<ArquivoRetornoItauTipoU> ListarDetalhesRetornoItauTipoUFiltro(int idCarteira, DateTime data)
        {
            var headersCarteira = _repositorioArquivoHeaderRetornoItau.Get(x => x.IdCarteira == idCarteira && x.DataImportacao == data)
                .ToList()
                .Select(x => x.Id);

            return _repositorioArquivoRetornoItauTipoU.Get(x => headersCarteira.Contains(x.IdHeader)).ToList();
        }
        #endregion
    }
}
