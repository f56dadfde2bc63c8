/*
 * Business layer for sacados and their bank accounts, documents and representatives, built over
 * one generic repository per entity. Every write stamps what it must (a new Guid, a date), hands
 * the entity to its repository and calls Commit on that same repository right away, so each method
 * persists on its own. Failures are rethrown as a plain Exception whose message adds the operation
 * to the inner message. Deleting a sacado first clears its child rows through the per-sacado
 * delete methods. Two read methods strip CPF/CNPJ punctuation so the values can be compared as
 * plain digits.
 */
using ALROREN.Model;
using ALROREN.Model.Sacado;
using EvraTix.Repositorio;
using System;
using System.Collections.Generic;
using System.Linq;

namespace EvraTix
{
    /// <summary>
    /// Owns its repositories for its whole lifetime, so callers should dispose it (for example with
    /// using) once they are done.
    /// </summary>
    public class SacadoNegocio : IDisposable
    {
        private readonly Repositorio<SacadoModel> _repositorioSacado;
        private readonly Repositorio<ContaBancariaSacadoModel> _repositorioContaBancariaSacado;
        private readonly Repositorio<DocumentoSacadoModel> _repositorioDocumentoSacado;
        private readonly Repositorio<RepresentanteSacadoModel> _repositorioRepresentanteSacado;
        private readonly Repositorio<GrupoEconomicoCedente> _repositorioGrupoEconomico;
        private readonly Repositorio<CarteiraModel> _repositorioCarteira;


        /// <summary>
        /// Each instance creates its own repository objects, so two instances do not share pending
        /// changes or a Commit.
        /// </summary>
        public SacadoNegocio()
        {
            _repositorioSacado = new Repositorio<SacadoModel>();
            _repositorioContaBancariaSacado = new Repositorio<ContaBancariaSacadoModel>();
            _repositorioDocumentoSacado = new Repositorio<DocumentoSacadoModel>();
            _repositorioRepresentanteSacado = new Repositorio<RepresentanteSacadoModel>();
            _repositorioGrupoEconomico = new Repositorio<GrupoEconomicoCedente>();
            _repositorioCarteira = new Repositorio<CarteiraModel>();
        }

        /// <summary>
        /// Disposes the repositories this class created; the instance should not be used
        /// afterwards.
        /// </summary>
        public void Dispose()
        {
            _repositorioSacado.Dispose();
            _repositorioContaBancariaSacado.Dispose();
            _repositorioDocumentoSacado.Dispose();
            _repositorioRepresentanteSacado.Dispose();
            _repositorioCarteira.Dispose();
        }

        #region Sacado

        /// <summary>
        /// ToList materializes the rows now, so the caller gets a fixed list and not a query bound
        /// to the repository.
        /// </summary>
        public IEnumerable<SacadoModel> ConsultaTodos()
        {
            return _repositorioSacado.GetTodos().ToList();
        }

        /// <summary>
        /// Same list as ConsultaTodos, but each sacado also gets display text for its economic
        /// group ("Codigo - Nome") and the name of its carteira.
        /// </summary>
        public IEnumerable<SacadoModel> ConsultaTodosSacados()
        {
            var todos = _repositorioSacado.GetTodos().ToList();

            // Only sacados with a group id are looked up here; a group id with no matching row
            // leaves GrupoEconomico unchanged.
            foreach (var item in todos.Where(x => x.IdGrupoEconomico.HasValue))
            {
                var grupoEconomico = _repositorioGrupoEconomico.First(x => x.Id == item.IdGrupoEconomico.Value);

                if (grupoEconomico != null)
                    item.GrupoEconomico = grupoEconomico.Codigo + " - " + grupoEconomico.Nome;

                // A carteira id of 0 is skipped, just as a null id is, and no lookup is made.
                if (item.IdCarteira != null)
                {
                    if (item.IdCarteira != 0)
                        item.NmCarteira = _repositorioCarteira.First(x => x.Id == item.IdCarteira.Value)?.Nome;
                }
            }

            // This second pass covers sacados with a carteira but no economic group, which the
            // first loop never visits. For sacados with both, it sets the same name again.
            foreach (var item in todos.Where(x => x.IdCarteira.HasValue))
            {
                if (item.IdCarteira != 0)
                {
                    var carteira = _repositorioCarteira.First(x => x.Id == item.IdCarteira.Value);

                    if (carteira != null)
                        item.NmCarteira = carteira.Nome;
                }
            }

            return todos;
        }
        /// <summary>
        /// Status 2 is the value AprovarSacado writes, so this returns the CPF/CNPJ of approved
        /// sacados with dots, slashes and hyphens removed, e.g. "12.345.678/0001-90" becomes
        /// "12345678000190".
        /// </summary>
        public IEnumerable<string> ConsultaCpfCnpjSacadosAprovados()
        {
            var todos = _repositorioSacado.GetTodos().ToList();

            // Distinct runs after the punctuation is removed, so the same number stored with and
            // without formatting comes back once. The query is deferred, but it runs over the list
            // already loaded.
            var listAux = todos.Where(x => x.Status == 2)
                .Select(x => x.CpfCnpj.Replace(".", "").Replace("/", "").Replace("-", ""))
                .Distinct();
            return listAux;
        }

