/*
 * Reads, creates, updates and deletes header and detail records for several imported file layouts,
 * where detail rows point to their header through IdHeader. Reads, updates and single or list
 * inserts go through the class's repository fields and commit right away. Deletes bypass the
 * repositories and run raw SQL through a short-lived SATDao on ConnectionStringSat. Evrilin detail
 * rows are inserted with SqlBulkCopy instead. Headers receive a new Guid when created, and lookups
 * by guid string first resolve the header and then query details by its numeric Id. Deleting a
 * header also deletes its detail rows by that Id.
 */
using ALROREN.Model;
using ALROREN.Model.Importacao;
using ALROREN.Model.Importacao.Itau;
using ALROREN.Model.Importacao.Santander;
using ALROREN.Model.Importacao.Evrilin;
using EvraTix.Dados;
using EvraTix.Repositorio;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Linq.Dynamic.Core;
using System.Linq.Expressions;

namespace EvraTix
{
    public partial class ImportacaoNegocio : IDisposable
    {
        #region ItauTipoU

        /// <summary>
        /// Materialises with ToList, so the query runs here and not later in the caller; an unknown
        /// idHeader gives an empty list.
        /// </summary>
        public List<ArquivoRetornoItauTipoU> ListarDetalhesRetornoItauTipoUPorIdHeader(int idHeader)
        {
            return _repositorioArquivoRetornoItauTipoU.Get(x => x.IdHeader == idHeader).ToList();
        }

