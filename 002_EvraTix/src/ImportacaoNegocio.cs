/*
 * Acts as the data-access layer for imported remittance, settlement and return files, holding one
 * generic repository per header or detail record type across several layouts. The constructor
 * builds all of those repositories, and the methods shown here query, create, update and delete
 * Ralrotro remittance headers and their detail rows. Headers are found by a generated Guid or by
 * Id, and details point back to their header through IdHeaderRemessa. Most work goes through
 * Repositorio<T> and commits at once, while header deletion and the duplicate-document check send
 * raw SQL through SATDao using ConnectionStringSat.
 */
using ALROREN.Model;
using ALROREN.Model.Importacao;
using ALROREN.Model.Importacao.Itau;
using ALROREN.Model.Importacao.PadraoRec;
using ALROREN.Model.Importacao.Garretix;
using ALROREN.Model.Importacao.Elvolix;
using ALROREN.Model.Importacao.Santander;
using ALROREN.Model.Importacao.Evrilin;
using EvraTix.Dados;
using EvraTix.Helpers;
using EvraTix.Repositorio;
using System;
using System.Collections.Generic;
using System.Linq;

namespace EvraTix
{
    public partial class ImportacaoNegocio : IDisposable
    {
        /// <summary>
        /// Repositories for the generic header and detail records, not tied to any one layout.
        /// </summary>
        private readonly Repositorio<HeaderRemessa> _repositorioHeaderRem;
        private readonly Repositorio<ArquivoRemessa> _repositorioArquivoRem;
        private readonly Repositorio<HeaderBaixa> _repositorioHeaderBaixa;
        private readonly Repositorio<ArquivoBaixa> _repositorioArquivoBaixa;

        // Ralrotro
        private readonly Repositorio<ArquivoHeaderRemessaRalrotro> _repositorioHeaderRemessaRalrotro;
        private readonly Repositorio<ArquivoRemessaRalrotro> _repositorioArquivoRemessaRalrotro;
        private readonly Repositorio<ArquivoHeaderRetornoRalrotro> _repositorioHeaderRetornoRalrotro;
        private readonly Repositorio<ArquivoRetornoRalrotro> _repositorioArquivoRetornoRalrotro;
        private readonly Repositorio<ArquivoHeaderBaixaRalrotro> _repositorioHeaderBaixaRalrotro;
        private readonly Repositorio<ArquivoHeaderBaixaRetRalrotro> _repositorioHeaderBaixaRetRalrotro;
        private readonly Repositorio<ArquivoBaixaRalrotro> _repositorioArquivoBaixaRalrotro;
        /// <summary>
        /// Has the same entity type as _repositorioHeaderBaixaRetRalrotro, but the constructor
        /// creates it as its own repository instance.
        /// </summary>
        private readonly Repositorio<ArquivoHeaderBaixaRetRalrotro> _repositorioArquivoHeaderBaixaRetRalrotro;
        private readonly Repositorio<ArquivoBaixaRetRalrotro> _repositorioArquivoBaixaRetRalrotro;

        // Banco do Brasil
        private readonly Repositorio<ArquivoBaixaBancoBrasil> _repositorioBaixaBancoBrasil;
        private readonly Repositorio<ArquivoHeaderBaixaBancoBrasil> _repositorioHeaderBaixaBancoBrasil;

        // Itau
        private readonly Repositorio<ArquivoBaixaItau> _repositorioBaixaItau;
        private readonly Repositorio<ArquivoHeaderBaixaItau> _repositorioHeaderBaixaItau;

        // Selveren
        private readonly Repositorio<ArquivoHeaderRemessaSelveren> _repositorioHeaderRemessaSelveren;
        private readonly Repositorio<ArquivoRemessaSelveren> _repositorioArquivoRemessaSelveren;
        private readonly Repositorio<ArquivoHeaderBaixaSelveren> _repositorioArquivoHeaderBaixaSelveren;
        private readonly Repositorio<ArquivoBaixaSelveren> _repositorioArquivoBaixaSelveren;