        /// <summary>
        /// Guid.Parse throws on a null or malformed id before the repository is queried.
        /// </summary>
        public SacadoModel ConsultaSacadoPorId(string guid)
        {
            var guidFiltro = Guid.Parse(guid);
            return _repositorioSacado.First(x => x.Guid == guidFiltro);
        }

        /// <summary>
        /// Passes a caller-built expression straight to the repository; what it returns when
        /// nothing matches is up to First.
        /// </summary>
        public SacadoModel ListarPrimeiroPor(System.Linq.Expressions.Expression<Func<SacadoModel, bool>> predicate)
        {
            return _repositorioSacado.First(predicate);
        }

        /// <summary>
        /// The Guid is assigned here, so any Guid already set on the model is replaced. The same
        /// object is returned with the new Guid filled in.
        /// </summary>
        public SacadoModel CriarSacado(SacadoModel model)
        {
            try
            {
                model.Guid = Guid.NewGuid();
                _repositorioSacado.Adicionar(model, true);
                _repositorioSacado.Commit();
                return model;
            }
            catch (Exception ex)
            {
                // Only the inner message is kept in the new exception, not the inner exception or
                // its stack trace.
                throw new Exception("Erro ao criar o Sacado, erro: " + ex.Message);
            }

        }
        /// <summary>
        /// All sacados are added first and a single Commit saves the batch. Unlike the other
        /// methods, the original exception is kept as InnerException.
        /// </summary>
        public void CriarSacados(List<SacadoModel> sacados)
        {
            try
            {
                foreach (var item in sacados)
                {
                    item.Guid = Guid.NewGuid();
                    _repositorioSacado.Adicionar(item, true);
                }
                _repositorioSacado.Commit();
            }
            catch (Exception ex)
            {

                throw new Exception("Erro ao criar o Sacado", ex);
            }

        }

        /// <summary>
        /// DataAlteracao is set to local time before saving. The other update methods in this class
        /// set no date.
        /// </summary>
        public SacadoModel AtualizarSacado(SacadoModel model)
        {
            try
            {
                model.DataAlteracao = DateTime.Now;
                _repositorioSacado.Atualizar(model);
                _repositorioSacado.Commit();
                return model;
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao atualizar o Sacado, erro: " + ex.Message);
            }
        }

        /// <summary>
        /// Documents, representatives and bank accounts are deleted before the sacado row, so no
        /// child row is left pointing at a removed sacado. Each of those calls commits on its own,
        /// so if a later step fails, the earlier deletions have already been committed.
        /// </summary>
        public void DeletarSacado(string guid)
        {
            try
            {
                DeletarDocumentosPorIdSacado(guid);
                DeletarRepresentantePorIdSacado(guid);
                DeletarContaCorrentePorIdSacado(guid);
                // Matches on the Guid's text form, so guid must be written the same way
                // Guid.ToString formats it (lowercase, hyphenated).
                _repositorioSacado.Deletar(x => x.Guid.ToString() == guid);
                _repositorioSacado.Commit();
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao excluir o Sacado, erro: " + ex.Message);
            }

        }

        #endregion

        #region Conta bancaria

        /// <summary>
        /// Compares SacadoId as text and does no parsing, so a malformed id is not rejected here
        /// the way ConsultaDocumentoPorIdSacado rejects it.
        /// </summary>
        public IEnumerable<ContaBancariaSacadoModel> ConsultaContasPorIdSacado(string idSacado)
        {
            return _repositorioContaBancariaSacado.Get(x => x.SacadoId.ToString() == idSacado);
        }

        /// <summary>
        /// Parses the id first, so a malformed string throws instead of returning no match.
        /// </summary>
        public ContaBancariaSacadoModel ConsultaContaBancariaPorId(string id)
        {
            var guidFiltrar = Guid.Parse(id);
            return _repositorioContaBancariaSacado.First(x => x.Guid == guidFiltrar);
        }

