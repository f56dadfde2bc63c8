/*
 * Stores and queries imported file records for three groups: Norrevia remittance headers with two
 * detail tables (plain and L), Selveren remittance and baixa headers with their details, and
 * Norrevia retorno and baixa headers. Reads, inserts and updates go through repository fields
 * using Get, First, Adicionar, Atualizar and Commit. Deletes instead build SQL delete statements
 * and run them through a Dados.SATDao opened on ConnectionStringSat. Details point to their header
 * by an integer key (IdHeaderRemessa or IdHeader), so the GUID-based listers first resolve the
 * header and then filter the details by its Id. Header deletes remove the header row first and
 * then its child rows, each in a separate SATDao block.
 */
using AutoMapper;
using ALROREN.Model.Importacao;
using System;
using System.Collections.Generic;
using System.Linq;
using Atlas.Rec.Utils;
using ALROREN.Model.Importacao.Garretix;

namespace EvraTix
{
    public partial class ImportacaoNegocio : IDisposable
    {
        /// <summary>
        /// Saves a changed Norrevia remittance header and commits it. Any exception from the update
        /// or the commit becomes a false return, so the caller gets a flag rather than the error.
        /// </summary>
        public bool AtualizarHeaderRemessaNorrevia(ArquivoHeaderRemessaNorrevia model)
        {
            try
            {
                _repositorioHeaderRemessaNorrevia.Atualizar(model);
                _repositorioHeaderRemessaNorrevia.Commit();

                return true;
            }
            catch (Exception e)
            {
                return false;
            }
        }

        /// <summary>
        /// Deletes the header row by id and then the rows of both detail tables that reference it.
        /// Because id is an int, the interpolated SQL can only contain a number.
        /// </summary>
        public void DeletarHeaderRemessaNorrevia(int id)
        {
            using (var sat = new Dados.SATDao(ConnectionStringSat))
            {
                var deleteQuery = $"delete from ArquivoHeaderRemessaNorrevia where Id = {id}";
                sat.Executar(deleteQuery, this.ConnectionStringSat);
            }

            // The two detail deletes run after the header delete, each opening its own SATDao. If
            // a detail delete throws, the header row is already gone.
            this.DeletarDetalhesRemessaNorreviaByIdHeader(id);
            this.DeletarDetalhesRemessaNorreviaLByIdHeader(id);
        }

        //Detalhes (Remessa Norrevia)
        public List<ArquivoRemessaNorrevia> ListarDetalhesRemessaNorreviaPorHeader(int idHeader)
        {
            // Returns every plain detail row whose IdHeaderRemessa equals idHeader, or an empty
            // list if there are none.
            return _repositorioArquivoRemessaNorrevia.Get(x => x.IdHeaderRemessa == idHeader).ToList();
        }

        public List<ArquivoRemessaNorrevia> ListarDetalhesRemessaNorreviaPorGuidHeader(string guid)
        {
            // The header comes from ListarHeaderRemessaNorreviaPorGuid, and only its Id is used
            // below as the detail filter.
            var header = ListarHeaderRemessaNorreviaPorGuid(guid);

            return  _repositorioArquivoRemessaNorrevia.
                Get(x => x.IdHeaderRemessa == header.Id).ToList();
        }

        public List<ArquivoRemessaNorreviaL> ListarDetalhesRemessaNorreviaLPorGuidHeader(string guid)
        {
            // Same GUID-to-header resolution as the plain detail lister, but the Id filters the L
            // detail table.
            var header = ListarHeaderRemessaNorreviaPorGuid(guid);

            return  _repositorioArquivoRemessaNorreviaL.Get(x => x.IdHeaderRemessa == header.Id).ToList();
        }