        // Norrevia
        private readonly Repositorio<ArquivoHeaderRemessaNorrevia> _repositorioHeaderRemessaNorrevia;
        private readonly Repositorio<ArquivoRemessaNorrevia> _repositorioArquivoRemessaNorrevia;
        private readonly Repositorio<ArquivoHeaderRetornoNorrevia> _repositorioHeaderRetornoNorrevia;
        private readonly Repositorio<ArquivoRetornoNorrevia> _repositorioArquivoRetornoNorrevia;
        /// <summary>
        /// Works with ArquivoRemessaNorreviaL rows, a separate entity type from
        /// ArquivoRemessaNorrevia.
        /// </summary>
        private readonly Repositorio<ArquivoRemessaNorreviaL> _repositorioArquivoRemessaNorreviaL;
        private readonly Repositorio<ArquivoHeaderBaixaNorrevia> _repositorioArquivoHeaderBaixaNorrevia;
        private readonly Repositorio<ArquivoBaixaNorrevia> _repositorioArquivoBaixaNorrevia;

        // Garretix
        private readonly Repositorio<ArquivoBaixaGarretix> _repositorioArquivoBaixaGarretix;
        private readonly Repositorio<ArquivoHeaderBaixaGarretix> _repositorioArquivoHeaderBaixaGarretix;
        private readonly Repositorio<ArquivoRemessaGarretix> _repositorioArquivoRemessaGarretix;
        private readonly Repositorio<ArquivoHeaderRemessaGarretix> _repositorioArquivoHeaderRemessaGarretix;

        // Padrao REC
        private readonly Repositorio<ArquivoPadraoRecBaixa> _repositorioArquivoPadraoRecBaixa;
        private readonly Repositorio<ArquivoPadraoRecCessao> _repositorioArquivoPadraoRecCessao;
        private readonly Repositorio<ArquivoHeaderCessaoPadraoRec> _repositorioArquivoHeaderCessaoPadraoRec;
        private readonly Repositorio<ArquivoHeaderBaixaPadraoRec> _repositorioArquivoHeaderBaixaPadraoRec;

        // CNAB 500 Ralrotro
        private readonly Repositorio<ArquivoHeaderCnab500RemessaRalrotro> _repositorioArquivoHeaderCnab500RemessaRalrotro;
        private readonly Repositorio<ArquivoCnab500RemessaRalrotro> _repositorioArquivoCnab500RemessaRalrotro;

        // CNAB 900
        private readonly Repositorio<ArquivoHeaderCnab900Remessa> _repositorioArquivoHeaderCnab900Remessa;
        private readonly Repositorio<ArquivoCnab900Remessa> _repositorioArquivoCnab900Remessa;

        // Itau
        private readonly Repositorio<ArquivoHeaderRetornoItau> _repositorioArquivoHeaderRetornoItau;
        private readonly Repositorio<ArquivoRetornoItau> _repositorioArquivoRetornoItau;
        /// <summary>
        /// These are the Itau return-file repositories, kept apart from the Itau settlement
        /// repositories declared above.
        /// </summary>
        private readonly Repositorio<ArquivoRetornoItauTipoU> _repositorioArquivoRetornoItauTipoU;

        // Santander
        private readonly Repositorio<ArquivoHeaderRetornoSantander> _repositorioArquivoHeaderRetornoSantander;
        private readonly Repositorio<ArquivoRetornoSantander> _repositorioArquivoRetornoSantander;
        private readonly Repositorio<ArquivoRetornoSantanderTipoU> _repositorioArquivoRetornoSantanderTipoU;

        // Evrilin
        private readonly Repositorio<ArquivoHeaderRemessaEvrilin> _repositorioArquivoHeaderRemessaEvrilin;
        private readonly Repositorio<ArquivoRemessaEvrilin> _repositorioArquivoRemessaEvrilin;
        private readonly Repositorio<ArquivoHeaderBaixaEvrilin> _repositorioArquivoHeaderBaixaEvrilin;
        private readonly Repositorio<ArquivoBaixaEvrilin> _repositorioArquivoBaixaEvrilin;

        // Elvolix
        private readonly Repositorio<ArquivoHeaderRemessaElvolix> _repositorioArquivoHeaderElvolix;
        private readonly Repositorio<ArquivoRemessaElvolix> _repositorioArquivoElvolix;
        private readonly Repositorio<ArquivoRemessaElvolixTipoQ> _repositorioArquivoElvolixTipoQ;
        private readonly Repositorio<ArquivoRemessaElvolixTipoR> _repositorioArquivoElvolixTipoR;
        private readonly Repositorio<ArquivoRemessaElvolixTipoS> _repositorioArquivoElvolixTipoS;

        // CRDC
        private readonly Repositorio<RetornoCRDC> _repositorioRetornoCRDC;

