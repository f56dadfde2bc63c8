/*
 * Business layer over participant records and three kinds of child records (bank accounts,
 * documents, representatives), with read-only lookups into economic groups and portfolios. The
 * child records point back to a participant through its Guid, which is why the participant delete
 * passes the same string to the three child delete methods. Create methods stamp a fresh Guid on
 * the caller's own model object, commit at once and return that same instance. Write methods
 * rethrow failures as a plain Exception carrying only the original message, with no inner
 * exception. Listing methods join group and portfolio names in memory onto loaded participants.
 */
using ALROREN.Model;
using ALROREN.Model.DemaisParticipantes;
using System;
using Atlas.Rec.Utils.Utils;
using System.Collections.Generic;
using System.Linq;
using EvraTix.Repositorio;

namespace EvraTix
{
    public class DemaisParticipantesNegocio : IDisposable
    {
        /// <summary>
        /// The constructor builds each repository itself; none is passed in from outside.
        /// </summary>
        private readonly Repositorio<DemaisParticipantesModel> _repositorioDemaisParticipantes;
        private readonly Repositorio<ContaBancariaDemaisParticipantesModel> _repositorioContaBancariaDemaisParticipantes;
        private readonly Repositorio<DocumentoDemaisParticipantesModel> _repositorioDocumentoDemaisParticipantes;
        private readonly Repositorio<RepresentanteDemaisParticipantesModel> _repositorioRepresentanteDemaisParticipantes;
        private readonly Repositorio<GrupoEconomicoCedente> _repositorioGrupoEconomico;
        private readonly Repositorio<CarteiraModel> _repositorioCarteira;


        public DemaisParticipantesNegocio()
        {
            _repositorioDemaisParticipantes = new Repositorio<DemaisParticipantesModel>();
            _repositorioContaBancariaDemaisParticipantes = new Repositorio<ContaBancariaDemaisParticipantesModel>();
            _repositorioDocumentoDemaisParticipantes = new Repositorio<DocumentoDemaisParticipantesModel>();
            _repositorioRepresentanteDemaisParticipantes = new Repositorio<RepresentanteDemaisParticipantesModel>();
            _repositorioGrupoEconomico = new Repositorio<GrupoEconomicoCedente>();
            _repositorioCarteira = new Repositorio<CarteiraModel>();
        }

        /// <summary>
        /// Calls Dispose on the participant, account, document, representative and portfolio
        /// repositories.
        /// </summary>
        public void Dispose()
        {
            _repositorioDemaisParticipantes.Dispose();
            _repositorioContaBancariaDemaisParticipantes.Dispose();
            _repositorioDocumentoDemaisParticipantes.Dispose();
            _repositorioRepresentanteDemaisParticipantes.Dispose();
            _repositorioCarteira.Dispose();
        }

        public IEnumerable<DemaisParticipantesModel> ConsultaTodos()
        {
            return _repositorioDemaisParticipantes.GetTodos().ToList();
        }

        public IEnumerable<DemaisParticipantesModel> ConsultaTodosOriginadores()
        {
            // Filters on the integer stored in TipoParticipante, so the enum value cast here must
            // match the stored code.
            return _repositorioDemaisParticipantes.Get(x => x.TipoParticipante == (int)TipoParticipanteEnum.Originador).ToList();
        }
        /// <summary>
        /// Loads every participant, every economic group and every portfolio into lists, then fills
        /// the display fields in memory. A linked group becomes "Codigo - Nome": a group with
        /// Codigo 12 and Nome "Alfa" gives "12 - Alfa". A participant whose group or portfolio id
        /// has no match keeps its display field unchanged.
        /// </summary>
        public IEnumerable<DemaisParticipantesModel> ConsultaTodosDemaisParticipantess()
        {
            var listaDemaisParticipantes = _repositorioDemaisParticipantes.GetTodos().ToList();
            var listaGrupoEconomico = _repositorioGrupoEconomico.GetTodos().ToList();

            foreach (var item in listaDemaisParticipantes.Where(x => x.IdGrupoEconomico != null))
            {
                var grupoEconomico = listaGrupoEconomico.FirstOrDefault(x => x.Id == item.IdGrupoEconomico);
                if (grupoEconomico != null)
                    item.GrupoEconomico = grupoEconomico.Codigo + " - " + grupoEconomico.Nome;
            }

            var listaCarteira = _repositorioCarteira.GetTodos().ToList();

            // IdCarteira 0 counts as no portfolio, the same as null, so those rows get no
            // portfolio name.
            foreach (var item in listaDemaisParticipantes.Where(x => x.IdCarteira != null && x.IdCarteira != 0))
            {
                var carteira = listaCarteira.FirstOrDefault(x => x.Id == item.IdCarteira);
                if (carteira != null)
                    item.NmCarteira = carteira.Nome;
            }

            return listaDemaisParticipantes;
        }

