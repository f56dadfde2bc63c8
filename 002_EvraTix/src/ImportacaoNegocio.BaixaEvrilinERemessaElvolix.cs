/*
 * Stores imported Evrilin settlement (baixa) files and Elvolix remittance (remessa) files, each as
 * a header row plus detail rows that point back to it by the header's Id. Reads, inserts and
 * updates go through repository objects, while deletes run raw SQL through SATDao against
 * ConnectionStringSat. Evrilin details are inserted in one SqlBulkCopy call fed from a DataTable,
 * while Elvolix details are added and committed one item at a time. Creating a header overwrites
 * its Guid with a new one, and the Guid lookups use that value to find the header later. Deleting
 * a header removes the header row first and then its detail rows, each in a separate statement.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web.UI.WebControls;
using ALROREN.Model.Importacao;
using EvraTix.Dados;
using EvraTix.Repositorio;
using NPOI.HSSF.UserModel;
using NPOI.XSSF.UserModel;
using NPOI.HSSF.Util;
using NPOI.SS.Util;
using System.Collections.Concurrent;
using ALROREN.Model.Importacao.Elvolix;
using ALROREN.Model.Importacao.Evrilin;

namespace EvraTix
{
    public partial class ImportacaoNegocio : IDisposable
    {

        #region EVRILIN

        /// <summary>
        /// Returns a list, so a Guid with no header gives an empty list rather than an exception.
        /// </summary>
        public List<ArquivoHeaderBaixaEvrilin> ListarArquivoHeaderBaixaEvrilin(Guid guidHeader)
        {
            return _repositorioArquivoHeaderBaixaEvrilin.Get(x => x.Guid == guidHeader).ToList();
        }        
        
        
        
        /// <summary>
        /// Runs the same query as GetHeaderBaixaEvrilinById, a repository First on Id. What happens
        /// when no row matches depends on the repository's First.
        /// </summary>
        public ArquivoHeaderBaixaEvrilin GetHeaderBaixaEvrilinByIdReg(int id)
        {
            return _repositorioArquivoHeaderBaixaEvrilin.First(a => a.Id == id);
        }

        public ArquivoHeaderBaixaEvrilin GetHeaderBaixaEvrilinPorGuid(string guid)
        {
            // Guid.Parse throws before the repository is queried: FormatException for text that is
            // not a Guid, ArgumentNullException for null.
            var guidFiltrado = Guid.Parse(guid);
            return _repositorioArquivoHeaderBaixaEvrilin.First(a => a.Guid == guidFiltrado);
        }

        public ArquivoHeaderBaixaEvrilin GetHeaderBaixaEvrilinById(int id)
        {
            return _repositorioArquivoHeaderBaixaEvrilin.First(a => a.Id == id);
        }
        public List<ArquivoHeaderBaixaEvrilin> GetHeaderBaixaEvrilinByCarteira(int id)
        {
            return _repositorioArquivoHeaderBaixaEvrilin.Get(a => a.IdCarteira == id).ToList();
        }

        /// <summary>
        /// Any Guid already on the model is replaced, so the value on the returned instance is the
        /// key that ListarArquivoHeaderBaixaEvrilin and ListarDetalhesBaixaEvrilinPorGuidHeader
        /// look up.
        /// </summary>
        public ArquivoHeaderBaixaEvrilin CriarHeaderBaixaEvrilin(ArquivoHeaderBaixaEvrilin model)
        {
            model.Guid = Guid.NewGuid();
            _repositorioArquivoHeaderBaixaEvrilin.Adicionar(model, true);
            _repositorioArquivoHeaderBaixaEvrilin.Commit();
            return model;
        }

        /// <summary>
        /// Never returns false. A failure in Atualizar or Commit reaches the caller as an
        /// exception.
        /// </summary>
        public bool AtualizarHeaderBaixaEvrilin(ArquivoHeaderBaixaEvrilin model)
        {
            _repositorioArquivoHeaderBaixaEvrilin.Atualizar(model);
            _repositorioArquivoHeaderBaixaEvrilin.Commit();
            return true;
        }

        /// <summary>
        /// The header row is deleted before its details. If the detail delete then fails, those
        /// rows keep an IdHeader that no longer matches any header.
        /// </summary>
        public void DeletarHeaderBaixaEvrilin(int id)
        {
            using (var sat = new SATDao(ConnectionStringSat))
            {
                var sql = $@"delete from ArquivoHeaderBaixaEvrilin where Id = {id}";
                sat.Executar(sql, ConnectionStringSat);
            }

            // An Evrilin header has only ArquivoBaixaEvrilin detail rows, so one detail delete is
            // enough. DeletarHeaderRemessaElvolix has to clear four tables instead.
            DeletarDetalhesBaixaEvrilinIdHeader(id);
        }

        public List<ArquivoBaixaEvrilin> ListarDetalhesBaixaEvrilinPorHeader(int idHeader)
        {
            return _repositorioArquivoBaixaEvrilin.Get(x => x.IdHeader == idHeader).ToList();
        }

        public List<ArquivoBaixaEvrilin> ListarDetalhesBaixaEvrilinPorGuidHeader(string guid)
        {
            // A malformed Guid or a missing header fails inside GetHeaderBaixaEvrilinPorGuid,
            // before any detail query runs.
            var header = GetHeaderBaixaEvrilinPorGuid(guid);
            return _repositorioArquivoBaixaEvrilin.Get(x => x.IdHeader == header.Id).ToList();
        }

        /// <summary>
        /// Works in two steps: first it finds the carteira's headers whose DataImportacao equals
        /// data exactly, time part included, and then it returns the details under any of those
        /// header Ids. For example, headers 7 and 9 for carteira 3 on that date return the details
        /// of both.
        /// </summary>
        public List<ArquivoBaixaEvrilin> ListarDetalhesBaixaEvrilinFiltro(int idCarteira, DateTime data)
        {
            // ToList loads the header Ids into memory, so the second query gets a plain list to
            // test with Contains.
            var headersCarteira = _repositorioArquivoHeaderBaixaEvrilin.Get(x => x.IdCarteira == idCarteira && x.DataImportacao == data).ToList().Select(x => x.Id);
            return _repositorioArquivoBaixaEvrilin.Get(x => headersCarteira.Contains(x.IdHeader)).ToList();
        } 



        /// <summary>
        /// Returns null when no detail has this Id, because it uses FirstOrDefault rather than
        /// First like the header getters.
        /// </summary>
        public ArquivoBaixaEvrilin ListarDetalhesBaixaEvrilinPorId(int id)
        {
            return _repositorioArquivoBaixaEvrilin.Get(x => x.Id == id).FirstOrDefault();
        }

        /// <summary>
        /// Takes an expression tree rather than a delegate, so the repository receives the
        /// predicate in a form it can translate. Returns the first match, or null.
        /// </summary>
        public ArquivoBaixaEvrilin ListarDetalhesBaixaEvrilinPor(System.Linq.Expressions.Expression<System.Func<ArquivoBaixaEvrilin, bool>> predicate)
        {
            return _repositorioArquivoBaixaEvrilin.Get(predicate).FirstOrDefault();
        }

        public void AtualizarDetalhesBaixaEvrilin(ArquivoBaixaEvrilin arquivoBaixaEvrilin)
        {
            try
            {
                _repositorioArquivoBaixaEvrilin.Atualizar(arquivoBaixaEvrilin);
                _repositorioArquivoBaixaEvrilin.Commit();
            }
            catch (Exception)
            {
                throw;
            }
        }
        
        
        /// <summary>
        /// Compares document numbers after left-padding both sides with zeros to 14 characters, and
        /// only within IdCarteira. For example, "123" gets 11 zeros and becomes "00000000000123",
        /// and a stored "0000123" gets 7 zeros and becomes the same value, so the two match.
        /// </summary>
        public bool ConsultaExisteDocumentoBaixaEvrilinCnab(string numeroDocumento, int IdCarteira)
        {
            using (var sat = new SATDao(ConnectionStringSat))
            {
                // A null number becomes an empty string, and each single quote is doubled so the
                // number stays inside the SQL string literal.
                var documento = (numeroDocumento ?? string.Empty).Replace("'", "''");
                var sql =
                    @"select top 1 *   from ArquivoBaixaEvrilin A  where REPLICATE('0',14 - len(A.NumeroDocumento)) + A.NumeroDocumento = REPLICATE('0',14 - len('" +
                    documento + "')) + '" + documento + "'  and IdCarteira = " + IdCarteira;

                // The row is read into ArquivoBaixaRalrotro, not ArquivoBaixaEvrilin. Only whether
                // a row came back is used, so the mapped type affects nothing but the null check.
                var registro = sat.ConsultaFirstWithQueryParam<ArquivoBaixaRalrotro>(sql);

                return registro != null;
            }
        }

        
        public void DeletarDetalhesBaixaEvrilinIdHeader(int idHeader)
        {
            using (var sat = new SATDao(ConnectionStringSat))
            {
                var sql = $@"delete from ArquivoBaixaEvrilin where IdHeader = {idHeader}";
                sat.Executar(sql, ConnectionStringSat);
            }
        }

        /// <summary>
        /// Returns false on any exception instead of throwing, so the caller only learns of a
        /// failure through the result. As a side effect, the caller's items receive the new Guids
        /// that were inserted.
        /// </summary>
        public bool CriarDetalhesBaixaEvrilin(IEnumerable<ArquivoBaixaEvrilin> list)
        {
            try
            {
                var dtInsert = MontarDadosEvrilinBaixaInsert(list);
                using (var sql_con = new System.Data.SqlClient.SqlConnection(ConnectionStringSat))
                {
                    // TableLock takes a bulk update lock for the copy. FireTriggers runs insert
                    // triggers, which bulk copy skips by default. UseInternalTransaction wraps
                    // each batch in its own transaction, and with the default BatchSize every row
                    // is in one batch.
                    var sqlBulkCopy = new System.Data.SqlClient.SqlBulkCopy(sql_con, System.Data.SqlClient.SqlBulkCopyOptions.TableLock | 
                                                                         System.Data.SqlClient.SqlBulkCopyOptions.FireTriggers |
                                                                         System.Data.SqlClient.SqlBulkCopyOptions.UseInternalTransaction, null)
                    {
                        DestinationTableName = "ArquivoBaixaEvrilin"
                    };

                    sql_con.Open();

                    // Columns are mapped by name rather than by position, so the DataTable column
                    // order does not need to match the table's column order. Every name built in
                    // MontarColunasBaixaEvrilin must exist in ArquivoBaixaEvrilin.
                    for (var i = 0; i < dtInsert.Columns.Count; i++) sqlBulkCopy.ColumnMappings.Add(dtInsert.Columns[i].ColumnName, dtInsert.Columns[i].ColumnName);

                    // A timeout of zero removes the time limit, so large files are not cut off
                    // partway through.
                    sqlBulkCopy.BulkCopyTimeout = 0;
                    sqlBulkCopy.WriteToServer(dtInsert);
                    sql_con.Close();
                }

                dtInsert.Clear();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Builds the columns once and then adds one row per item. Each item gets its new Guid
        /// here, before its values are copied into the row.
        /// </summary>
        private DataTable MontarDadosEvrilinBaixaInsert(IEnumerable<ArquivoBaixaEvrilin> list)
        {
            var dtInsert = new DataTable();
            MontarColunasBaixaEvrilin(dtInsert);
            foreach (var item in list)
            {
                item.Guid = Guid.NewGuid();                
                SetarValoresBaixaEvrilin(dtInsert, item);
            }

            return dtInsert;
        }

        /// <summary>
        /// The column set defines what the bulk copy sends. Adding a column here without filling it
        /// in SetarValoresBaixaEvrilin sends DBNull for that column.
        /// </summary>
        private static void MontarColunasBaixaEvrilin(DataTable dtInsert)
        {
            // Id is sent like any other column. If the table's Id is an identity column, bulk copy
            // without KeepIdentity ignores this value and the server assigns its own.
            dtInsert.Columns.Add(new DataColumn("Id", typeof(int)));
            dtInsert.Columns.Add(new DataColumn("Guid", typeof(Guid)));
            dtInsert.Columns.Add(new DataColumn("IdHeader", typeof(int)));
            dtInsert.Columns.Add(new DataColumn("IdCarteira", typeof(int)));
            dtInsert.Columns.Add(new DataColumn("DataImportacao", typeof(DateTime)));            
            dtInsert.Columns.Add(new DataColumn("CpfCnpjCedente", typeof(string)));
            dtInsert.Columns.Add(new DataColumn("NomeCedente", typeof(string)));
            dtInsert.Columns.Add(new DataColumn("NumeroDocumento", typeof(string)));
            dtInsert.Columns.Add(new DataColumn("DataVencimento", typeof(DateTime)));
            dtInsert.Columns.Add(new DataColumn("ValorParcela", typeof(decimal)));
            dtInsert.Columns.Add(new DataColumn("QuantiaPaga", typeof(decimal)));
            dtInsert.Columns.Add(new DataColumn("CancelamentoParcial", typeof(string)));
            // DataReportado is declared here but never assigned in SetarValoresBaixaEvrilin, so
            // every row sends DBNull for it.
            dtInsert.Columns.Add(new DataColumn("DataReportado", typeof(DateTime)));
            dtInsert.Columns.Add(new DataColumn("PagamentoReembolso", typeof(string)));
            dtInsert.Columns.Add(new DataColumn("SCDFee", typeof(string)));
            dtInsert.Columns.Add(new DataColumn("Iof", typeof(decimal)));
            dtInsert.Columns.Add(new DataColumn("TotalBaixado", typeof(decimal)));
            dtInsert.Columns.Add(new DataColumn("ValorAquisicaoEstoque", typeof(decimal)));
            dtInsert.Columns.Add(new DataColumn("DataAquisicao", typeof(DateTime)));            
        }

        /// <summary>
        /// Fills one row from the model. Null strings for the document number, partial
        /// cancellation, reimbursement and fee become empty strings and a null Iof becomes 0, so
        /// those columns never get DBNull from here. The other fields are copied as they are.
        /// </summary>
        private static void SetarValoresBaixaEvrilin(DataTable dtInsert, ArquivoBaixaEvrilin model)
        {
            var row = dtInsert.NewRow();
            row["Id"] = model.Id;
            row["Guid"] = model.Guid;
            row["IdHeader"] = model.IdHeader;
            row["IdCarteira"] = model.IdCarteira;
            row["DataImportacao"] = model.DataImportacao;            
            row["CpfCnpjCedente"] = model.CpfCnpjCedente;
            row["NomeCedente"] = model.NomeCedente;
            row["NumeroDocumento"] = model.NumeroDocumento ?? string.Empty;
            row["DataVencimento"] = model.DataVencimento;
            row["ValorParcela"] = model.ValorParcela;
            row["QuantiaPaga"] = model.QuantiaPaga;
            row["CancelamentoParcial"] = model.CancelamentoParcial ?? string.Empty;
            row["PagamentoReembolso"] = model.PagamentoReembolso ?? string.Empty;
            row["SCDFee"] = model.SCDFee ?? string.Empty;
            row["Iof"] = model.Iof ?? 0;
            row["TotalBaixado"] = model.TotalBaixado;
            row["ValorAquisicaoEstoque"] = model.ValorAquisicaoEstoque;
            row["DataAquisicao"] = model.DataAquisicao;
            dtInsert.Rows.Add(row);
        }

        #endregion


        #region ELVOLIX
        
        /// <summary>
        /// Returns a list, so a Guid that matches no header gives an empty list.
        /// </summary>
        public List<ArquivoHeaderRemessaElvolix> ListarHeaderRemessaElvolix(Guid guidHeader)
        {
            return _repositorioArquivoHeaderElvolix.Get(x => x.Guid == guidHeader).ToList();
        }        
        
        
        
        /// <summary>
        /// Runs the same query as GetHeaderRemessaElvolixById.
        /// </summary>
        public ArquivoHeaderRemessaElvolix GetHeaderRemessaElvolixByIdReg(int id)
        {
            return _repositorioArquivoHeaderElvolix.First(a => a.Id == id);
        }

        public ArquivoHeaderRemessaElvolix GetHeaderRemessaElvolixPorGuid(string guid)
        {
            // Throws for null or malformed text before querying, as in the Evrilin version.
            var guidFiltrado = Guid.Parse(guid);
            return _repositorioArquivoHeaderElvolix.First(a => a.Guid == guidFiltrado);
        }

        public ArquivoHeaderRemessaElvolix GetHeaderRemessaElvolixById(int id)
        {
            return _repositorioArquivoHeaderElvolix.First(a => a.Id == id);
        }
        public List<ArquivoHeaderRemessaElvolix> GetHeaderRemessaElvolixByCarteira(int id)
        {
            return _repositorioArquivoHeaderElvolix.Get(a => a.IdCarteira == id).ToList();
        }

        /// <summary>
        /// Gives the model a new Guid and returns only that Guid, unlike CriarHeaderBaixaEvrilin,
        /// which returns the whole model.
        /// </summary>
        public Guid CriarHeaderRemessaElvolix(ArquivoHeaderRemessaElvolix model)
        {
            model.Guid = Guid.NewGuid();
            _repositorioArquivoHeaderElvolix.Adicionar(model, true);
            _repositorioArquivoHeaderElvolix.Commit();
            return model.Guid;
        }

        /// <summary>
        /// Always returns true. Failures come back as exceptions.
        /// </summary>
        public bool AtualizarHeaderRemessaElvolix(ArquivoHeaderRemessaElvolix model)
        {
            _repositorioArquivoHeaderElvolix.Atualizar(model);
            _repositorioArquivoHeaderElvolix.Commit();
            return true;
        }

        /// <summary>
        /// An Elvolix header has four detail tables: the main records and the Q, R and S record
        /// tables. Each is cleared by its own delete after the header row is removed.
        /// </summary>
        public void DeletarHeaderRemessaElvolix(int id)
        {
            using (var sat = new SATDao(ConnectionStringSat))
            {
                var sql = $@"delete from ArquivoHeaderRemessaElvolix where Id = {id}";
                sat.Executar(sql, ConnectionStringSat);
            }

            DeletarDetalhesRemessaElvolixByIdHeader(id);
            DeletarDetalhesRemessaElvolixTipoQByIdHeader(id);
            DeletarDetalhesRemessaElvolixTipoRByIdHeader(id);
            DeletarDetalhesRemessaElvolixTipoSByIdHeader(id);
        }

        public List<ArquivoRemessaElvolix> ListarDetalhesRemessaElvolixPorHeader(int idHeader)
        {
            return _repositorioArquivoElvolix.Get(x => x.IdHeaderRemessa == idHeader).ToList();
        }

        public List<ArquivoRemessaElvolix> ListarDetalhesRemessaElvolixFiltro(int idCarteira, DateTime data)
        {
            // Loads the Ids of the carteira's headers for that exact date, then keeps the details
            // under those headers.
            var headersCarteira = _repositorioArquivoHeaderElvolix.Get(x => x.IdCarteira == idCarteira && x.DataImportacao == data).ToList().Select(x => x.Id);
            return _repositorioArquivoElvolix.Get(x => headersCarteira.Contains(x.IdHeaderRemessa)).ToList();
        } 



        /// <summary>
        /// Returns null when the Id is not found.
        /// </summary>
        public ArquivoRemessaElvolix ListarDetalhesRemessaElvolixPorId(int id)
        {
            return _repositorioArquivoElvolix.Get(x => x.Id == id).FirstOrDefault();
        }

        public ArquivoRemessaElvolix ListarDetalhesRemessaElvolixPor(System.Linq.Expressions.Expression<System.Func<ArquivoRemessaElvolix, bool>> predicate)
        {
            return _repositorioArquivoElvolix.Get(predicate).FirstOrDefault();
        }

        public void AtualizarDetalhesRemessaElvolix(ArquivoRemessaElvolix arquivoRemessaElvolix)
        {
            try
            {
                _repositorioArquivoElvolix.Atualizar(arquivoRemessaElvolix);
                _repositorioArquivoElvolix.Commit();
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Commits after each item, so if item n fails, items 1 to n-1 are already committed and
        /// the method still returns false. Each item is given a new Guid before it is added.
        /// </summary>
        public bool CriarDetalhesRemessaElvolix(IEnumerable<ArquivoRemessaElvolix> list)
        {
            try
            {
                foreach (var item in list)
                {
                    item.Guid = Guid.NewGuid();
                    _repositorioArquivoElvolix.Adicionar(item, commitAfter: false);
                    _repositorioArquivoElvolix.Commit();
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        
        /// <summary>
        /// Deletes only the main detail table. DeletarHeaderRemessaElvolix calls this together with
        /// the Q, R and S deletes.
        /// </summary>
        public void DeletarDetalhesRemessaElvolixByIdHeader(int idHeader)
        {
            using (var sat = new SATDao(ConnectionStringSat))
            {
                var sql = $@"delete from ArquivoRemessaElvolix where IdHeaderRemessa = {idHeader}";
                sat.Executar(sql, ConnectionStringSat);
            }
        }
        
        
        public List<ArquivoRemessaElvolixTipoQ> ListarDetalhesRemessaElvolixTipoQPorHeader(int idHeader)
        {
            return _repositorioArquivoElvolixTipoQ.Get(x => x.IdHeaderRemessa == idHeader).ToList();
        }

        /// <summary>
        /// Follows the same two-step filter: the carteira's headers on that exact date, then their
        /// type Q records.
        /// </summary>
        public List<ArquivoRemessaElvolixTipoQ> ListarDetalhesRemessaElvolixTipoQFiltro(int idCarteira, DateTime data)
        {
            var headersCarteira = _repositorioArquivoHeaderElvolix.Get(x => x.IdCarteira == idCarteira && x.DataImportacao == data).ToList().Select(x => x.Id);
            return _repositorioArquivoElvolixTipoQ.Get(x => headersCarteira.Contains(x.IdHeaderRemessa)).ToList();
        } 



        /// <summary>
        /// Returns null when no type Q record has this Id.
        /// </summary>
        public ArquivoRemessaElvolixTipoQ ListarDetalhesRemessaElvolixTipoQPorId(int id)
        {
            return _repositorioArquivoElvolixTipoQ.Get(x => x.Id == id).FirstOrDefault();
        }

        public ArquivoRemessaElvolixTipoQ ListarDetalhesRemessaElvolixTipoQPor(System.Linq.Expressions.Expression<System.Func<ArquivoRemessaElvolixTipoQ, bool>> predicate)
        {
            return _repositorioArquivoElvolixTipoQ.Get(predicate).FirstOrDefault();
        }

        public void AtualizarDetalhesRemessaElvolixTipoQ(ArquivoRemessaElvolixTipoQ arquivoRemessaElvolixTipoQ)
        {
            try
            {
                _repositorioArquivoElvolixTipoQ.Atualizar(arquivoRemessaElvolixTipoQ);
                _repositorioArquivoElvolixTipoQ.Commit();
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Same pattern as CriarDetalhesRemessaElvolix: every type Q item is committed on its own,
        /// so a failure leaves a partial set saved and returns false.
        /// </summary>
        public bool CriarDetalhesRemessaElvolixTipoQ(IEnumerable<ArquivoRemessaElvolixTipoQ> list)
        {
            try
            {
                foreach (var item in list)
                {
                    item.Guid = Guid.NewGuid();
                    _repositorioArquivoElvolixTipoQ.Adicionar(item, commitAfter: false);
                    _repositorioArquivoElvolixTipoQ.Commit();
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        
        
        
        
        
        /// <summary>
        /// Removes all type Q records under the header, with no other filter.
        /// </summary>
        public void DeletarDetalhesRemessaElvolixTipoQByIdHeader(int idHeader)
        {
            using (var sat = new SATDao(ConnectionStringSat))
            {
                var sql = $@"delete from ArquivoRemessaElvolixTipoQ where IdHeaderRemessa = {idHeader}";
                sat.Executar(sql, ConnectionStringSat);
            }
        }
        
        
        public List<ArquivoRemessaElvolixTipoR> ListarDetalhesRemessaElvolixTipoRPorHeader(int idHeader)
        {
            return _repositorioArquivoElvolixTipoR.Get(x => x.IdHeaderRemessa == idHeader).ToList();
        }

        /// <summary>
        /// Selects type R records through the header Ids of the carteira on that exact date.
        /// </summary>
        public List<ArquivoRemessaElvolixTipoR> ListarDetalhesRemessaElvolixTipoRFiltro(int idCarteira, DateTime data)
        {
            var headersCarteira = _repositorioArquivoHeaderElvolix.Get(x => x.IdCarteira == idCarteira && x.DataImportacao == data).ToList().Select(x => x.Id);
            return _repositorioArquivoElvolixTipoR.Get(x => headersCarteira.Contains(x.IdHeaderRemessa)).ToList();
        } 



        /// <summary>
        /// Returns null when no type R record has this Id.
        /// </summary>
        public ArquivoRemessaElvolixTipoR ListarDetalhesRemessaElvolixTipoRPorId(int id)
        {
            return _repositorioArquivoElvolixTipoR.Get(x => x.Id == id).FirstOrDefault();
        }

        public ArquivoRemessaElvolixTipoR ListarDetalhesRemessaElvolixTipoRPor(System.Linq.Expressions.Expression<System.Func<ArquivoRemessaElvolixTipoR, bool>> predicate)
        {
            return _repositorioArquivoElvolixTipoR.Get(predicate).FirstOrDefault();
        }

        /// <summary>
        /// Updates and commits one type R record. Any exception is rethrown to the caller.
        /// </summary>
        public void AtualizarDetalhesRemessaElvolixTipoR(ArquivoRemessaElvolixTipoR arquivoRemessaElvolixTipoR)
        {
            try
            {
                _repositorioArquivoElvolixTipoR.Atualizar(arquivoRemessaElvolixTipoR);
                _repositorioArquivoElvolixTipoR.Commit();
            }
            catch (Exception)
            {
                throw;
            }
        }

        #endregion
        
    }
}