        /// <summary>
        /// Read once per instance when the object is built; the same string goes both to the SATDao
        /// constructor and to each Executar call.
        /// </summary>
        private readonly string ConnectionStringSat = ConnectionStringHelper.GetAtlasRecConnectionString();

        /// <summary>
        /// Assigns each readonly repository field, which can only be set here or in an initializer,
        /// with a parameterless Repositorio&lt;T&gt;, so every ImportacaoNegocio gets its own set
        /// of repositories.
        /// </summary>
        public ImportacaoNegocio()
        {
            _repositorioHeaderRem = new Repositorio<HeaderRemessa>();
            _repositorioArquivoRem = new Repositorio<ArquivoRemessa>();
            _repositorioHeaderBaixa = new Repositorio<HeaderBaixa>();
            _repositorioArquivoBaixa = new Repositorio<ArquivoBaixa>();

            // Ralrotro
            _repositorioHeaderRemessaRalrotro = new Repositorio<ArquivoHeaderRemessaRalrotro>();
            _repositorioArquivoRemessaRalrotro = new Repositorio<ArquivoRemessaRalrotro>();
            _repositorioHeaderRetornoRalrotro = new Repositorio<ArquivoHeaderRetornoRalrotro>();
            _repositorioArquivoRetornoRalrotro = new Repositorio<ArquivoRetornoRalrotro>();
            _repositorioHeaderBaixaRalrotro = new Repositorio<ArquivoHeaderBaixaRalrotro>();
            _repositorioArquivoBaixaRalrotro = new Repositorio<ArquivoBaixaRalrotro>();
            _repositorioHeaderBaixaRetRalrotro = new Repositorio<ArquivoHeaderBaixaRetRalrotro>();
            _repositorioArquivoBaixaRetRalrotro = new Repositorio<ArquivoBaixaRetRalrotro>();
            _repositorioArquivoHeaderBaixaRetRalrotro = new Repositorio<ArquivoHeaderBaixaRetRalrotro>();

            // Norrevia
            _repositorioHeaderRemessaNorrevia = new Repositorio<ArquivoHeaderRemessaNorrevia>();
            _repositorioArquivoRemessaNorrevia = new Repositorio<ArquivoRemessaNorrevia>();
            _repositorioHeaderRetornoNorrevia = new Repositorio<ArquivoHeaderRetornoNorrevia>();
            _repositorioArquivoRetornoNorrevia = new Repositorio<ArquivoRetornoNorrevia>();
            _repositorioArquivoRemessaNorreviaL = new Repositorio<ArquivoRemessaNorreviaL>();
            _repositorioArquivoHeaderBaixaNorrevia = new Repositorio<ArquivoHeaderBaixaNorrevia>();
            _repositorioArquivoBaixaNorrevia = new Repositorio<ArquivoBaixaNorrevia>();

            // Banco do Brasil
            _repositorioBaixaBancoBrasil = new Repositorio<ArquivoBaixaBancoBrasil>();
            _repositorioHeaderBaixaBancoBrasil = new Repositorio<ArquivoHeaderBaixaBancoBrasil>();

            // Itau
            _repositorioBaixaItau = new Repositorio<ArquivoBaixaItau>();
            _repositorioHeaderBaixaItau = new Repositorio<ArquivoHeaderBaixaItau>();

            // Garretix
            _repositorioArquivoBaixaGarretix = new Repositorio<ArquivoBaixaGarretix>();
            _repositorioArquivoRemessaGarretix = new Repositorio<ArquivoRemessaGarretix>();
            _repositorioArquivoHeaderBaixaGarretix = new Repositorio<ArquivoHeaderBaixaGarretix>();
            _repositorioArquivoHeaderRemessaGarretix = new Repositorio<ArquivoHeaderRemessaGarretix>();

            // Padrao REC
            _repositorioArquivoPadraoRecBaixa = new Repositorio<ArquivoPadraoRecBaixa>();
            _repositorioArquivoPadraoRecCessao = new Repositorio<ArquivoPadraoRecCessao>();
            _repositorioArquivoHeaderBaixaPadraoRec = new Repositorio<ArquivoHeaderBaixaPadraoRec>();
            _repositorioArquivoHeaderCessaoPadraoRec = new Repositorio<ArquivoHeaderCessaoPadraoRec>();

            // Selveren
            _repositorioHeaderRemessaSelveren = new Repositorio<ArquivoHeaderRemessaSelveren>();
            _repositorioArquivoRemessaSelveren = new Repositorio<ArquivoRemessaSelveren>();
            _repositorioArquivoHeaderBaixaSelveren = new Repositorio<ArquivoHeaderBaixaSelveren>();
            _repositorioArquivoBaixaSelveren = new Repositorio<ArquivoBaixaSelveren>();

            // CNAB 500 Ralrotro
            _repositorioArquivoHeaderCnab500RemessaRalrotro = new Repositorio<ArquivoHeaderCnab500RemessaRalrotro>();
            _repositorioArquivoCnab500RemessaRalrotro = new Repositorio<ArquivoCnab500RemessaRalrotro>();

            // CNAB 900
            _repositorioArquivoHeaderCnab900Remessa = new Repositorio<ArquivoHeaderCnab900Remessa>();
            _repositorioArquivoCnab900Remessa = new Repositorio<ArquivoCnab900Remessa>();

            // Itau
            _repositorioArquivoHeaderRetornoItau = new Repositorio<ArquivoHeaderRetornoItau>();
            _repositorioArquivoRetornoItau = new Repositorio<ArquivoRetornoItau>();
            _repositorioArquivoRetornoItauTipoU = new Repositorio<ArquivoRetornoItauTipoU>();

            // Santander
            _repositorioArquivoHeaderRetornoSantander = new Repositorio<ArquivoHeaderRetornoSantander>();
            _repositorioArquivoRetornoSantander = new Repositorio<ArquivoRetornoSantander>();
            _repositorioArquivoRetornoSantanderTipoU = new Repositorio<ArquivoRetornoSantanderTipoU>();

            // Evrilin
            _repositorioArquivoHeaderRemessaEvrilin = new Repositorio<ArquivoHeaderRemessaEvrilin>();
            _repositorioArquivoRemessaEvrilin = new Repositorio<ArquivoRemessaEvrilin>();
            _repositorioArquivoHeaderBaixaEvrilin = new Repositorio<ArquivoHeaderBaixaEvrilin>();
            _repositorioArquivoBaixaEvrilin = new Repositorio<ArquivoBaixaEvrilin>();

            // Elvolix
            _repositorioArquivoHeaderElvolix = new Repositorio<ArquivoHeaderRemessaElvolix>();
            _repositorioArquivoElvolix = new Repositorio<ArquivoRemessaElvolix>();
            _repositorioArquivoElvolixTipoQ = new Repositorio<ArquivoRemessaElvolixTipoQ>();
            _repositorioArquivoElvolixTipoR = new Repositorio<ArquivoRemessaElvolixTipoR>();
            _repositorioArquivoElvolixTipoS = new Repositorio<ArquivoRemessaElvolixTipoS>();

            // CRDC
            _repositorioRetornoCRDC = new Repositorio<RetornoCRDC>();
        }