        /// <summary>
        /// Loads all participants and filters to approved ones in memory. Each result is a new
        /// model holding only the cleaned CpfCnpj and LimiteCredito, so the other fields are left
        /// at their defaults. Select and Distinct are deferred and run when the caller enumerates
        /// the result.
        /// </summary>
        public IEnumerable<DemaisParticipantesModel> ConsultaCpfCnpjDemaisParticipantessAprovados()
        {
            var lista = _repositorioDemaisParticipantes.GetTodos().ToList();
            return lista.Where(x => x.Status == (int)StatusEnum.Aprovado).Select(x => new DemaisParticipantesModel
            {
                CpfCnpj = x.CpfCnpj.LimparCnpj(),
                LimiteCredito = x.LimiteCredito
            }).Distinct();
        }

        /// <summary>
        /// A null id returns null without touching the repository.
        /// </summary>
        public DemaisParticipantesModel ConsultaDemaisParticipantesPorId(int? id)
        {
            if (id == null) return null;

            return _repositorioDemaisParticipantes.First(x => x.Id == id);
        }

        /// <summary>
        /// Guid.Parse throws on a null or malformed string before any query runs.
        /// </summary>
        public DemaisParticipantesModel ConsultaDemaisParticipantesPorGuid(string guid)
        {
            Guid guidFiltro = Guid.Parse(guid);
            var dados = _repositorioDemaisParticipantes.First(x => x.Guid == guidFiltro);

            // NmCarteira ends up set from the portfolio whenever IdCarteira is neither null nor 0,
            // whether or not a group is linked. When a group is linked, the portfolio is read once
            // inside this block and again below.
            if (dados.IdGrupoEconomico != null)
            {
                var grupoEconomico = _repositorioGrupoEconomico.First(x => x.Id == dados.IdGrupoEconomico);
                if (grupoEconomico != null)
                    dados.GrupoEconomico = grupoEconomico.Codigo + " - " + grupoEconomico.Nome;
                if (dados.IdCarteira != null && dados.IdCarteira != 0)
                    dados.NmCarteira = _repositorioCarteira.First(x => x.Id == dados.IdCarteira).Nome;
            }

            // Without a portfolio the record returns here with only the group label filled in, if
            // any.
            if (dados.IdCarteira == null || dados.IdCarteira == 0)
                return dados;

            var carteira = _repositorioCarteira.First(x => x.Id == dados.IdCarteira);
            if (carteira != null)
                dados.NmCarteira = carteira.Nome;

            return dados;
        }

        /// <summary>
        /// Passes the caller's expression straight to the repository, with no enrichment of group
        /// or portfolio names.
        /// </summary>
        public DemaisParticipantesModel ListarPrimeiroPor(System.Linq.Expressions.Expression<Func<DemaisParticipantesModel, bool>> predicate)
        {
            return _repositorioDemaisParticipantes.First(predicate);
        }

        /// <summary>
        /// Any Guid already on the model is overwritten. The caller gets back the same object, now
        /// carrying the new Guid.
        /// </summary>
        public DemaisParticipantesModel CriarDemaisParticipantes(DemaisParticipantesModel model)
        {
            try
            {
                model.Guid = Guid.NewGuid();
                _repositorioDemaisParticipantes.Adicionar(model, true);
                _repositorioDemaisParticipantes.Commit();


                return model;
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao criar o DemaisParticipantes, erro: " + ex.Message);
            }
        }

        public DemaisParticipantesModel AtualizarDemaisParticipantes(DemaisParticipantesModel model)
        {
            try
            {
                // DataAlteracao takes local time from DateTime.Now before the update is sent, so
                // the returned model shows the stamped value.
                model.DataAlteracao = DateTime.Now;
                _repositorioDemaisParticipantes.Atualizar(model);
                _repositorioDemaisParticipantes.Commit();


                return model;
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao atualizar o DemaisParticipantes, erro: " + ex.Message);
            }
        }