        //Listar detalhes remessa norrevia de uma determinada carteira e uma determinada data
        public List<ArquivoRemessaNorrevia> ListarDetalhesRemessaNorreviaFiltro(int idCarteira, DateTime data)
        {
            // First selects the headers of this portfolio whose DataGravacao equals data, using
            // full DateTime equality, so a header stored with a time part does not match a
            // midnight date. It then takes their Ids and returns the details whose IdHeaderRemessa
            // is among them. If no header matches, the Id set is empty and the result is an empty
            // list.
            var headersCarteira = _repositorioHeaderRemessaNorrevia.Get(x => x.IdCarteira == idCarteira && x.DataGravacao == data).ToList().Select(x => x.Id);
            return _repositorioArquivoRemessaNorrevia.Get(x=>headersCarteira.Contains(x.IdHeaderRemessa)).ToList();
        }

        public ArquivoRemessaNorrevia ListarDetalhesRemessaNorreviaPorId(int id)
        {
            // FirstOrDefault gives null when no plain detail has this id, so callers must check
            // for null.
            return _repositorioArquivoRemessaNorrevia.
                Get(x => x.Id == id).FirstOrDefault();
        }

        public ArquivoRemessaNorreviaL ListarDetalhesRemessaNorreviaLPorId(int id)
        {
            // Same as the plain lookup: null when no L detail row has this id.
            return _repositorioArquivoRemessaNorreviaL.
                Get(x => x.Id == id).FirstOrDefault();
        }

        public List<ArquivoRemessaNorreviaL> ListarDetalhesRemessaNorreviaLFiltro(int idCarteira, DateTime data)
        {
            // Same two-step filter as the plain detail list, but over the L detail table; both
            // detail kinds hang off the same Norrevia header.
            var headersCarteira = _repositorioHeaderRemessaNorrevia.Get(x => x.IdCarteira == idCarteira && x.DataGravacao == data).ToList().Select(x => x.Id);
            return _repositorioArquivoRemessaNorreviaL.Get(x => headersCarteira.Contains(x.IdHeaderRemessa)).ToList();
        }

        public List<ArquivoRemessaNorreviaL> ListarDetalhesRemessaNorreviaLPorIdHeader(int idHeader)
        {
            // Returns every L detail of one header, or an empty list if there are none.
            return _repositorioArquivoRemessaNorreviaL.Get(x => x.IdHeaderRemessa == idHeader).ToList();
        }

        //Consulta se existe algum título com o mesmo número passado por parâmetro, que já foi cedido e que os mesmos pertencem a mesma carteira e foram importados na mesma data.
        public bool ConsultaExisteDocumentoRemessaNorrevia(string numeroDocumento, int IdCarteira, DateTime dataAquisicao)
        {
            using (var sat = new Dados.SATDao(ConnectionStringSat))
            {
                // Doubles each single quote so the document number can sit inside a SQL string
                // literal, and turns null into an empty string before that.
                var numeroDocumentoSeguro = (numeroDocumento ?? string.Empty).Replace("'", "''");
                // Both sides are left-padded with zeros to 14 characters before comparing, so
                // leading zeros do not matter. For example, '123' becomes eleven zeros plus 123,
                // and '00123' becomes nine zeros plus 00123, which is the same 14-character
                // string. The header must belong to the same portfolio and have DataGravacao on
                // the given day, written as yyyyMMdd.
                var query = @"select top 1 *
  from ArquivoRemessaNorrevia A, ArquivoHeaderRemessaNorrevia H
 where REPLICATE('0',14 - len(A.NumeroDocumento)) + A.NumeroDocumento = REPLICATE('0',14 - len('" + numeroDocumentoSeguro + @"')) + '" + numeroDocumentoSeguro + @"'
   and H.IdCarteira = " + IdCarteira + @"
   and H.DataGravacao = '" + dataAquisicao.ToString("yyyyMMdd") + @"'
   and A.IdHeaderRemessa = H.Id";

                // Only whether a first row exists matters: true when the query returns any
                // matching detail, false when it returns null.
                return sat.ConsultaFirstWithQueryParam<ArquivoRemessaNorrevia>(query) != null ? true : false;

            }
        }