        #region Ralrotro

        #region Remessa

        #region Header

        /// <summary>
        /// Returns every header whose Guid equals guidHeader, or an empty list when none match.
        /// </summary>
        public List<ArquivoHeaderRemessaRalrotro> ListarHeaderRemessaRalrotro(Guid guidHeader)
        {
            return _repositorioHeaderRemessaRalrotro.Get(x => x.Guid == guidHeader).ToList();
        }

        public ArquivoHeaderRemessaRalrotro ListarHeaderRemessaRalrotroPorGuid(string guid)
        {
            // Guid.Parse throws on a null or malformed string, so a bad guid fails here before any
            // query runs.
            var guidFiltrado = Guid.Parse(guid);
            return _repositorioHeaderRemessaRalrotro.First(x => x.Guid == guidFiltrado);
        }

        public ArquivoHeaderRemessaRalrotro GetHeaderRemessaRalrotroById(int id)
        {
            return _repositorioHeaderRemessaRalrotro.First(a => a.Id == id);
        }

        public List<ArquivoHeaderRemessaRalrotro> GetHeaderRemessaRalrotroByCarteira(int id)
        {
            // Filters the result of GetTodos by carteira instead of passing the predicate to Get;
            // the parameter named id is compared with IdCarteira, not with the header Id.
            return _repositorioHeaderRemessaRalrotro.GetTodos().Where(a => a.IdCarteira == id).ToList();
        }

        public ArquivoHeaderRemessaRalrotro ListarHeaderRemessaRalrotroFiltroPor(System.Linq.Expressions.Expression<Func<ArquivoHeaderRemessaRalrotro, bool>> predicate)
        {
            // Returns the first header matching the caller's expression, or null when none match;
            // GetHeaderRemessaRalrotroPor below runs the same query.
            return _repositorioHeaderRemessaRalrotro.Get(predicate).FirstOrDefault();
        }