        /// <summary>
        /// The guid must be the participant's Guid string. Documents, representatives and accounts
        /// are matched on DemaisParticipantesId against it and removed first, then the participant
        /// itself. Each step commits on its own, so if a later step throws, the earlier deletions
        /// have already gone through their own Commit.
        /// </summary>
        public void DeletarDemaisParticipantes(string guid)
        {
            try
            {
                DeletarDocumentosPorIdDemaisParticipantes(guid);
                DeletarRepresentantePorIdDemaisParticipantes(guid);
                DeletarContaCorrentePorIdDemaisParticipantes(guid);

                // Matches by comparing the participant's Guid rendered as text with the argument,
                // so the string must have the same form that Guid.ToString produces.
                _repositorioDemaisParticipantes.Deletar(x => x.Guid.ToString() == guid);
                _repositorioDemaisParticipantes.Commit();
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao excluir o DemaisParticipantes, erro: " + ex.Message);
            }
        }
        #region Consultor
        /// <summary>
        /// The filter on approved status and consultant type goes to the repository. The projection
        /// keeps only Id, Nome and the cleaned CpfCnpj.
        /// </summary>
        public IEnumerable<DemaisParticipantesModel> ConsultaConsultor()
        {
            var lista = _repositorioDemaisParticipantes.Get(x => x.Status == (int)StatusEnum.Aprovado && x.TipoParticipante == (int)TipoParticipanteEnum.Consultor).ToList();
            return lista.Select(x => new DemaisParticipantesModel
            {
                CpfCnpj = x.CpfCnpj.LimparCnpj(),
                Id = x.Id,
                Nome = x.Nome
            }).Distinct();
        }
        #endregion

        #region Conta

        /// <summary>
        /// Matches accounts whose DemaisParticipantesId, rendered as text, equals the argument.
        /// This is the participant's Guid string, as passed in by DeletarDemaisParticipantes.
        /// </summary>
        public IEnumerable<ContaBancariaDemaisParticipantesModel> ConsultaContasPorIdDemaisParticipantes(string idDemaisParticipantes)
        {
            return _repositorioContaBancariaDemaisParticipantes.Get(x => x.DemaisParticipantesId.ToString() == idDemaisParticipantes).ToList();
        }

        /// <summary>
        /// Picks the first account of the participant with ContaPrincipal set. Any other accounts
        /// flagged as principal are not returned.
        /// </summary>
        public ContaBancariaDemaisParticipantesModel ConsultaContasPorIdDemaisParticipantesPrincipal(string idDemaisParticipantes)
        {
            return _repositorioContaBancariaDemaisParticipantes.First(x => x.DemaisParticipantesId.ToString() == idDemaisParticipantes && x.ContaPrincipal);
        }

        /// <summary>
        /// This overload reads the string as the account's Guid, not its numeric Id. Guid.Parse
        /// throws on bad input.
        /// </summary>
        public ContaBancariaDemaisParticipantesModel ConsultaContaBancariaPorId(string id)
        {
            Guid guidFiltrar = Guid.Parse(id);
            return _repositorioContaBancariaDemaisParticipantes.First(x => x.Guid == guidFiltrar);
        }

        /// <summary>
        /// This overload looks up by the numeric primary key instead.
        /// </summary>
        public ContaBancariaDemaisParticipantesModel ConsultaContaBancariaPorId(int id)
        {
            return _repositorioContaBancariaDemaisParticipantes.First(x => x.Id == id);
        }

        /// <summary>
        /// Overwrites any Guid on the model with a new one and commits this single account
        /// immediately.
        /// </summary>
        public ContaBancariaDemaisParticipantesModel CriarContaBancaria(ContaBancariaDemaisParticipantesModel model)
        {
            try
            {
                model.Guid = Guid.NewGuid();
                _repositorioContaBancariaDemaisParticipantes.Adicionar(model, true);
                _repositorioContaBancariaDemaisParticipantes.Commit();


                return model;
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao criar a Conta Bancária, erro: " + ex.Message);
            }
        }