        /// <summary>
        /// Updates and commits one plain detail row. The bare throw passes any failure to the
        /// caller with its original stack trace.
        /// </summary>
        public void AtualizarDetalhesRemessaNorrevia(ArquivoRemessaNorrevia arquivoRemessaNorrevia)
        {
            try
            {
                _repositorioArquivoRemessaNorrevia.Atualizar(arquivoRemessaNorrevia);
                _repositorioArquivoRemessaNorrevia.Commit();
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Same update-then-commit as the plain detail, applied to the L table. Errors are rethrown
        /// unchanged.
        /// </summary>
        public void AtualizarDetalhesRemessaNorreviaL(ArquivoRemessaNorreviaL arquivoRemessaNorrevia)
        {
            try
            {
                _repositorioArquivoRemessaNorreviaL.Atualizar(arquivoRemessaNorrevia);
                _repositorioArquivoRemessaNorreviaL.Commit();
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Each item gets a fresh Guid and is added and committed on its own. An empty list returns
        /// true without touching the repository. If an item fails, the items before it stay
        /// committed, the rest are not tried, and false is returned.
        /// </summary>
        public bool CriarDetalhesRemessaNorrevia(IEnumerable<ArquivoRemessaNorrevia> list)
        {
            try
            {
                foreach (var item in list)
                {
                    item.Guid = Guid.NewGuid();
                    _repositorioArquivoRemessaNorrevia.Adicionar(item, true);
                    _repositorioArquivoRemessaNorrevia.Commit();
                }
                return true;
            }
            catch (Exception e)
            {
                return false;
            }
        }

        /// <summary>
        /// Same per-item Guid, add and commit as the plain detail creator, but for L rows. A
        /// failure leaves earlier items saved and returns false.
        /// </summary>
        public bool CriarDetalhesRemessaNorreviaL(IEnumerable<ArquivoRemessaNorreviaL> list)
        {
            try
            {
                foreach (var item in list)
                {
                    item.Guid = Guid.NewGuid();
                    _repositorioArquivoRemessaNorreviaL.Adicionar(item, true);
                    _repositorioArquivoRemessaNorreviaL.Commit();
                }
                return true;
            }
            catch (Exception e)
            {
                return false;
            }
        }

        /// <summary>
        /// Removes every plain detail of one header in a single statement. The connection string is
        /// given both to the SATDao constructor and to Executar.
        /// </summary>
        public void DeletarDetalhesRemessaNorreviaByIdHeader(int idHeader)
        {
            using (var sat = new Dados.SATDao(ConnectionStringSat))
            {
                var deleteQuery = $"delete from ArquivoRemessaNorrevia where IdHeaderRemessa = {idHeader}";
                sat.Executar(deleteQuery, this.ConnectionStringSat);
            }
        }

        public void DeletarDetalhesRemessaNorreviaLByIdHeader(int idHeader)
        {
            using (var sat = new Dados.SATDao(ConnectionStringSat))
            {
                var deleteQuery = $"delete from ArquivoRemessaNorreviaL where IdHeaderRemessa = {idHeader}";
                // Same bulk delete as the plain details, applied to the L table.
                sat.Executar(deleteQuery, this.ConnectionStringSat);
            }
        }

        #region Selveren Header Remessa

        public List<ArquivoHeaderRemessaSelveren> ListarHeaderRemessaSelveren(Guid guidHeader)
        {
            // Returns every Selveren remittance header carrying this Guid as a list, which is
            // empty when none has it.
            return _repositorioHeaderRemessaSelveren.Get(x => x.Guid == guidHeader).ToList();
        }

        public ArquivoHeaderRemessaSelveren ListarHeaderRemessaSelverenPorGuid(string guid)
        {
            // Guid.Parse throws on a null or badly formatted string, before any repository call is
            // made.
            var guidFiltrado = Guid.Parse(guid);

            return _repositorioHeaderRemessaSelveren.First(x => x.Guid == guidFiltrado);
        }

        public ArquivoHeaderRemessaSelveren ListarHeaderRemessaSelverenPorId(int id)
        {
            // Looks up a Selveren remittance header by its integer key through the repository's
            // First.
            return _repositorioHeaderRemessaSelveren.First(x => x.Id == id);
        }

        /// <summary>
        /// Gives the header a new Guid, saves and commits it, and returns that Guid. The GUID-based
        /// listers use it later to find the header and its details.
        /// </summary>
        public Guid CriarHeaderRemessaSelveren(ArquivoHeaderRemessaSelveren model)
        {
            try
            {
                model.Guid = Guid.NewGuid();

                _repositorioHeaderRemessaSelveren.Adicionar(model, true);

                _repositorioHeaderRemessaSelveren.Commit();

                return model.Guid;
            }
            catch (Exception e)
            {
                // On failure the exception is passed on to the caller.
                throw;
            }
        }

        /// <summary>
        /// Same update-and-commit as the Norrevia header: any exception is turned into a false
        /// return.
        /// </summary>
        public bool AtualizarHeaderRemessaSelveren(ArquivoHeaderRemessaSelveren model)
        {
            try
            {
                _repositorioHeaderRemessaSelveren.Atualizar(model);
                _repositorioHeaderRemessaSelveren.Commit();

                return true;
            }
            catch (Exception e)
            {
                return false;
            }
        }

        /// <summary>
        /// Deletes the Selveren header and then its details. Only one detail table is cleared here,
        /// unlike the two in the Norrevia delete.
        /// </summary>
        public void DeletarHeaderRemessaSelveren(int id)
        {
            using (var sat = new Dados.SATDao(ConnectionStringSat))
            {
                var deleteQuery = $"delete from ArquivoHeaderRemessaSelveren where Id = {id}";
                sat.Executar(deleteQuery, this.ConnectionStringSat);
            }

            this.DeletarDetalhesRemessaSelverenByIdHeader(id);
        }

        #endregion



        #region Selveren Detalhes Remessa

        public List<ArquivoRemessaSelveren> ListarDetalhesRemessaSelverenPorHeader(int idHeader)
        {
            // Returns all Selveren details of one header. ListarCessaoSelverenPorIdHeader below
            // runs the same query.
            return _repositorioArquivoRemessaSelveren.Get(x => x.IdHeaderRemessa == idHeader).ToList();
        }

        //Consulta para importação da Remessa SELVEREN
        public ArquivoRemessaSelveren ListarDetalhesRemessaSelverenPorId(int id)
        {
            return _repositorioArquivoRemessaSelveren.
                Get(x => x.Id == id).FirstOrDefault();
        }

        public List<ArquivoRemessaSelveren> ListarDetalhesRemessaSelverenPorGuidHeader(string guid)
        {
            // Resolves the header from the GUID string, which must parse, and filters the details
            // by its Id.
            var header = ListarHeaderRemessaSelverenPorGuid(guid);

            return _repositorioArquivoRemessaSelveren.
                Get(x => x.IdHeaderRemessa == header.Id).ToList();
        }

        public List<ArquivoRemessaSelveren> ListarCessaoSelverenPorIdHeader(int idHeader)
        {
            // Runs the same query as ListarDetalhesRemessaSelverenPorHeader and returns the same
            // rows.
            return _repositorioArquivoRemessaSelveren.Get(x => x.IdHeaderRemessa == idHeader).ToList();
        }

        public List<ArquivoRemessaSelveren> ListarDetalhesRemessaSelverenPadraoFiltro(int idCarteira, DateTime data)
        {
            // This filter is applied directly on the Selveren detail rows, using their own portfolio
            // and settlement date, not the header's.
            return _repositorioArquivoRemessaSelveren.Get(x => x.IdCarteira == idCarteira && x.DataLiquidacao == data).ToList();
        }

        /// <summary>
        /// Each item gets its own Guid and commit. The first failure stops the loop and returns
        /// false, and items already committed stay saved.
        /// </summary>
        public bool CriarDetalhesRemessaSelveren(IEnumerable<ArquivoRemessaSelveren> list)
        {
            try
            {
                foreach (var item in list)
                {
                    item.Guid = Guid.NewGuid();
                    _repositorioArquivoRemessaSelveren.Adicionar(item, true);
                    _repositorioArquivoRemessaSelveren.Commit();
                }
                return true;
            }
            catch (Exception e)
            {
                return false;
            }
        }

        /// <summary>
        /// Updates one Selveren detail and commits. Failures are rethrown unchanged to the caller.
        /// </summary>
        public void AtualizarDetalhesRemessaSelveren(ArquivoRemessaSelveren arquivoRemessaSelveren)
        {
            try
            {
                _repositorioArquivoRemessaSelveren.Atualizar(arquivoRemessaSelveren);
                _repositorioArquivoRemessaSelveren.Commit();
            }
            catch (Exception)
            {
                throw;
            }
        }

        public void DeletarDetalhesRemessaSelverenByIdHeader(int idHeader)
        {
            using (var sat = new Dados.SATDao(ConnectionStringSat))
            {
                var deleteQuery = $"delete from ArquivoRemessaSelveren where IdHeaderRemessa = {idHeader}";
                // Bulk delete of all Selveren remittance details for one header id.
                sat.Executar(deleteQuery, this.ConnectionStringSat);
            }
        }
        #endregion

        #region SelverenBaixa
        public IEnumerable<ArquivoHeaderBaixaSelveren> ListarHeaderBaixaSelveren()
        {
            // Loads every Selveren baixa header with no filter.
            return _repositorioArquivoHeaderBaixaSelveren.GetTodos().ToList();
        }


        public ArquivoHeaderBaixaSelveren ListarHeaderBaixaSelverenPorGuid(string guid)
        {
            // Parses the GUID, which throws on bad input, and returns the first Selveren baixa
            // header carrying it.
            var guidFiltrado = Guid.Parse(guid);
            return _repositorioArquivoHeaderBaixaSelveren.First(x => x.Guid == guidFiltrado);
        }


        /// <summary>
        /// Header row first, then its details. Baixa details reference the header through IdHeader,
        /// not IdHeaderRemessa.
        /// </summary>
        public void DeletarHeaderBaixaSelveren(int id)
        {
            using (var sat = new Dados.SATDao(ConnectionStringSat))
            {
                var deleteQuery = $"delete from ArquivoHeaderBaixaSelveren where Id = {id}";
                sat.Executar(deleteQuery, this.ConnectionStringSat);
            }

            this.DeletarDetalhesBaixaSelverenByIdHeader(id);
        }

        public void DeletarDetalhesBaixaSelverenByIdHeader(int idHeader)
        {
            using (var sat = new Dados.SATDao(ConnectionStringSat))
            {
                var deleteQuery = $"delete from ArquivoBaixaSelveren where IdHeader = {idHeader}";
                // Deletes all Selveren baixa details whose IdHeader matches, in one statement.
                sat.Executar(deleteQuery, this.ConnectionStringSat);
            }
        }

        #endregion

        #region SelverenBaixaDetalhes
        public List<ArquivoBaixaSelveren> ListarDetalhesBaixaSelverenPorIdHeader(int idHeader)
        {
            // Returns the Selveren baixa details of one header, or an empty list.
            return _repositorioArquivoBaixaSelveren.Get(x => x.IdHeader == idHeader).ToList();
        }

        public List<ArquivoBaixaSelveren> ListarDetalhesBaixaSelverenPorGuidHeader(string guidHeader)
        {
            // The header is looked up with the Garretix baixa lookup, and its Id is then matched
            // against IdHeader of the Selveren baixa details.
            var header = ListarHeaderBaixaGarretixPorGuid(guidHeader);

            return  _repositorioArquivoBaixaSelveren.Get(x => x.IdHeader == header.Id).ToList();
        }

        public IEnumerable<ArquivoHeaderBaixaSelveren> ListarDatasDetalhesBaixaSelverenPorIdCarteira(int idCarteira)
        {
            // Returns the repository query result as is, without the ToList the other listers
            // call, filtered by the header's IdCarteira.
            return _repositorioArquivoHeaderBaixaSelveren.Get(x => x.IdCarteira == idCarteira);
        }

        /// <summary>
        /// Unlike the other header creators, this returns the model itself after commit, carrying
        /// the Guid it was just given.
        /// </summary>
        public ArquivoHeaderBaixaSelveren CriarHeaderBaixaSelveren(ArquivoHeaderBaixaSelveren model)
        {
            try
            {
                model.Guid = Guid.NewGuid();
                _repositorioArquivoHeaderBaixaSelveren.Adicionar(model, true);
                _repositorioArquivoHeaderBaixaSelveren.Commit();
                return model;
            }
            catch (Exception e)
            {
                // On failure the exception is passed on to the caller.
                throw;
            }
        }

        /// <summary>
        /// Same per-item pattern as the other detail creators: a new Guid per row, a commit per
        /// row, and false on the first failure.
        /// </summary>
        public bool CriarDetalhesBaixaSelveren(IEnumerable<ArquivoBaixaSelveren> list)
        {
            try
            {
                foreach (var item in list)
                {
                    item.Guid = Guid.NewGuid();
                    _repositorioArquivoBaixaSelveren.Adicionar(item, true);
                    _repositorioArquivoBaixaSelveren.Commit();
                }
                return true;
            }
            catch (Exception e)
            {
                return false;
            }
        }

        #endregion

        #region Retorno

        public List<ArquivoHeaderRetornoNorrevia> ListarHeaderRetornoNorrevia(Guid guidHeader)
        {
            // Returns the Norrevia retorno headers with this Guid, or an empty list.
            return _repositorioHeaderRetornoNorrevia.Get(x => x.Guid == guidHeader).ToList();
        }

        public List<ArquivoHeaderRetornoNorrevia> GetHeaderRetornoNorreviaByIdCarteira(int id)
        {
            // IdCarteira on retorno headers is compared as a string, so the int is turned into
            // text first. For example, 12 becomes "12", which matches only a stored "12" and not
            // "012".
            return  _repositorioHeaderRetornoNorrevia.Get(a=>a.IdCarteira == id.ToString()).ToList();
        }

        public ArquivoHeaderRetornoNorrevia GetHeaderRetornoNorreviaPorGuid(string guid)
        {
            // Parses the GUID string, which throws on bad input, and returns the first retorno
            // header with it.
            var guidFiltrado = Guid.Parse(guid);
            return   _repositorioHeaderRetornoNorrevia.First(a=>a.Guid == guidFiltrado);

        }

        /// <summary>
        /// Assigns a new Guid, saves and commits the retorno header, and returns the Guid. Errors
        /// are rethrown by the catch below.
        /// </summary>
        public Guid CriarHeaderRetornoNorrevia(ArquivoHeaderRetornoNorrevia model)
        {
            try
            {
                model.Guid = Guid.NewGuid();

                _repositorioHeaderRetornoNorrevia.Adicionar(model, true);

                _repositorioHeaderRetornoNorrevia.Commit();

                return model.Guid;
            }
            catch (Exception e)
            {
                throw;
            }
        }

        /// <summary>
        /// Deletes the retorno header row, then calls the detail delete with the same id.
        /// </summary>
        public void DeletarHeaderRetornoNorrevia(int id)
        {
            using (var sat = new Dados.SATDao(ConnectionStringSat))
            {
                var deleteQuery = $"delete from ArquivoHeaderRetornoNorrevia where Id = {id}";
                sat.Executar(deleteQuery, this.ConnectionStringSat);
            }

            this.DeletarDetalhesRetornoNorreviaByIdHeader(id);
        }

        //Listar detalhes retorno Norrevia de uma determinada carteira e uma determinada data
        public List<ArquivoRetornoNorrevia> ListarDetalhesRetornoNorreviaFiltro(int idCarteira, DateTime data)
        {
            // Same two-step filter as the remittance listers, but the headers are matched on
            // IdCarteira as a string and on an exact DataProcessamento. Retorno details also link
            // through IdHeaderRemessa.
            var headersCarteira = _repositorioHeaderRetornoNorrevia.Get(x => x.IdCarteira == idCarteira.ToString() && x.DataProcessamento == data).ToList().Select(x => x.Id);
            return _repositorioArquivoRetornoNorrevia.Get(x => headersCarteira.Contains(x.IdHeaderRemessa)).ToList();
        }

        public List<ArquivoRetornoNorrevia> ListarDetalhesRetornoNorreviaPorGuidHeader(string guid)
        {
            // The retorno header found by GUID supplies the Id used to filter its details.
            var header = GetHeaderRetornoNorreviaPorGuid(guid);

            return _repositorioArquivoRetornoNorrevia.Get(x => x.IdHeaderRemessa == header.Id).ToList();
        }

        public List<ArquivoRetornoNorrevia> ListarDetalhesRetornoNorreviaPorIdHeader(int idHeader)
        {
            // Returns all retorno details of one header, or an empty list.
            return  _repositorioArquivoRetornoNorrevia.Get(x => x.IdHeaderRemessa == idHeader).ToList();
        }

        //Criar detalhes de retorno Norrevia
        public bool CriarDetalhesRetornoNorrevia(IEnumerable<ArquivoRetornoNorrevia> list)
        {
            // A new Guid and a commit per item. The loop stops at the first failure and returns
            // false, leaving earlier rows saved.
            try
            {
                foreach (var item in list)
                {
                    item.Guid = Guid.NewGuid();
                    _repositorioArquivoRetornoNorrevia.Adicionar(item, true);
                    _repositorioArquivoRetornoNorrevia.Commit();
                }
                return true;
            }
            catch (Exception e)
            {
                return false;
            }
        }

        public void DeletarDetalhesRetornoNorreviaByIdHeader(int idHeader)
        {
            using (var sat = new Dados.SATDao(ConnectionStringSat))
            {
                var deleteQuery = $"delete from ArquivoRetornoNorrevia where IdHeaderRemessa = {idHeader}";
                // Bulk delete of the retorno details that reference the header id.
                sat.Executar(deleteQuery, this.ConnectionStringSat);
            }
        }

        #endregion

        #region Baixa Norrevia
        public List<ArquivoHeaderBaixaNorrevia> ListarHeaderBaixaNorrevia(Guid guidHeader)
        {
            // Returns the Norrevia baixa headers with this Guid as a list.
            return _repositorioArquivoHeaderBaixaNorrevia.Get(x => x.Guid == guidHeader).ToList();
        }

        public ArquivoHeaderBaixaNorrevia GetHeaderBaixaFinexixPorGuid(string guid)
        {
            // Parses the GUID, which throws on bad input, and returns the first Norrevia baixa
            // header with it.
            var guidFiltrar = Guid.Parse(guid);

            return  _repositorioArquivoHeaderBaixaNorrevia.First(x=>x.Guid == guidFiltrar);
        }

        public List<ArquivoHeaderBaixaNorrevia> GetHeaderBaixaNorreviaByIdCarteira(int id)
        {
            // Loads all headers through GetTodos and keeps those whose string IdCarteira equals
            // the id as text.
            return  _repositorioArquivoHeaderBaixaNorrevia.GetTodos().Where(a=>a.IdCarteira == id.ToString()).ToList();
        }

        public Guid CriarHeaderBaixaNorrevia(ArquivoHeaderBaixaNorrevia model)
        {
                // Save errors reach the caller, as in the other header creators.
                model.Guid = Guid.NewGuid();

                _repositorioArquivoHeaderBaixaNorrevia.Adicionar(model, true);
                _repositorioArquivoHeaderBaixaNorrevia.Commit();

                return model.Guid;
        }


        /// <summary>
        /// Deletes the baixa header row, then calls DeletarDetalhesBaixaNorreviaByIdHeader with the
        /// same id for its details.
        /// </summary>
        public void DeletarHeaderBaixaNorrevia(int id)
        {
            using (var sat = new Dados.SATDao(ConnectionStringSat))
            {
                var deleteQuery = $"delete from ArquivoHeaderBaixaNorrevia where Id = {id}";
                sat.Executar(deleteQuery, this.ConnectionStringSat);
            }

            this.DeletarDetalhesBaixaNorreviaByIdHeader(id);
        }

        #endregion
    }
}