        /// <summary>
        /// A new Guid is always assigned, so passing an existing account creates another row with a
        /// new identity.
        /// </summary>
        public ContaBancariaSacadoModel CriarContaBancaria(ContaBancariaSacadoModel model)
        {
            try
            {
                model.Guid = Guid.NewGuid();
                _repositorioContaBancariaSacado.Adicionar(model, true);
                _repositorioContaBancariaSacado.Commit();
                return model;
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao criar a Conta Bancária, erro: " + ex.Message);
            }

        }

        /// <summary>
        /// Each item goes through CriarContaBancaria and commits on its own. If one fails, the loop
        /// stops and the accounts before it stay saved.
        /// </summary>
        public void CriarContaBancariaLista(IEnumerable<ContaBancariaSacadoModel> model)
        {
            foreach (var item in model)
            {
                CriarContaBancaria(item);
            }
        }
        /// <summary>
        /// The model is saved as given, with no date stamp and no check that it exists.
        /// </summary>
        public ContaBancariaSacadoModel AtualizarContaBancaria(ContaBancariaSacadoModel model)
        {
            try
            {
                _repositorioContaBancariaSacado.Atualizar(model);
                _repositorioContaBancariaSacado.Commit();
                return model;
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao atualizar a Conta Bancária, erro: " + ex.Message);
            }
        }

        /// <summary>
        /// Deletes every account whose Guid text equals guid. If none match, nothing is removed.
        /// </summary>
        public void DeletarContaBancaria(string guid)
        {
            try
            {
                _repositorioContaBancariaSacado.Deletar(x => x.Guid.ToString() == guid);
                _repositorioContaBancariaSacado.Commit();
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao excluir a Conta Bancária, erro: " + ex.Message);
            }

        }
        /// <summary>
        /// Called by DeletarSacado with the sacado's Guid text; it removes all of that sacado's
        /// accounts in one Commit.
        /// </summary>
        public void DeletarContaCorrentePorIdSacado(string idSacado)
        {
            try
            {
                _repositorioContaBancariaSacado.Deletar(x => x.SacadoId.ToString() == idSacado);
                _repositorioContaBancariaSacado.Commit();
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao excluir a Conta Corrente, erro: " + ex.Message);
            }

        }
        #endregion

        #region Documento

        /// <summary>
        /// Parses the sacado id, so a malformed string throws. The document lookup by id below
        /// compares text instead.
        /// </summary>
        public IEnumerable<DocumentoSacadoModel> ConsultaDocumentoPorIdSacado(string idSacado)
        {
            var guidFiltrar = Guid.Parse(idSacado);
            return _repositorioDocumentoSacado.Get(x => x.SacadoId == guidFiltrar);
        }

        public DocumentoSacadoModel ConsultaDocumentosPorId(string id)
        {
            return _repositorioDocumentoSacado.First(x => x.Guid.ToString() == id);
        }

        /// <summary>
        /// Besides the new Guid, DataInclusao is set to the current local time, overwriting any
        /// value the caller supplied.
        /// </summary>
        public DocumentoSacadoModel CriarDocumentoSacado(DocumentoSacadoModel model)
        {
            try
            {
                model.Guid = Guid.NewGuid();
                model.DataInclusao = DateTime.Now;
                _repositorioDocumentoSacado.Adicionar(model, true);
                _repositorioDocumentoSacado.Commit();
                return model;
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao criar o Documento, erro: " + ex.Message);
            }

        }

        /// <summary>
        /// Saves the model as given and leaves DataInclusao as the caller passed it.
        /// </summary>
        public DocumentoSacadoModel AtualizarDocumentoSacado(DocumentoSacadoModel model)
        {
            try
            {
                _repositorioDocumentoSacado.Atualizar(model);
                _repositorioDocumentoSacado.Commit();
                return model;
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao atualizar o Documento, erro: " + ex.Message);
            }
        }

        public void DeletarDocumentoSacado(string guid)
        {
            try
            {
                _repositorioDocumentoSacado.Deletar(x => x.Guid.ToString() == guid);
                _repositorioDocumentoSacado.Commit();
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao excluir o Documento, erro: " + ex.Message);
            }

        }

        /// <summary>
        /// First step of DeletarSacado; it removes all of the sacado's documents and commits before
        /// representatives are touched.
        /// </summary>
        public void DeletarDocumentosPorIdSacado(string idSacado)
        {
            try
            {
                _repositorioDocumentoSacado.Deletar(x => x.SacadoId.ToString() == idSacado);
                _repositorioDocumentoSacado.Commit();
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao excluir o Documento, erro: " + ex.Message);
            }

        }
        #endregion

        #region Representante