        /// <summary>
        /// Creates the accounts one by one through CriarContaBancaria, each with its own Commit. If
        /// an item fails, the items before it have already been committed and the loop stops there.
        /// A null sequence throws at the foreach.
        /// </summary>
        public void CriarContaBancariaLista(IEnumerable<ContaBancariaDemaisParticipantesModel> model)
        {
            foreach (var item in model)
            {
                CriarContaBancaria(item);
            }
        }

        /// <summary>
        /// Unlike the participant update, this stamps no change date.
        /// </summary>
        public ContaBancariaDemaisParticipantesModel AtualizarContaBancaria(ContaBancariaDemaisParticipantesModel model)
        {
            try
            {
                _repositorioContaBancariaDemaisParticipantes.Atualizar(model);
                _repositorioContaBancariaDemaisParticipantes.Commit();

                return model;
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao atualizar a Conta Bancária, erro: " + ex.Message);
            }
        }

        public void DeletarContaBancaria(string guid)
        {
            try
            {
                _repositorioContaBancariaDemaisParticipantes.Deletar(x => x.Guid.ToString() == guid);
                _repositorioContaBancariaDemaisParticipantes.Commit();
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao excluir a Conta Bancária, erro: " + ex.Message);
            }
        }

        /// <summary>
        /// Removes every account of one participant, matched on its Guid string;
        /// DeletarDemaisParticipantes calls it as its third step.
        /// </summary>
        public void DeletarContaCorrentePorIdDemaisParticipantes(string idDemaisParticipantes)
        {
            try
            {
                _repositorioContaBancariaDemaisParticipantes.Deletar(x => x.DemaisParticipantesId.ToString() == idDemaisParticipantes);
                _repositorioContaBancariaDemaisParticipantes.Commit();
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao excluir a Conta Corrente, erro: " + ex.Message);
            }
        }
        #endregion

        #region Documentos
        /// <summary>
        /// Returns what GetTodos gives back, without a ToList, so when the rows are read depends on
        /// the repository.
        /// </summary>
        public IEnumerable<DocumentoDemaisParticipantesModel> ListarTodosDocumentosDemaisParticipantes()
        {
            return _repositorioDocumentoDemaisParticipantes.GetTodos();
        }

        /// <summary>
        /// The argument is parsed to a Guid and compared as a Guid. A malformed string throws here,
        /// whereas the delete by participant compares strings.
        /// </summary>
        public IEnumerable<DocumentoDemaisParticipantesModel> ConsultaDocumentoPorIdDemaisParticipantes(string idDemaisParticipantes)
        {
            Guid guidFiltrar = Guid.Parse(idDemaisParticipantes);
            return _repositorioDocumentoDemaisParticipantes.Get(x => x.DemaisParticipantesId == guidFiltrar);
        }

        public DocumentoDemaisParticipantesModel ConsultaDocumentosPorGuid(string guid)
        {
            return _repositorioDocumentoDemaisParticipantes.First(x => x.Guid.ToString() == guid);
        }

        /// <summary>
        /// Sets both a new Guid and DataInclusao (local time) before adding, so both are visible on
        /// the returned model.
        /// </summary>
        public DocumentoDemaisParticipantesModel CriarDocumentoDemaisParticipantes(DocumentoDemaisParticipantesModel model)
        {
            try
            {
                model.Guid = Guid.NewGuid();
                model.DataInclusao = DateTime.Now;
                _repositorioDocumentoDemaisParticipantes.Adicionar(model, true);
                _repositorioDocumentoDemaisParticipantes.Commit();


                return model;
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao criar o Documento, erro: " + ex.Message);
            }
        }

        public DocumentoDemaisParticipantesModel AtualizarDocumentoDemaisParticipantes(DocumentoDemaisParticipantesModel model)
        {
            try
            {
                _repositorioDocumentoDemaisParticipantes.Atualizar(model);
                _repositorioDocumentoDemaisParticipantes.Commit();


                return model;
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao atualizar o Documento, erro: " + ex.Message);
            }
        }


        public void DeletarDocumentoDemaisParticipantes(string guid)
        {
            try
            {
                _repositorioDocumentoDemaisParticipantes.Deletar(x => x.Guid.ToString() == guid);
                _repositorioDocumentoDemaisParticipantes.Commit();
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao excluir o Documento, erro: " + ex.Message);
            }
        }

