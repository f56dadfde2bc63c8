/*
 * Stores and reads imported bank files for Norrevia, Banco do Brasil, Itau and Garretix baixa
 * files, and for Garretix remessa files. Each file is a header row with detail rows that point
 * back to it. Reads and writes go through the class's repository fields, where Adicionar or
 * Atualizar is followed by Commit. Deletes send SQL through a SATDao opened on ConnectionStringSat
 * instead. A detail row links to its header through IdHeaderRemessa, or IdHeader for Garretix, so
 * each lookup by header Guid first loads the header and then reads details by its Id. Filters by
 * carteira and date go through the header table for Norrevia, Banco do Brasil and Itau, but read
 * the Garretix detail tables directly.
 */
using ALROREN.Model;
using ALROREN.Model.Importacao;
using ALROREN.Model.Importacao.Garretix;
using EvraTix.Dados;
using System;
using System.Collections.Generic;
using System.Linq;
using Atlas.Rec.Utils.Utils;

namespace EvraTix
{
    public partial class ImportacaoNegocio : IDisposable
    {
        public List<ArquivoBaixaNorrevia> ListarDetalhesBaixaNorreviaFiltro(int idCarteira, DateTime data)
        {
            // The header's IdCarteira is compared as text, so idCarteira 7 matches only the value
            // "7", and DataGravacaoArquivo must equal data exactly. ToList runs the header query
            // once, and the resulting ids, say 12 and 15, feed the Contains filter below.
            var headersCarteira = _repositorioArquivoHeaderBaixaNorrevia.Get(x => x.IdCarteira == idCarteira.ToString() && x.DataGravacaoArquivo == data).ToList().Select(x => x.Id);

            // Returns details whose IdHeaderRemessa is one of those header ids, such as 12 or 15.
            // When no header matches, the result is an empty list.
            return _repositorioArquivoBaixaNorrevia.Get(x => headersCarteira.Contains(x.IdHeaderRemessa)).ToList();
        }
        public List<ArquivoBaixaNorrevia> ListarDetalhesBaixaNorreviaPorGuidHeader(string guidHeader)
        {
            // GetHeaderBaixaFinexixPorGuid resolves the header from the Guid string, and its Id
            // then selects the detail rows.
            ArquivoHeaderBaixaNorrevia header = GetHeaderBaixaFinexixPorGuid(guidHeader);
            return _repositorioArquivoBaixaNorrevia.Get(x => x.IdHeaderRemessa == header.Id).ToList();
        }

        public List<ArquivoBaixaNorrevia> ListarDetalhesBaixaNorreviaPorIdHeader(int idHeader)
        {
            return _repositorioArquivoBaixaNorrevia.Get(x => x.IdHeaderRemessa == idHeader).ToList();
        }
        public ArquivoBaixaNorrevia ListarDetalhesBaixaNorreviaPorId(int id)
        {
            // First throws when no row has this id. The Banco do Brasil, Itau and Remessa Garretix
            // lookups by id use FirstOrDefault and return null instead.
            return _repositorioArquivoBaixaNorrevia.First(x => x.Id == id);
        }
        public bool CriarDetalhesBaixaNorrevia(IEnumerable<ArquivoBaixaNorrevia> list)
        {
            try
            {
                foreach (ArquivoBaixaNorrevia item in list)
                {
                    // Every item gets a fresh Guid, which replaces any value the caller had set.
                    item.Guid = Guid.NewGuid();
                    _repositorioArquivoBaixaNorrevia.Adicionar(item);
                    // Commit runs once per row. If row 3 of 5 throws, rows 1 and 2 remain stored
                    // and the method returns false.
                    _repositorioArquivoBaixaNorrevia.Commit();
                }
                return true;
            }
            catch (Exception)
            {
                // The exception is swallowed and the caller only sees false. An empty list returns
                // true with nothing written.
                return false;
            }
        }

        public void DeletarDetalhesBaixaNorreviaByIdHeader(int idHeader)
        {
            using (SATDao _Dao = new SATDao(ConnectionStringSat))
            {
                // Removes all detail rows of one header in a single statement. The header row
                // itself is not touched here.
                string strSql = $@"delete from ArquivoBaixaNorrevia where IdHeaderRemessa = {idHeader}";
                _Dao.Executar(strSql, ConnectionStringSat);
            }
        }