        public Guid CriarHeaderRemessaRalrotro(ArquivoHeaderRemessaRalrotro model)
        {
            // Any Guid already on the model is replaced, so the caller cannot choose it; the
            // returned value is the key later used by ListarHeaderRemessaRalrotroPorGuid and
            // ListarDetalhesRemessaRalrotroPorGuidHeader.
            model.Guid = Guid.NewGuid();
            _repositorioHeaderRemessaRalrotro.Adicionar(model, true);
            // The add is only written when Commit runs, so the Guid handed back refers to a saved
            // header unless Commit throws.
            _repositorioHeaderRemessaRalrotro.Commit();
            return model.Guid;
        }

        public bool AtualizarHeaderRemessaRalrotro(ArquivoHeaderRemessaRalrotro model)
        {
            _repositorioHeaderRemessaRalrotro.Atualizar(model);
            _repositorioHeaderRemessaRalrotro.Commit();
            // Always returns true; a failure in Atualizar or Commit reaches the caller as an
            // exception, not as false.
            return true;
        }

        public void DeletarHeaderRemessaRalrotro(int id)
        {
            using (var db = new SATDao(ConnectionStringSat))
            {
                // The int id is formatted into the statement, for example 42 gives "delete from
                // ArquivoHeaderRemessaRalrotro where Id = 42".
                var ssql = string.Format("delete from ArquivoHeaderRemessaRalrotro where Id = {0}", id);
                db.Executar(ssql, ConnectionStringSat);
            }

            // Runs after the header row has been deleted and the SATDao disposed, so if deleting
            // the details throws, the header is already gone.
            DeletarDetalhesRemessaRalrotroByIdHeader(id);
        }

        public ArquivoHeaderRemessaRalrotro GetHeaderRemessaRalrotroPor(System.Linq.Expressions.Expression<Func<ArquivoHeaderRemessaRalrotro, bool>> predicate)
        {
            // Same query as ListarHeaderRemessaRalrotroFiltroPor: the first match for the
            // expression, or null.
            return _repositorioHeaderRemessaRalrotro.Get(predicate).FirstOrDefault();
        }

        #endregion

        #region Detalhe

        public List<ArquivoRemessaRalrotro> ListarDetalhesRemessaRalrotroPorGuidHeader(string guid)
        {
            // Resolves the string guid to its header first, so a parse failure or a failed lookup
            // stops the call before details are read.
            var header = ListarHeaderRemessaRalrotroPorGuid(guid);
            return _repositorioArquivoRemessaRalrotro.Get(x => x.IdHeaderRemessa == header.Id).ToList();
        }

        public List<ArquivoRemessaRalrotro> ListarDetalhesRemessaRalrotroPorHeader(int idHeader)
        {
            return _repositorioArquivoRemessaRalrotro.Get(x => x.IdHeaderRemessa == idHeader).ToList();
        }

        /// <summary>
        /// Returns the IdHeaderRemessa of the first detail whose NumeroTermoCessao equals
        /// numeroTermo, or 0 when no detail has it.
        /// </summary>
        public int BuscarNumeroTermo(string numeroTermo)
        {
            // Runs the same filter twice, once to count and once to take the first row, so two
            // queries reach the repository when a match exists.
            if (_repositorioArquivoRemessaRalrotro.Get(x => x.NumeroTermoCessao == numeroTermo).Count() > 0)
                return _repositorioArquivoRemessaRalrotro.Get(x => x.NumeroTermoCessao == numeroTermo).FirstOrDefault().IdHeaderRemessa;
            return 0;
        }

        public List<ArquivoRemessaRalrotro> ListarDetalhesRemessaRalrotroFiltro(int idCarteira, DateTime data)
        {
            // Step one takes the Ids of headers for the carteira whose DataGravacaoArquivo equals
            // data exactly, so a data carrying a time of day matches only headers stored with that
            // same time.
            var headersCarteira = _repositorioHeaderRemessaRalrotro
                .Get(x => x.IdCarteira == idCarteira && x.DataGravacaoArquivo == data).ToList()
                .Select(x => x.Id);

            // Step two keeps the details whose IdHeaderRemessa is in that Id set; when no header
            // matched, the set is empty and so is the result.
            return _repositorioArquivoRemessaRalrotro.Get(x => headersCarteira.Contains(x.IdHeaderRemessa)).ToList();
        }