        /// <summary>
        /// Every row gets a fresh Guid before the single AdicionarLista and Commit. Any exception
        /// is swallowed and reported as false, including the NullReferenceException from ForEach on
        /// a null list, so callers must check the result.
        /// </summary>
        public bool CriarRetornoItauTipoU(List<ArquivoRetornoItauTipoU> list)
        {
            try
            {
                list.ForEach(x => { x.Guid = Guid.NewGuid(); });
                _repositorioArquivoRetornoItauTipoU.AdicionarLista(list, false);
                _repositorioArquivoRetornoItauTipoU.Commit();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Runs directly on ConnectionStringSat through its own SATDao and removes every type U row
        /// of the header in one statement, without going through the repository.
        /// </summary>
        public void DeletarDetalhesRetornoItauTipoUIdHeader(int idHeader)
        {
            using (SATDao sat = new SATDao(ConnectionStringSat))
            {
                string query = $"delete from ArquivoRetornoItauTipoU where IdHeader = {idHeader}";
                sat.Executar(query, ConnectionStringSat);
            }
        }

        #endregion ItauTipoU

        #region SantanderHeader

        /// <summary>
        /// Because CriarHeaderRetornoSantander gives each header a new Guid, this list normally
        /// holds zero or one element; it is empty when nothing matches.
        /// </summary>
        public List<ArquivoHeaderRetornoSantander> ListarHeaderRetornoSantander(Guid guidHeader)
        {
            return _repositorioArquivoHeaderRetornoSantander
                 .Get(x => x.Guid == guidHeader)
                 .ToList();
        }

        public ArquivoHeaderRetornoSantander ListarHeaderRetornoSantanderPorGuid(string guid)
        {
            // Guid.Parse throws FormatException for a malformed string and ArgumentNullException
            // for null, before any query is made.
            Guid guidFiltrado = Guid.Parse(guid);
            return _repositorioArquivoHeaderRetornoSantander
                 .First(x => x.Guid == guidFiltrado);
        }

        /// <summary>
        /// Covers every import date of the carteira; ListarDetalhesRetornoSantanderFiltro narrows
        /// by date as well.
        /// </summary>
        public List<ArquivoHeaderRetornoSantander> ListarHeaderRetornoSantanderPorCarteira(int idCarteira)
        {
            return _repositorioArquivoHeaderRetornoSantander
                .Get(x => x.IdCarteira == idCarteira)
                .ToList();
        }

        /// <summary>
        /// Takes two steps because detail rows link to the header by its numeric Id, not by Guid:
        /// first the header is resolved from the guid string, then its details are read.
        /// </summary>
        public List<ArquivoRetornoSantander> ListarRetornoSantanderPorGuidHeader(string guid)
        {
            ArquivoHeaderRetornoSantander header = ListarHeaderRetornoSantanderPorGuid(guid);

            return _repositorioArquivoRetornoSantander
                .Get(x => x.IdHeader == header.Id)
                .ToList();
        }

        /// <summary>
        /// Same two-step lookup as ListarRetornoSantanderPorGuidHeader, but over the type U detail
        /// table.
        /// </summary>
        public List<ArquivoRetornoSantanderTipoU> ListarRetornoSantanderTipoUPorGuidHeader(string guid)
        {
            ArquivoHeaderRetornoSantander header = ListarHeaderRetornoSantanderPorGuid(guid);

            return _repositorioArquivoRetornoSantanderTipoU
                .Get(x => x.IdHeader == header.Id)
                .ToList();
        }

        /// <summary>
        /// The Guid is set before Adicionar, so the returned value is the one stored, and its
        /// ToString can be passed to the guid-string lookups. There is no try/catch, so failures
        /// reach the caller instead of becoming a return value.
        /// </summary>
        public Guid CriarHeaderRetornoSantander(ArquivoHeaderRetornoSantander model)
        {
            model.Guid = Guid.NewGuid();
            _repositorioArquivoHeaderRetornoSantander.Adicionar(model, true);
            _repositorioArquivoHeaderRetornoSantander.Commit();

            return model.Guid;
        }

        /// <summary>
        /// The header row is deleted first, then its detail rows and type U rows by the same id.
        /// Each statement runs through its own SATDao with no shared transaction shown.
        /// </summary>
        public void DeletarHeaderRetornoSantander(int id)
        {
            using (SATDao sat = new SATDao(ConnectionStringSat))
            {
                string query = $"delete from ArquivoHeaderRetornoSantander where Id = {id}";
                sat.Executar(query, ConnectionStringSat);
            }

            DeletarDetalhesRetornoSantanderIdHeader(id);
            DeletarDetalhesRetornoSantanderTipoUIdHeader(id);
        }

        #endregion SantanderHeader

        #region Santander

        public List<ArquivoRetornoSantander> ListarDetalhesRetornoSantanderFiltro(int idCarteira, DateTime data)
        {
            // Header ids are loaded into memory first. DateTime equality is exact, so a date
            // passed with time 00:00 only matches headers whose DataImportacao is stored at
            // midnight.
            IEnumerable<int> headersCarteira = _repositorioArquivoHeaderRetornoSantander.Get(x => x.IdCarteira == idCarteira && x.DataImportacao == data).ToList().Select(x => x.Id);

            // Keeps the details whose IdHeader is in that set; when no header matched, the result
            // is an empty list rather than an error.
            return _repositorioArquivoRetornoSantander
                .Get(x => (headersCarteira.Contains(x.IdHeader)))
               .ToList();
        }

        public List<ArquivoRetornoSantander> ListarDetalhesRetornoSantanderPorIdHeader(int idHeader)
        {
            return _repositorioArquivoRetornoSantander.Get(x => x.IdHeader == idHeader).ToList();
        }

        /// <summary>
        /// FirstOrDefault gives null when the id is absent, unlike the guid-based header lookups.
        /// </summary>
        public ArquivoRetornoSantander ListarDetalhesRetornoSantanderPorId(int id)
        {
            return _repositorioArquivoRetornoSantander
                .Get(x => x.Id == id)
               .FirstOrDefault();
        }

        /// <summary>
        /// Same pattern as CriarRetornoItauTipoU: a new Guid on every row, one commit, and false on
        /// any exception.
        /// </summary>
        public bool CriarRetornoSantander(List<ArquivoRetornoSantander> list)
        {
            try
            {
                list.ForEach(x => { x.Guid = Guid.NewGuid(); });
                _repositorioArquivoRetornoSantander.AdicionarLista(list, false);
                _repositorioArquivoRetornoSantander.Commit();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Both Atualizar and Commit sit inside the try, so a failed save is reported only as false
        /// and the exception is lost.
        /// </summary>
        public bool AtualizarRetornoSantander(ArquivoRetornoSantander model)
        {
            try
            {
                _repositorioArquivoRetornoSantander.Atualizar(model);
                _repositorioArquivoRetornoSantander.Commit();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Called by DeletarHeaderRetornoSantander after the header row is gone, and can also be
        /// used alone to clear the details while keeping the header.
        /// </summary>
        public void DeletarDetalhesRetornoSantanderIdHeader(int idHeader)
        {
            using (SATDao sat = new SATDao(ConnectionStringSat))
            {
                string query = $"delete from ArquivoRetornoSantander where IdHeader = {idHeader}";
                sat.Executar(query, ConnectionStringSat);
            }
        }

        #endregion Santander

        #region SantanderTipoU

        /// <summary>
        /// Same header-id filter as ListarDetalhesRetornoSantanderFiltro, applied to the type U
        /// table; exact DateTime equality applies here too.
        /// </summary>
        public List<ArquivoRetornoSantanderTipoU> ListarDetalhesRetornoSantanderTipoUFiltro(int idCarteira, DateTime data)
        {
            IEnumerable<int> headersCarteira = _repositorioArquivoHeaderRetornoSantander.Get(x => x.IdCarteira == idCarteira && x.DataImportacao == data).ToList().Select(x => x.Id);

            return _repositorioArquivoRetornoSantanderTipoU
                .Get(x => (headersCarteira.Contains(x.IdHeader)))
               .ToList();
        }

        public List<ArquivoRetornoSantanderTipoU> ListarDetalhesRetornoSantanderTipoUPorIdHeader(int idHeader)
        {
            return _repositorioArquivoRetornoSantanderTipoU.Get(x => x.IdHeader == idHeader).ToList();
        }

        /// <summary>
        /// New Guid for each row, one commit, and any exception becomes false.
        /// </summary>
        public bool CriarRetornoSantanderTipoU(List<ArquivoRetornoSantanderTipoU> list)
        {
            try
            {
                list.ForEach(x => { x.Guid = Guid.NewGuid(); });
                _repositorioArquivoRetornoSantanderTipoU.AdicionarLista(list, false);
                _repositorioArquivoRetornoSantanderTipoU.Commit();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Called by DeletarHeaderRetornoSantander as its last step.
        /// </summary>
        public void DeletarDetalhesRetornoSantanderTipoUIdHeader(int idHeader)
        {
            using (SATDao sat = new SATDao(ConnectionStringSat))
            {
                string query = $"delete from ArquivoRetornoSantanderTipoU where IdHeader = {idHeader}";
                sat.Executar(query, ConnectionStringSat);
            }
        }

        #endregion SantanderTipoU

        #region EvrilinHeader

        /// <summary>
        /// Returns a list although a fresh Guid is assigned per header on creation, so it is
        /// normally empty or has one element.
        /// </summary>
        public List<ArquivoHeaderRemessaEvrilin> ListarArquivoHeaderRemessaEvrilin(Guid guidHeader)
        {
            return _repositorioArquivoHeaderRemessaEvrilin
                .Get(x => x.Guid == guidHeader)
                .ToList();
        }

        public ArquivoHeaderRemessaEvrilin GetHeaderRemessaEvrilinByIdReg(int id)
        {
            // First throws when no header has this id; it behaves the same as
            // GetHeaderRemessaEvrilinById.
            return _repositorioArquivoHeaderRemessaEvrilin
                .First(a => a.Id == id);
        }

        /// <summary>
        /// Guid.Parse throws before the lookup on a malformed or null string.
        /// </summary>
        public ArquivoHeaderRemessaEvrilin GetHeaderRemessaEvrilinPorGuid(string guid)
        {
            Guid guidFiltrado = Guid.Parse(guid);
            return _repositorioArquivoHeaderRemessaEvrilin
                   .First(a => a.Guid == guidFiltrado);
        }

        public ArquivoHeaderRemessaEvrilin GetHeaderRemessaEvrilinById(int id)
        {
            return _repositorioArquivoHeaderRemessaEvrilin
                   .First(a => a.Id == id);
        }

        /// <summary>
        /// Despite the parameter name, id is compared with IdCarteira, so every header of that
        /// carteira is returned.
        /// </summary>
        public List<ArquivoHeaderRemessaEvrilin> GetHeaderRemessaEvrilinByCarteira(int id)
        {
            return _repositorioArquivoHeaderRemessaEvrilin
                  .Get(a => a.IdCarteira == id)
                  .ToList();
        }

        /// <summary>
        /// Returns the same instance that was passed in, now carrying the Guid generated here;
        /// exceptions from Adicionar or Commit propagate.
        /// </summary>
        public ArquivoHeaderRemessaEvrilin CriarHeaderRemessaEvrilin(ArquivoHeaderRemessaEvrilin model)
        {
            model.Guid = Guid.NewGuid();
            _repositorioArquivoHeaderRemessaEvrilin.Adicionar(model, true);
            _repositorioArquivoHeaderRemessaEvrilin.Commit();

            return model;
        }

        /// <summary>
        /// The result is always true; a failure in Atualizar or Commit surfaces as an exception,
        /// not as false.
        /// </summary>
        public bool AtualizarHeaderRemessaEvrilin(ArquivoHeaderRemessaEvrilin model)
        {
            _repositorioArquivoHeaderRemessaEvrilin.Atualizar(model);
            _repositorioArquivoHeaderRemessaEvrilin.Commit();
            return true;
        }

        /// <summary>
        /// Header first, then its detail rows through DeletarDetalhesRemessaEvrilinIdHeader, each
        /// statement on its own SATDao connection.
        /// </summary>
        public void DeletarHeaderRemessaEvrilin(int id)
        {
            using (SATDao sat = new SATDao(ConnectionStringSat))
            {
                string query = $"delete from ArquivoHeaderRemessaEvrilin where Id = {id}";
                sat.Executar(query, ConnectionStringSat);
            }

            DeletarDetalhesRemessaEvrilinIdHeader(id);
        }

        #endregion EvrilinHeader

        #region Evrilin

        public List<ArquivoRemessaEvrilin> ListarDetalhesRemessaEvrilinPorHeader(int idHeader)
        {
            return _repositorioArquivoRemessaEvrilin.Get(x => x.IdHeader == idHeader).ToList();
        }

        /// <summary>
        /// Resolves the header by guid string first; an unknown guid or a malformed string stops
        /// here before the details are queried.
        /// </summary>
        public List<ArquivoRemessaEvrilin> ListarDetalhesRemessaEvrilinPorGuidHeader(string guid)
        {
            var header = GetHeaderRemessaEvrilinPorGuid(guid);

            return _repositorioArquivoRemessaEvrilin.Get(x => x.IdHeader == header.Id).ToList();
        }

        public List<ArquivoRemessaEvrilin> ListarDetalhesRemessaEvrilinFiltro(int idCarteira, DateTime data)
        {
            // Header ids are loaded into memory first; the date must match DataImportacao exactly,
            // including the time.
            IEnumerable<int> headersCarteira = _repositorioArquivoHeaderRemessaEvrilin.Get(x => x.IdCarteira == idCarteira && x.DataImportacao == data).ToList().Select(x => x.Id);

            return _repositorioArquivoRemessaEvrilin.Get(x => headersCarteira.Contains(x.IdHeader)).ToList();
        }

        /// <summary>
        /// Gives null when no row has the id.
        /// </summary>
        public ArquivoRemessaEvrilin ListarDetalhesRemessaEvrilinPorId(int id)
        {
            return _repositorioArquivoRemessaEvrilin
                  .Get(x => x.Id == id)
                  .FirstOrDefault();
        }

        /// <summary>
        /// Passes the caller's expression straight to the repository and takes the first match, or
        /// null. No ordering is applied, so with several matches the row returned depends on the
        /// query.
        /// </summary>
        public ArquivoRemessaEvrilin ListarDetalhesRemessaEvrilinPor(Expression<Func<ArquivoRemessaEvrilin, bool>> predicate)
        {
            return _repositorioArquivoRemessaEvrilin
                  .Get(predicate)
                  .FirstOrDefault();
        }

        /// <summary>
        /// The catch only rethrows with throw;, which keeps the original stack trace, so this
        /// behaves as if there were no try.
        /// </summary>
        public void AtualizarDetalhesRemessaEvrilin(ArquivoRemessaEvrilin arquivoRemessaEvrilin)
        {
            try
            {
                _repositorioArquivoRemessaEvrilin.Atualizar(arquivoRemessaEvrilin);
                _repositorioArquivoRemessaEvrilin.Commit();
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Builds a DataTable from the models and sends it in one WriteToServer call. Any exception
        /// gives false. The Guids assigned while the table is built stay on the caller's objects
        /// even when the copy fails. An empty list produces a table with no rows and returns true.
        /// </summary>
        public bool CriarDetalhesRemessaEvrilin(IEnumerable<ArquivoRemessaEvrilin> list)
        {
            try
            {
                // This enumerates list exactly once; a null list throws here and ends up as false.
                DataTable model = MontarDadosEvrilinInsert(list);

                using (SqlConnection dbcon = new SqlConnection(ConnectionStringSat))
                {
                    // TableLock takes a bulk update lock on the table for the whole load.
                    // FireTriggers makes insert triggers on ArquivoRemessaEvrilin run for the
                    // copied rows. UseInternalTransaction commits each batch in its own
                    // transaction; with no BatchSize set, the whole DataTable is a single batch.
                    SqlBulkCopy objbulk = new SqlBulkCopy(dbcon, SqlBulkCopyOptions.TableLock |
                                                                                 SqlBulkCopyOptions.FireTriggers |
                                                                                 SqlBulkCopyOptions.UseInternalTransaction,
                                                                                 null)
                    {
                        DestinationTableName = "ArquivoRemessaEvrilin"
                    };

                    // The SqlBulkCopy constructor does not need an open connection, but
                    // WriteToServer does, so the connection must be opened before the copy.
                    dbcon.Open();
                    // Each DataTable column is mapped to the destination column with the same
                    // name, so column order does not matter, but every name built by
                    // MontarColunasRemessaEvrilin must exist in ArquivoRemessaEvrilin.
                    for (int i = 0; i < model.Columns.Count; i++)
                    {
                        objbulk.ColumnMappings.Add(model.Columns[i].ColumnName, model.Columns[i].ColumnName);
                    }
                    // A timeout of 0 means no limit, so a large file is not cut off partway
                    // through the single batch.
                    objbulk.BulkCopyTimeout = 0;
                    objbulk.WriteToServer(model);
                    dbcon.Close();
                }

                // Releases the rows once the copy has succeeded; this line is not reached after an
                // exception.
                model.Clear();

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Each model gets a new Guid written to the object itself and then copied into its row, so
        /// the caller's list and the inserted rows share the same Guids.
        /// </summary>
        private DataTable MontarDadosEvrilinInsert(IEnumerable<ArquivoRemessaEvrilin> list)
        {
            var dtInsert = new DataTable();
            MontarColunasRemessaEvrilin(dtInsert);

            foreach (var model in list)
            {
                model.Guid = Guid.NewGuid();
                SetarValoresRemessaEvrilin(dtInsert, model);
            }

            return dtInsert;
        }

        /// <summary>
        /// Defines 39 columns. Their names must match both the destination table and the keys used
        /// in SetarValoresRemessaEvrilin, so adding a field means changing all three together.
        /// </summary>
        private static void MontarColunasRemessaEvrilin(DataTable dtInsert)
        {
            dtInsert.Columns.Add(new DataColumn("Id", typeof(int)));
            dtInsert.Columns.Add(new DataColumn("Guid", typeof(Guid)));
            dtInsert.Columns.Add(new DataColumn("IdHeader", typeof(int)));
            dtInsert.Columns.Add(new DataColumn("IdCarteira", typeof(int)));
            dtInsert.Columns.Add(new DataColumn("DataImportacao", typeof(DateTime)));
            dtInsert.Columns.Add(new DataColumn("StatusElegibilidade", typeof(string)));
            dtInsert.Columns.Add(new DataColumn("MotivosElegibilidade", typeof(string)));
            dtInsert.Columns.Add(new DataColumn("NumeroDocumento", typeof(string)));
            dtInsert.Columns.Add(new DataColumn("CpfCnpjSacado", typeof(string)));
            dtInsert.Columns.Add(new DataColumn("DataBase", typeof(DateTime)));
            dtInsert.Columns.Add(new DataColumn("DataPrimeiroVencimento", typeof(DateTime)));
            dtInsert.Columns.Add(new DataColumn("DataUltimoVencimento", typeof(DateTime)));
            dtInsert.Columns.Add(new DataColumn("DataProximoVencimento", typeof(DateTime)));
            dtInsert.Columns.Add(new DataColumn("DataVencimento", typeof(DateTime)));
            dtInsert.Columns.Add(new DataColumn("ValorParcela", typeof(decimal)));
            dtInsert.Columns.Add(new DataColumn("QuantidadeParcelasAverbadas", typeof(int)));
            dtInsert.Columns.Add(new DataColumn("QuantidadeParcelasAberto", typeof(int)));
            dtInsert.Columns.Add(new DataColumn("DataNascimento", typeof(DateTime)));
            dtInsert.Columns.Add(new DataColumn("Uf", typeof(string)));
            dtInsert.Columns.Add(new DataColumn("NomeSacado", typeof(string)));
            dtInsert.Columns.Add(new DataColumn("Sexo", typeof(string)));
            dtInsert.Columns.Add(new DataColumn("Rua", typeof(string)));
            dtInsert.Columns.Add(new DataColumn("Numero", typeof(string)));
            dtInsert.Columns.Add(new DataColumn("Complemento", typeof(string)));
            dtInsert.Columns.Add(new DataColumn("Cidade", typeof(string)));
            dtInsert.Columns.Add(new DataColumn("Bairro", typeof(string)));
            dtInsert.Columns.Add(new DataColumn("NumeroCep", typeof(string)));
            dtInsert.Columns.Add(new DataColumn("SufixoNumeroCep", typeof(string)));
            dtInsert.Columns.Add(new DataColumn("ValorLiquido", typeof(decimal)));
            dtInsert.Columns.Add(new DataColumn("ValorTaxaOperacao", typeof(decimal)));
            dtInsert.Columns.Add(new DataColumn("TaxaAno", typeof(decimal)));
            dtInsert.Columns.Add(new DataColumn("TaxaMes", typeof(decimal)));
            dtInsert.Columns.Add(new DataColumn("CustoEmissaoCCB", typeof(decimal)));
            dtInsert.Columns.Add(new DataColumn("ValorIof", typeof(decimal)));
            dtInsert.Columns.Add(new DataColumn("CustoEfetivoTotal", typeof(decimal)));
            dtInsert.Columns.Add(new DataColumn("ValorAquisicao", typeof(decimal)));
            dtInsert.Columns.Add(new DataColumn("CpfCnpjCedente", typeof(string)));
            dtInsert.Columns.Add(new DataColumn("NomeCedente", typeof(string)));
            dtInsert.Columns.Add(new DataColumn("TipoTitulo", typeof(string)));
        }

        /// <summary>
        /// Adds one DataRow per model, copying each property into the column of the same name.
        /// </summary>
        private static void SetarValoresRemessaEvrilin(DataTable dtInsert, ArquivoRemessaEvrilin model)
        {
            DataRow dtRow = dtInsert.NewRow();

            dtRow["Id"] = model.Id;
            dtRow["Guid"] = model.Guid;
            dtRow["IdHeader"] = model.IdHeader;
            dtRow["IdCarteira"] = model.IdCarteira;
            dtRow["DataImportacao"] = model.DataImportacao;
            // Only these two columns turn null into an empty string; every other value is copied
            // as it comes.
            dtRow["StatusElegibilidade"] = model.StatusElegibilidade ?? "";
            dtRow["MotivosElegibilidade"] = model.MotivosElegibilidade ?? "";
            dtRow["NumeroDocumento"] = model.NumeroDocumento;
            dtRow["CpfCnpjSacado"] = model.CpfCnpjSacado;
            dtRow["DataBase"] = model.DataBase;
            dtRow["DataPrimeiroVencimento"] = model.DataPrimeiroVencimento;
            dtRow["DataUltimoVencimento"] = model.DataUltimoVencimento;
            dtRow["DataProximoVencimento"] = model.DataProximoVencimento;
            dtRow["DataVencimento"] = model.DataVencimento;
            dtRow["ValorParcela"] = model.ValorParcela;
            dtRow["QuantidadeParcelasAverbadas"] = model.QuantidadeParcelasAverbadas;
            dtRow["QuantidadeParcelasAberto"] = model.QuantidadeParcelasAberto;
            dtRow["DataNascimento"] = model.DataNascimento;
            dtRow["Uf"] = model.Uf;
            dtRow["NomeSacado"] = model.NomeSacado;
            dtRow["Sexo"] = model.Sexo;
            dtRow["Rua"] = model.Rua;
            dtRow["Numero"] = model.Numero;
            dtRow["Complemento"] = model.Complemento;
            dtRow["Cidade"] = model.Cidade;
            dtRow["Bairro"] = model.Bairro;
            dtRow["NumeroCep"] = model.NumeroCep;
            dtRow["SufixoNumeroCep"] = model.SufixoNumeroCep;
            dtRow["ValorLiquido"] = model.ValorLiquido;
            dtRow["ValorTaxaOperacao"] = model.ValorTaxaOperacao;
            dtRow["TaxaAno"] = model.TaxaAno;
            dtRow["TaxaMes"] = model.TaxaMes;
            dtRow["CustoEmissaoCCB"] = model.CustoEmissaoCCB;
            dtRow["ValorIof"] = model.ValorIof;
            dtRow["CustoEfetivoTotal"] = model.CustoEfetivoTotal;
            dtRow["ValorAquisicao"] = model.ValorAquisicao;
            dtRow["CpfCnpjCedente"] = model.CpfCnpjCedente;
            dtRow["NomeCedente"] = model.NomeCedente;
            dtRow["TipoTitulo"] = model.TipoTitulo;

            dtInsert.Rows.Add(dtRow);
        }

        /// <summary>
        /// Checks whether a document number already exists in a carteira. Both the stored and the
        /// given numbers are zero-padded to 14 characters before comparing, so numbers that differ
        /// only in leading zeros count as the same document.
        /// </summary>
        public bool ConsultaExisteDocumentoRemessaEvrilinCnab(string numeroDocumento, int IdCarteira)
        {
            using (SATDao sat = new SATDao(ConnectionStringSat))
            {
                // A null number becomes empty, which pads to fourteen zeros. Single quotes are
                // doubled so the value stays inside one SQL string literal.
                string documento = (numeroDocumento ?? string.Empty).Replace("'", "''");

                // Example: "4567" has length 4, so REPLICATE('0', 10) + '4567' gives
                // "00000000004567", which also matches a stored "004567". In SQL Server a negative
                // count makes REPLICATE return NULL, so a number longer than 14 characters never
                // matches.
                string query = " select top 1 *" +
                               "  from ArquivoRemessaEvrilin A " +
                               " where REPLICATE('0',14 - len(A.NumeroDocumento)) + A.NumeroDocumento = " +
                               "REPLICATE('0',14 - len('" + documento + "')) + '" + documento + "'" +
                               " and IdCarteira = " + IdCarteira.ToString();

                // Only whether a row comes back matters; the columns are read into
                // ArquivoRemessaRalrotro, but the result is used only as a null check.
                var model = sat.ConsultaFirstWithQueryParam<ArquivoRemessaRalrotro>(query);

                // True as soon as one row comes back; the mapped columns themselves are never
                // read.
                return model != null ? true : false;
            }
        }

        /// <summary>
        /// Used by DeletarHeaderRemessaEvrilin after the header row is gone, and can also be called
        /// alone to clear the details of a header.
        /// </summary>
        public void DeletarDetalhesRemessaEvrilinIdHeader(int idHeader)
        {
            using (SATDao sat = new SATDao(ConnectionStringSat))
            {
                string query = $"delete from ArquivoRemessaEvrilin where IdHeader = {idHeader}";
                sat.Executar(query, ConnectionStringSat);
            }
        }

        #endregion Evrilin
    }
}