        public void AtualizarDetalhesBaixaNorrevia(ArquivoBaixaNorrevia arquivoBaixa)
        {
            try
            {
                _repositorioArquivoBaixaNorrevia.Atualizar(arquivoBaixa);
                _repositorioArquivoBaixaNorrevia.Commit();
            }
            catch (Exception ex)
            {

                // A bare throw passes the original exception on with its stack trace intact.
                throw;
            }
        }

        public List<ArquivoHeaderBaixaBancoBrasil> ListarHeaderBaixaBancoBrasil(Guid guidHeader)
        {
            // Filters by the Guid value itself, and no match gives an empty list.
            return _repositorioHeaderBaixaBancoBrasil.Get(x => x.Guid == guidHeader).ToList();
        }

        public ArquivoHeaderBaixaBancoBrasil GetHeaderBaixaBancoBrasilPorGuid(string guid)
        {
            // Guid.Parse throws FormatException for text that is not a Guid, before any query
            // runs.
            Guid guidFiltro = Guid.Parse(guid);
            return _repositorioHeaderBaixaBancoBrasil.First(a => a.Guid == guidFiltro);
        }
        public List<ArquivoHeaderBaixaBancoBrasil> GetHeaderBaixaBancoBrasilByIdCarteira(int idCarteira)
        {
            return _repositorioHeaderBaixaBancoBrasil.Get(a => a.IdCarteira == idCarteira).ToList();
        }
        public ArquivoHeaderBaixaBancoBrasil GetHeaderBaixaBancoBrasilById(int id)
        {
            // Uses the repository's First, while the Banco do Brasil detail lookup by id uses
            // FirstOrDefault.
            return _repositorioHeaderBaixaBancoBrasil.First(a => a.Id == id);
        }

        public List<ArquivoHeaderRemessaNorrevia> GetHeaderRemessaNorreviaByCarteira(int id)
        {
            // Here IdCarteira is compared as an int, while the Norrevia baixa header filter
            // compares it as a string.
            return _repositorioHeaderRemessaNorrevia.Get(a => a.IdCarteira == id).ToList();
        }

        public Guid CriarHeaderBaixaBancoBrasil(ArquivoHeaderBaixaBancoBrasil model)
        {
            try
            {
                // The Guid is set before Adicionar so it is stored with the row and can be
                // returned after the commit.
                model.Guid = Guid.NewGuid();
                _repositorioHeaderBaixaBancoBrasil.Adicionar(model);
                _repositorioHeaderBaixaBancoBrasil.Commit();
                // The text form of this Guid is what GetHeaderBaixaBancoBrasilPorGuid and
                // ListarDetalhesBaixaBancoBrasilPorGuidHeader parse back.
                return model.Guid;
            }
            catch (Exception ex)
            {
                // On failure the exception is passed on to the caller.
                throw;
            }
        }

        public void DeletarHeaderBaixaBancoBrasilById(int id)
        {
            using (SATDao _Dao = new SATDao(ConnectionStringSat))
            {
                // The header row goes first. The id is an int, so it enters the SQL as plain
                // digits.
                string strSql = $@"delete from ArquivoHeaderBaixaBancoBrasil where Id = {id}";
                _Dao.Executar(strSql, ConnectionStringSat);
            }
            // The same id then removes the details by their IdHeaderRemessa, through a second
            // SATDao. If this call throws, the header row has already been deleted.
            DeletarDetalhesBaixaBancoBrasilByIdHeader(id);
        }

        public List<ArquivoBaixaBancoBrasil> ListarDetalhesBaixaBancoBrasilFiltro(int idCarteira, DateTime data)
        {
            // DataGravacao must equal data exactly. The matching header ids then select details by
            // IdHeaderRemessa, as in the Norrevia filter.
            var headersCarteira = _repositorioHeaderBaixaBancoBrasil.Get(x => x.IdCarteira == idCarteira && x.DataGravacao == data).ToList().Select(x => x.Id);

            return _repositorioBaixaBancoBrasil.Get(x => headersCarteira.Contains(x.IdHeaderRemessa)).ToList();
        }

        public List<ArquivoBaixaBancoBrasil> ListarDetalhesBaixaBancoBrasilPorIdHeader(int idHeader)
        {
            return _repositorioBaixaBancoBrasil.Get(x => x.IdHeaderRemessa == idHeader).ToList();
        }

        public List<ArquivoBaixaBancoBrasil> ListarDetalhesBaixaBancoBrasilPorGuidHeader(string guid)
        {
            ArquivoHeaderBaixaBancoBrasil header = GetHeaderBaixaBancoBrasilPorGuid(guid);
            // The header's Id, not its Guid, is what the detail rows carry.
            return _repositorioBaixaBancoBrasil.Get(x => x.IdHeaderRemessa == header.Id).ToList();
        }