        /// <summary>
        /// Parses the sacado id up front, so a malformed string throws FormatException.
        /// </summary>
        public IEnumerable<RepresentanteSacadoModel> ConsultaRepresentantesPorIdSacado(string idSacado)
        {
            var guidFiltrar = Guid.Parse(idSacado);
            return _repositorioRepresentanteSacado.Get(x => x.SacadoId == guidFiltrar);
        }

        public RepresentanteSacadoModel ConsultaRepresentantesPorId(string id)
        {
            return _repositorioRepresentanteSacado.First(x => x.Guid.ToString() == id);
        }

        /// <summary>
        /// Assigns a fresh Guid on every call, replacing any Guid already on the model.
        /// </summary>
        public RepresentanteSacadoModel CriarRepresentante(RepresentanteSacadoModel model)
        {
            try
            {
                model.Guid = Guid.NewGuid();
                _repositorioRepresentanteSacado.Adicionar(model, true);
                _repositorioRepresentanteSacado.Commit();
                return model;
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao criar o Representante, erro: " + ex.Message);
            }

        }

        /// <summary>
        /// Commits one representative at a time, so a failure partway leaves the earlier ones
        /// saved.
        /// </summary>
        public void CriarRepresentanteLista(IEnumerable<RepresentanteSacadoModel> model)
        {
            foreach (var item in model)
            {
                CriarRepresentante(item);
            }
        }

        public RepresentanteSacadoModel AtualizarRepresentante(RepresentanteSacadoModel model)
        {
            try
            {
                _repositorioRepresentanteSacado.Atualizar(model);
                _repositorioRepresentanteSacado.Commit();
                return model;
            }
            catch (Exception ex)
            {

                throw new Exception("Erro ao atualizar o Representante, erro: " + ex.Message);
            }
        }

        public void DeletarRepresentante(string guid)
        {
            try
            {
                _repositorioRepresentanteSacado.Deletar(x => x.Guid.ToString() == guid);
                _repositorioRepresentanteSacado.Commit();
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao excluir o Representante, erro: " + ex.Message);
            }

        }
        /// <summary>
        /// Second step of DeletarSacado, run after the documents and before the bank accounts.
        /// </summary>
        public void DeletarRepresentantePorIdSacado(string idSacado)
        {
            try
            {
                _repositorioRepresentanteSacado.Deletar(x => x.SacadoId.ToString() == idSacado);
                _repositorioRepresentanteSacado.Commit();
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao excluir o Representante, erro: " + ex.Message);
            }

        }
        #endregion

        #region Status

        /// <summary>
        /// Loads every sacado, then keeps those whose Id is in selectedItems. Ids with no matching
        /// sacado are ignored, and an empty list updates nothing.
        /// </summary>
        public bool AprovarSacado(List<int> selectedItems)
        {
            try
            {
                var listAux = ConsultaTodos().Where(a => selectedItems.Contains(a.Id)).ToList();

                // Status 2 is the value ConsultaCpfCnpjSacadosAprovados filters on.
                listAux.ForEach(a => { a.Status = 2; });

                // All selected sacados are saved with one Commit. The method returns true on
                // success and otherwise throws, so it never returns false.
                _repositorioSacado.AtualizarLista(listAux);
                _repositorioSacado.Commit();

                return true;

            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao atualizar o Cedente, erro: " + ex.Message);
            }
        }

        #endregion

        /// <summary>
        /// Sacados (CPF/CNPJ só com dígitos) e a espécie de título proibida para cada um, da tabela
        /// SacadoEspecieProibida.
        /// </summary>
        public IEnumerable<DadosSacadoEspecieDTO> ConsultaCpfCnpjEspeciesProibidas()
        {
            // The DAO is disposed at the end of the using block. ToList below runs before that, so
            // the result does not depend on the open DAO.
            using (var dao = new Dados.SATDao(Helpers.ConnectionStringHelper.GetAtlasRecConnectionString()))
            {
                // A null result from the DAO is treated as an empty list.
                var lista = dao.ConsultaWithQueryParam<DadosSacadoEspecieDTO>("select CpfCnpj, Especie from SacadoEspecieProibida") ?? new List<DadosSacadoEspecieDTO>();
                // Rows without CpfCnpj are dropped. The rest get the same punctuation stripping as
                // the approved list, plus Trim, so " 123.456.789-09" becomes "12345678909".
                return lista.Where(x => x.CpfCnpj != null)
                            .Select(x => new DadosSacadoEspecieDTO { CpfCnpj = x.CpfCnpj.Replace(".", "").Replace("/", "").Replace("-", "").Trim(), Especie = x.Especie })
                            .ToList();
            }
        }
    }
}