        /// <summary>
        /// Removes every document of one participant; used as the first step of
        /// DeletarDemaisParticipantes.
        /// </summary>
        public void DeletarDocumentosPorIdDemaisParticipantes(string idDemaisParticipantes)
        {
            try
            {
                _repositorioDocumentoDemaisParticipantes.Deletar(x => x.DemaisParticipantesId.ToString() == idDemaisParticipantes);
                _repositorioDocumentoDemaisParticipantes.Commit();
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao excluir o Documento, erro: " + ex.Message);
            }
        }

        #endregion

        #region Representantes
        /// <summary>
        /// As with documents, the participant id must parse as a Guid or Guid.Parse throws.
        /// </summary>
        public IEnumerable<RepresentanteDemaisParticipantesModel> ConsultaRepresentantesPorIdDemaisParticipantes(string idDemaisParticipantes)
        {
            Guid guidFiltrar = Guid.Parse(idDemaisParticipantes);
            return _repositorioRepresentanteDemaisParticipantes.Get(x => x.DemaisParticipantesId == guidFiltrar);
        }

        public RepresentanteDemaisParticipantesModel ConsultaRepresentantesPorGuid(string guid)
        {
            return _repositorioRepresentanteDemaisParticipantes.First(x => x.Guid.ToString() == guid);
        }

        public IEnumerable<RepresentanteDemaisParticipantesModel> ConsultaRepresentantesListarTodos()
        {
            return _repositorioRepresentanteDemaisParticipantes.GetTodos();
        }

        /// <summary>
        /// Same pattern as the other creates: a fresh Guid, an immediate Commit, and the caller's
        /// instance is returned.
        /// </summary>
        public RepresentanteDemaisParticipantesModel CriarRepresentante(RepresentanteDemaisParticipantesModel model)
        {
            try
            {
                model.Guid = Guid.NewGuid();
                _repositorioRepresentanteDemaisParticipantes.Adicionar(model, true);
                _repositorioRepresentanteDemaisParticipantes.Commit();


                return model;
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao criar o Representante, erro: " + ex.Message);
            }
        }

        /// <summary>
        /// One Commit per representative through CriarRepresentante. A failing item leaves the
        /// earlier ones already created and skips the rest.
        /// </summary>
        public void CriarRepresentanteLista(IEnumerable<RepresentanteDemaisParticipantesModel> model)
        {
            foreach (var item in model)
            {
                CriarRepresentante(item);
            }
        }

        public RepresentanteDemaisParticipantesModel AtualizarRepresentante(RepresentanteDemaisParticipantesModel model)
        {
            try
            {
                _repositorioRepresentanteDemaisParticipantes.Atualizar(model);
                _repositorioRepresentanteDemaisParticipantes.Commit();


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
                _repositorioRepresentanteDemaisParticipantes.Deletar(x => x.Guid.ToString() == guid);
                _repositorioRepresentanteDemaisParticipantes.Commit();
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao excluir o Representante, erro: " + ex.Message);
            }
        }
        /// <summary>
        /// Second step of DeletarDemaisParticipantes; matches representatives on the participant's
        /// Guid string.
        /// </summary>
        public void DeletarRepresentantePorIdDemaisParticipantes(string idDemaisParticipantes)
        {
            try
            {
                _repositorioRepresentanteDemaisParticipantes.Deletar(x => x.DemaisParticipantesId.ToString() == idDemaisParticipantes);
                _repositorioRepresentanteDemaisParticipantes.Commit();
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao excluir o Representante, erro: " + ex.Message);
            }
        }

        #endregion

        /// <summary>
        /// Loads all participants through ConsultaTodos and keeps those whose Id is in
        /// selectedItems. Ids with no match are ignored, and repeated ids change nothing. All
        /// matches are set to approved and written in one AtualizarLista plus Commit. The method
        /// returns true or throws, never false. An empty selection still calls AtualizarLista with
        /// an empty list and commits.
        /// </summary>
        public bool AprovarCedente(List<int> selectedItems)
        {
            try
            {
                // Filtering happens in memory after a full load, so the cost grows with the total
                // number of participants, not the number selected.
                var lista = ConsultaTodos().Where(a => selectedItems.Contains(a.Id)).ToList();

                lista.ForEach(a => a.Status = (int)StatusEnum.Aprovado);

                _repositorioDemaisParticipantes.AtualizarLista(lista);
                _repositorioDemaisParticipantes.Commit();

                return true;
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao atualizar o Cedente, erro: " + ex.Message);
            }
        }
    }
}