        /// <summary>
        /// Same two-step filter as ListarDetalhesRemessaRalrotroFiltro, applied to CNAB 900
        /// remittances, where details link to their header through IdHeader.
        /// </summary>
        public List<ArquivoCnab900Remessa> ListarDetalhesRemessa900Filtro(int idCarteira, DateTime data)
        {
            var headersCarteira = _repositorioArquivoHeaderCnab900Remessa
                .Get(x => x.IdCarteira == idCarteira && x.DataGravacaoArquivo == data).ToList()
                .Select(x => x.Id);

            return _repositorioArquivoCnab900Remessa.Get(x => headersCarteira.Contains(x.IdHeader)).ToList();
        }

        public ArquivoRemessaRalrotro ListarDetalhesRemessaRalrotroFiltroPor(System.Linq.Expressions.Expression<Func<ArquivoRemessaRalrotro, bool>> predicate)
        {
            // Returns the first detail matching the expression, or null when none match.
            return _repositorioArquivoRemessaRalrotro.Get(predicate).FirstOrDefault();
        }

        public ArquivoRemessaRalrotro ListarDetalhesRemessaRalrotroPorId(int id)
        {
            // Returns the detail with this Id, or null when there is none.
            return _repositorioArquivoRemessaRalrotro.Get(x => x.Id == id).FirstOrDefault();
        }

        /// <summary>
        /// Returns true when a detail under a header of idCarteira recorded on the date of
        /// dataAquisicao already has this document number and this payer registration number.
        /// </summary>
        public bool ConsultaExisteDocumentoRemessaRalrotro(string numeroDocumento, int idCarteira, string cpfCnpjSacado, DateTime dataAquisicao)
        {
            using (var db = new SATDao(ConnectionStringSat))
            {
                // A null numeroDocumento becomes an empty string; single quotes are doubled so the
                // value can sit inside a SQL string literal.
                var numeroDocumentoSeguro = (numeroDocumento ?? string.Empty).Replace("'", "''");
                // cpfCnpjSacado must not be null, as PadLeft is called on it directly; PadLeft
                // adds zeros up to 15 characters and never shortens a longer value, and the value
                // is not stripped of punctuation, so it should arrive as digits only.
                var cpfCnpjSacadoSeguro = cpfCnpjSacado.PadLeft(15, '0').Replace("'", "''");
                // Both document numbers are left-padded with zeros to 14 characters, so "123"
                // matches "00123"; REPLICATE gives NULL for a negative count, so a value over 14
                // characters makes the comparison fail. The stored payer number has '/', '-' and
                // '.' removed and is padded to 15, so "12.345.678/0001-90" becomes
                // "012345678000190" and matches the parameter "12345678000190". Only the yyyyMMdd
                // date part of dataAquisicao is used.
                var ssql =
                    " select top 1 *  from   ArquivoRemessaRalrotro A, ArquivoHeaderRemessaRalrotro H  where  REPLICATE('0',14 - len(NumeroDocumento)) + NumeroDocumento = REPLICATE('0',14 - len('"
                     + numeroDocumentoSeguro + "')) + '" + numeroDocumentoSeguro + "' and    H.IdCarteira = " + idCarteira +
                     " and    H.DataGravacaoArquivo = '" + dataAquisicao.ToString("yyyyMMdd") + "' and    A.IdHeaderRemessa = H.Id and    Replicate('0',15 - Len(Replace(Replace(Replace(A.NumeroInscricaoSacado,'/',''),'-',''),'.',''))) +        Replace(Replace(Replace(A.NumeroInscricaoSacado,'/',''),'-',''),'.','') = '" + cpfCnpjSacadoSeguro + "'";
                // The query asks for top 1, so a single row is enough to prove the document
                // exists.
                var registro = db.ConsultaFirstWithQueryParam<ArquivoRemessaRalrotro>(ssql);

                return registro != null;
            }
        }

        public void AtualizarDetalhesRemessaRalrotro(ArquivoRemessaRalrotro arquivoRemessaRalrotro)
        {
            try
            {
                // Atualizar only stages the change; Commit is what writes it.
                _repositorioArquivoRemessaRalrotro.Atualizar(arquivoRemessaRalrotro);
                _repositorioArquivoRemessaRalrotro.Commit();
            }
            catch (Exception)
            {
                // The bare throw rethrows the original exception with its stack trace unchanged,
                // so the method fails exactly as it would without the try block.
                throw;
            }
        }

        #endregion

        #endregion

        #endregion
    }
}