        public ArquivoBaixaBancoBrasil ListarDetalhesBancoBrasilPorId(int id)
        {
            // FirstOrDefault returns null when no detail row has this id.
            return _repositorioBaixaBancoBrasil.Get(x => x.Id == id).FirstOrDefault();
        }

        public void DeletarDetalhesBaixaBancoBrasilByIdHeader(int idHeader)
        {
            using (SATDao _Dao = new SATDao(ConnectionStringSat))
            {
                // Deletes only the detail rows of the header. DeletarHeaderBaixaBancoBrasilById
                // also calls this method after removing the header.
                string strSql = $@"delete from ArquivoBaixaBancoBrasil where IdHeaderRemessa = {idHeader}";
                _Dao.Executar(strSql, ConnectionStringSat);
            }
        }

        public bool CriarDetalhesBaixaBancoBrasil(IEnumerable<ArquivoBaixaBancoBrasil> list)
        {
            try
            {
                foreach (ArquivoBaixaBancoBrasil item in list)
                {
                    // Each row gets a new Guid before it is added.
                    item.Guid = Guid.NewGuid();
                    _repositorioBaixaBancoBrasil.Adicionar(item);
                    // One commit per row, as in the Norrevia version. A failure part way leaves the
                    // earlier rows saved.
                    _repositorioBaixaBancoBrasil.Commit();
                }
                return true;
            }
            catch (Exception)
            {
                // Any exception becomes false, with no detail of the cause.
                return false;
            }
        }

        public void AtualizarDetalhesBancoBrasil(ArquivoBaixaBancoBrasil arquivoBaixaBanco)
        {
            try
            {
                // Atualizar and Commit are paired, so the change is written immediately. Any
                // failure is rethrown unchanged.
                _repositorioBaixaBancoBrasil.Atualizar(arquivoBaixaBanco);
                _repositorioBaixaBancoBrasil.Commit();
            }
            catch (Exception ex)
            {

                throw;
            }
        }



        /// <summary>
        /// ARQUIVO ITAU
        /// </summary>
        public List<ArquivoHeaderBaixaItau> ListarHeaderBaixaItau(Guid guidHeader)
        {
            // Returns an empty list when no Itau header has this Guid.
            return _repositorioHeaderBaixaItau.Get(x => x.Guid == guidHeader).ToList();
        }

        public ArquivoHeaderBaixaItau GetHeaderBaixaItauPorGuid(string guid)
        {
            Guid guidFiltro = Guid.Parse(guid);
            // A malformed guid makes Guid.Parse throw before the repository is queried.
            return _repositorioHeaderBaixaItau.First(x => x.Guid == guidFiltro);
        }

        public List<ArquivoHeaderBaixaItau> GetHeaderBaixaItauByIdCarteira(int id)
        {
            return _repositorioHeaderBaixaItau.Get(a => a.IdCarteira == id).ToList();
        }

        /// <summary>
        /// Grava na tabela dos headers de baixa do itau
        /// </summary>
        /// <param name="model">model header baixa itau</param>
        public Guid CriarHeaderBaixaItau(ArquivoHeaderBaixaItau model)
        {
            try
            {
                // The new Guid is the value returned to the caller and later used by
                // ListarDetalhesBaixaItauGuidHeader.
                model.Guid = Guid.NewGuid();
                _repositorioHeaderBaixaItau.Adicionar(model);
                _repositorioHeaderBaixaItau.Commit();
                return model.Guid;
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Deleta um header baixa itau
        /// </summary>
        /// <param name="id">id do header</param>
        public void DeletarHeaderBaixaItau(int id)
        {
            using (SATDao _Dao = new SATDao(ConnectionStringSat))
            {
                string strSql = $@"delete from ArquivoHeaderBaixaItau where Id = {id}";
                // Same order as the Banco do Brasil delete: the header row first, then its details
                // with the same id.
                _Dao.Executar(strSql, ConnectionStringSat);
            }
            DeletarDetalhesBaixaItauByIdHeader(id);
        }

        /// <summary>
        /// Filtra a lista do arquivo do banco itau conforme idcarteira e data
        /// </summary>
        public List<ArquivoBaixaItau> ListarDetalhesBaixaItauFiltro(int idCarteira, DateTime data)

        {
            // Itau headers are matched on DataGeracaoArquivo. For example, if headers 4 and 9 of
            // the carteira have exactly this date, the details of both are returned together.
            var headersCarteira = _repositorioHeaderBaixaItau.Get(x => x.IdCarteira == idCarteira && x.DataGeracaoArquivo == data).ToList().Select(x => x.Id);

            return _repositorioBaixaItau.Get(x => headersCarteira.Contains(x.IdHeaderRemessa)).ToList();
        }

        /// <summary>
        /// Filtra entidade itau de acordo com o idheader
        /// </summary>
        /// <param name="idHeader">id do header</param>
        public List<ArquivoBaixaItau> ListarDetalhesBaixaItauIdHeader(int idHeader)
        {
            return _repositorioBaixaItau.Get(x => x.IdHeaderRemessa == idHeader).ToList();
        }

        /// <summary>
        /// Filtra arquivo itau pelo guid 
        /// </summary>
        public List<ArquivoBaixaItau> ListarDetalhesBaixaItauGuidHeader(string guidHeader)
        {
            ArquivoHeaderBaixaItau header = GetHeaderBaixaItauPorGuid(guidHeader);
            // Details are read by the Id of the header found through the Guid.
            return _repositorioBaixaItau.Get(x => x.IdHeaderRemessa == header.Id).ToList();
        }

        /// <summary>
        /// retorna uma entidade ArquivoBaixaItau pelo seu id
        /// </summary>
        /// <param name="id">id</param>
        public ArquivoBaixaItau ListarDetalhesBaixaItauPorId(int id)
        {
            // Returns null when no Itau detail has this id.
            return _repositorioBaixaItau.Get(x => x.Id == id).FirstOrDefault();
        }

        public bool CriarDetalhesBaixaItau(IEnumerable<ArquivoBaixaItau> list)
        {
            try
            {
                foreach (ArquivoBaixaItau item in list)
                {
                    item.Guid = Guid.NewGuid();
                    // Here Adicionar receives a second argument, false, which the other detail
                    // inserts don't pass. Each row is still committed right after it is added.
                    _repositorioBaixaItau.Adicionar(item, false);
                    _repositorioBaixaItau.Commit();
                }
                return true;
            }
            catch (Exception ex)

            {
                // The caught ex is not used, and any failure is reported only as false.
                return false;
            }
        }

        public void DeletarDetalhesBaixaItauByIdHeader(int idHeader)
        {
            using (SATDao _Dao = new SATDao(ConnectionStringSat))
            {
                // Removes the Itau details whose IdHeaderRemessa equals idHeader. The header row
                // stays.
                string strSql = $@"delete from ArquivoBaixaItau where IdHeaderRemessa = {idHeader}";
                _Dao.Executar(strSql, ConnectionStringSat);
            }
        }



        public void AtualizarDetalhesItau(ArquivoBaixaItau arquivoBaixaBanco)
        {
            try
            {
                // Writes the changed Itau detail and commits at once. Errors reach the caller
                // through the rethrow below.
                _repositorioBaixaItau.Atualizar(arquivoBaixaBanco);
                _repositorioBaixaItau.Commit();
            }
            catch (Exception ex)
            {

                throw;
            }
        }

      

        /// <summary>
        /// ARQUIVOS GARRETIX
        /// </summary>

        public IEnumerable<ArquivoHeaderBaixaGarretix> ListarHeaderBaixaGarretix()
        {
            // ToList loads every Garretix header at once, with no filter.
            return _repositorioArquivoHeaderBaixaGarretix.GetTodos().ToList();
        }

        public ArquivoHeaderBaixaGarretix ListarHeaderBaixaGarretixPorGuid(string guid)
        {
            var guidFiltrado = Guid.Parse(guid);
            // Guid.Parse throws on malformed text, and the repository's First then looks up the
            // header.
            return _repositorioArquivoHeaderBaixaGarretix.First(x => x.Guid == guidFiltrado);
        }

        public IEnumerable<ArquivoHeaderBaixaGarretix> ListarDatasDetalhesBaixaGarretixPorIdCarteira(int idCarteira)
        {
            // Get's result is returned without ToList, in whatever form the repository produces
            // it.
            return _repositorioArquivoHeaderBaixaGarretix.Get(x => x.IdCarteira == idCarteira);
        }

        /// <summary>
        /// Grava na tabela dos headers de baixa da GARRETIX
        /// </summary>
        /// <param name="model">model header GARRETIX</param>
        public ArquivoHeaderBaixaGarretix CriarHeaderBaixaGarretix(ArquivoHeaderBaixaGarretix model)
        {
            try
            {
                // The Guid is assigned before Adicionar so that the committed row and the returned
                // model carry the same value.
                model.Guid = Guid.NewGuid();
                _repositorioArquivoHeaderBaixaGarretix.Adicionar(model);
                _repositorioArquivoHeaderBaixaGarretix.Commit();
                // Returns the whole model rather than only its Guid, unlike the Banco do Brasil
                // and Itau header inserts.
                return model;
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Deleta um header baixa garretix
        /// </summary>
        /// <param name="idHeader">id do header</param>
        public void DeletarBaixaGarretix(int idHeader)
        {
            using (SATDao _Dao = new SATDao(ConnectionStringSat))
            {
                // Header and details are removed through the same SATDao, header first.
                string strSql = $@"delete from ArquivoHeaderBaixaGarretix where Id = {idHeader}";
                _Dao.Executar(strSql, ConnectionStringSat);

                // Garretix details link to the header through IdHeader, not IdHeaderRemessa.
                string strSql2 = $@"delete from ArquivoBaixaGarretix where IdHeader = {idHeader}";
                _Dao.Executar(strSql2, ConnectionStringSat);
            }
        }

        public ArquivoBaixaGarretix ListarDetalhesBaixaGarretixPorId(int id)
        {
            // Uses the repository's First, while the Remessa Garretix lookup by id uses
            // FirstOrDefault.
            return _repositorioArquivoBaixaGarretix.First(x => x.Id == id);
        }

        public List<ArquivoBaixaGarretix> ListarDetalhesBaixaGarretixFiltro(int idCarteira, DateTime data)
        {
            // Garretix details are filtered by their own IdCarteira and DataImportacao columns, with
            // no header lookup in between. The date must match exactly.
            return _repositorioArquivoBaixaGarretix.Get(x => x.IdCarteira == idCarteira && x.DataImportacao == data).ToList();
        }

        public List<ArquivoBaixaGarretix> ListarDetalhesBaixaGarretixPorIdHeader(int idHeader)
        {
            // Reads Garretix details by IdHeader, the column that DeletarBaixaGarretix also uses.
            return _repositorioArquivoBaixaGarretix.Get(x => x.IdHeader == idHeader).ToList();
        }

        public List<ArquivoBaixaGarretix> ListarDetalhesBaixaGarretixPorGuidHeader(string guidHeader)
        {
            // ListarHeaderBaixaGarretixPorGuid throws on a malformed or unknown guid before the
            // details are read.
            var header = ListarHeaderBaixaGarretixPorGuid(guidHeader);
            // Details are read by the Id of the header found through the Guid.
            return _repositorioArquivoBaixaGarretix.Get(x => x.IdHeader == header.Id).ToList();
        }

        public bool CriarDetalhesBaixaGarretix(IEnumerable<ArquivoBaixaGarretix> list)
        {
            try
            {
                foreach (ArquivoBaixaGarretix item in list)
                {
                    // Each item gets a new Guid, and the commit below runs once per item.
                    item.Guid = Guid.NewGuid();
                    _repositorioArquivoBaixaGarretix.Adicionar(item);
                    _repositorioArquivoBaixaGarretix.Commit();
                }
                return true;
            }
            catch (Exception)
            {
                // Rows committed before the failure stay stored, and the caller receives false.
                return false;
            }
        }

        public void DeletarDetalhesBaixaGarretix(int idCarteira, DateTime dataImportacao)
        {
            using (SATDao _Dao = new SATDao(ConnectionStringSat))
            {
                // Deletes by the same two columns that ListarDetalhesBaixaGarretixFiltro reads,
                // regardless of header. DateTimeUtils.ConvertToDateSQL writes the date into the
                // SQL text.
                string strSql = $@"delete from ArquivoBaixaGarretix where IdCarteira = {idCarteira} and DataImportacao = {Atlas.Rec.Utils.Utils.DateTimeUtils.ConvertToDateSQL(dataImportacao)}";
                _Dao.Executar(strSql, ConnectionStringSat);
            }
        }

        public void AtualizarDetalhesBaixaGarretix(ArquivoBaixaGarretix arquivoBaixa)
        {
            try
            {
                // Writes the changed detail and commits at once. Any failure is rethrown to the
                // caller.
                _repositorioArquivoBaixaGarretix.Atualizar(arquivoBaixa);
                _repositorioArquivoBaixaGarretix.Commit();
            }
            catch (Exception ex)
            {

                throw;
            }
        }



        /// <summary>
        /// ARQUIVOS GARRETIX
        /// </summary>
        public IEnumerable<ArquivoHeaderRemessaGarretix> ListarHeaderRemessaGarretix()
        {
            // ToList loads every Garretix remessa header at once, with no filter.
            return _repositorioArquivoHeaderRemessaGarretix.GetTodos().ToList();
        }

        public IEnumerable<ArquivoHeaderRemessaGarretix> ListarDatasDetalhesRemessaGarretixPorIdCarteira(int idCarteira)
        {
            // Like the baixa version, Get's result is returned without ToList.
            return _repositorioArquivoHeaderRemessaGarretix.Get(x => x.IdCarteira == idCarteira);
        }

        public ArquivoHeaderRemessaGarretix ListarHeaderRemessaGarretixPorGuid(string guid)
        {
            var guidFiltrado = Guid.Parse(guid);
            // Guid.Parse throws FormatException for malformed text before the lookup runs.
            return _repositorioArquivoHeaderRemessaGarretix.First(x => x.Guid == guidFiltrado);
        }

        /// <summary>
        /// Grava na tabela dos headers de remessa da GARRETIX
        /// </summary>
        /// <param name="model">model header GARRETIX</param>
        public ArquivoHeaderRemessaGarretix CriarHeaderRemessaGarretix(ArquivoHeaderRemessaGarretix model)
        {
            try
            {
                // The new Guid is stored with the row and travels back inside the returned model.
                model.Guid = Guid.NewGuid();
                _repositorioArquivoHeaderRemessaGarretix.Adicionar(model);
                _repositorioArquivoHeaderRemessaGarretix.Commit();
                return model;
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        public List<ArquivoRemessaGarretix> ListarDetalhesRemessaGarretixFiltro(int idCarteira, DateTime data)
        {
            // Filters the remessa details directly by IdCarteira and DataImportacao, with no
            // header lookup. The date must match exactly.
            return _repositorioArquivoRemessaGarretix.Get(x => x.IdCarteira == idCarteira && x.DataImportacao == data).ToList();
        }

        public List<ArquivoRemessaGarretix> ListarDetalhesRemessaGarretixIdHeader(int idHeader)
        {
            // Remessa details link to their header through IdHeader, as the Garretix baixa details
            // do.
            return _repositorioArquivoRemessaGarretix.Get(x => x.IdHeader == idHeader).ToList();
        }

        public List<ArquivoRemessaGarretix> ListarDetalhesRemessaGarretixPorGuidHeader(string guidHeader)
        {
            // ListarHeaderRemessaGarretixPorGuid loads the header first, and its Id then selects
            // the details.
            var header = ListarHeaderRemessaGarretixPorGuid(guidHeader);
            return _repositorioArquivoRemessaGarretix.Get(x => x.IdHeader == header.Id).ToList();
        }

        public ArquivoRemessaGarretix ListarDetalhesRemessaGarretixPorId(int id)
        {
            // FirstOrDefault returns null when no remessa detail has this id.
            return _repositorioArquivoRemessaGarretix.Get(x => x.Id == id).FirstOrDefault();
        }

        public bool CriarDetalhesRemessaGarretix(IEnumerable<ArquivoRemessaGarretix> list)
        {
            try
            {
                foreach (ArquivoRemessaGarretix item in list)
                {
                    // Each remessa detail gets a fresh Guid before it is added.
                    item.Guid = Guid.NewGuid();
                    _repositorioArquivoRemessaGarretix.Adicionar(item);
                    // Commit runs per row, so a failure part way leaves the earlier rows saved.
                    _repositorioArquivoRemessaGarretix.Commit();
                }
                return true;
            }
            catch (Exception)
            {
                // Any exception is turned into false. An empty list returns true.
                return false;
            }
        }

        public void AtualizarDetalhesRemessaGarretix(ArquivoRemessaGarretix arquivoRemessaGarretix)
        {
            try
            {
                // Updates the remessa detail and commits immediately. The bare throw below keeps
                // the original exception.
                _repositorioArquivoRemessaGarretix.Atualizar(arquivoRemessaGarretix);
                _repositorioArquivoRemessaGarretix.Commit();
            }
            catch (Exception ex)
            {
                throw;
            }
        }
    }
}
