/*
 * Keeps cedente records together with their bank accounts, documents and representatives, each
 * through its own repository, and fills query results with carteira names and economic group
 * labels from lookups done in memory. Write methods commit right after each change and rethrow
 * failures as a new Exception whose message is a Portuguese prefix plus the original message.
 * IntegrarRegistradoraId ties the rest together: it validates the cedente, checks its
 * representatives and accounts, and builds a zip kit through GerarKitBase64. It then sends the kit
 * to the Certificadora ID service with the carteira's token, logs each outcome to the integration
 * history, and marks the cedente as integrated. Instances create their repositories in the
 * constructor and release them in Dispose, so they are meant for a using block.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Atlas.Rec.Utils.Utils;
using ALROREN.Model;
using ALROREN.Model.API.Integracao.Id.Request.Cedente;
using ALROREN.Model.API.Integracao.Id.Response.Operacao;
using ALROREN.Model.Cedente;
using EvraTix.Repositorio;
using Newtonsoft.Json;

namespace EvraTix
{
    /// <summary>
    /// Business layer over the cedente repositories, disposable because it owns them.
    /// </summary>
    public class CedenteNegocio : IDisposable
    {
        /// <summary>
        /// One repository per entity kind, each created by the constructor and held for the life of
        /// this instance; all members below share them.
        /// </summary>
        private readonly Repositorio<CedenteModel> _repositorioCedente;
        private readonly Repositorio<ContaBancariaCedenteModel> _repositorioContaBancariaCedente;
        private readonly Repositorio<DocumentoCedenteModel> _repositorioDocumentoCedente;
        private readonly Repositorio<RepresentanteCedenteModel> _repositorioRepresentanteCedente;
        private readonly Repositorio<GrupoEconomicoCedente> _repositorioGrupoEconomico;
        private readonly Repositorio<CarteiraModel> _repositorioCarteira;
        private readonly Repositorio<IntegracaoCedenteId> _repositorioIntegracaoCedenteId;

        public CedenteNegocio()
        {
            _repositorioCedente = new Repositorio<CedenteModel>();
            _repositorioContaBancariaCedente = new Repositorio<ContaBancariaCedenteModel>();
            _repositorioDocumentoCedente = new Repositorio<DocumentoCedenteModel>();
            _repositorioRepresentanteCedente = new Repositorio<RepresentanteCedenteModel>();
            _repositorioGrupoEconomico = new Repositorio<GrupoEconomicoCedente>();
            _repositorioCarteira = new Repositorio<CarteiraModel>();
            _repositorioIntegracaoCedenteId = new Repositorio<IntegracaoCedenteId>();
        }

        /// <summary>
        /// Releases the repositories named here; any call after Dispose works on disposed
        /// repositories.
        /// </summary>
        public void Dispose()
        {
            _repositorioCedente.Dispose();
            _repositorioContaBancariaCedente.Dispose();
            _repositorioDocumentoCedente.Dispose();
            _repositorioRepresentanteCedente.Dispose();
            _repositorioCarteira.Dispose();
        }

        /// <summary>
        /// Returns every cedente as the repository gives it, without the carteira name or economic
        /// group label filled in.
        /// </summary>
        public IEnumerable<CedenteModel> ConsultaTodos()
        {
            return _repositorioCedente.GetTodos();
        }

        #region Consulta Cedente

        /// <summary>
        /// Loads all cedentes, all economic groups and all carteiras once, then joins them in
        /// memory instead of querying once per cedente. Example: a cedente with IdGrupoEconomico 3
        /// whose group has Codigo "10" and Nome "Alfa" gets GrupoEconomico "10 - Alfa".
        /// </summary>
        public IEnumerable<CedenteModel> ConsultaTodosCedentes()
        {
            var Lista = _repositorioCedente.GetTodos().ToList();
            var _grupoEconomico = _repositorioGrupoEconomico.GetTodos().ToList();

            // Cedentes with no group, or whose group id matches no loaded group, keep their
            // current GrupoEconomico value.
            foreach (var item in Lista.Where(x => x.IdGrupoEconomico != null))
            {
                var grupoEconomico = _grupoEconomico.FirstOrDefault(x => x.Id == item.IdGrupoEconomico.Value);
                if (grupoEconomico != null)
                    item.GrupoEconomico = grupoEconomico.Codigo + " - " + grupoEconomico.Nome;
            }

            var _carteiraCedente = _repositorioCarteira.GetTodos().ToList();

            // An IdCarteira of 0 counts as no carteira, the same as null.
            foreach (var item in Lista.Where(x => x.IdCarteira != null && x.IdCarteira != 0))
            {
                var CarteiraEscolhida = _carteiraCedente.FirstOrDefault(x => x.Id == item.IdCarteira.Value);
                if (CarteiraEscolhida != null)
                    item.NmCarteira = CarteiraEscolhida.Nome;
            }

            return Lista;
        }

        /// <summary>
        /// Duplicate rule used by create and update: true when some other cedente (different Guid)
        /// has the same carteira and the same cleaned CPF/CNPJ. A null IdCarteira counts as 0 and a
        /// null CpfCnpj as an empty string, so two records that both lack a carteira and share a
        /// document count as duplicates. The whole table is loaded and compared in memory.
        /// </summary>
        private bool VerificarCedenteCnpjCarteira(CedenteModel model)
        {
            var cpfCnpj = model.CpfCnpj ?? string.Empty;
            var documentoLimpo = cpfCnpj.LimparCpfCnpj();
            var carteira = model.IdCarteira.GetValueOrDefault();

            // Excluding the model's own Guid keeps an update from matching the record it is
            // saving.
            return _repositorioCedente.GetTodos().ToList().Any(x => (x.Guid != model.Guid) && (x.IdCarteira.GetValueOrDefault() == carteira) && ((x.CpfCnpj ?? string.Empty).LimparCpfCnpj() == documentoLimpo));
        }

        /// <summary>
        /// Same enrichment as ConsultaTodosCedentes, limited to cedentes whose Status is Aprovado.
        /// </summary>
        public IEnumerable<CedenteModel> ConsultaCedentesAprovados()
        {
            // The Where is deferred over an already loaded list, so the loops below and the caller
            // enumerate the same in-memory objects and see the labels set on them.
            var Lista = _repositorioCedente.GetTodos().ToList().Where(x => x.Status == EStatusCedente.Aprovado);

            var _grupoEconomico = _repositorioGrupoEconomico.GetTodos().ToList();

            foreach (var item in Lista.Where(x => x.IdGrupoEconomico != null))
            {
                var grupoEconomico = _grupoEconomico.FirstOrDefault(x => x.Id == item.IdGrupoEconomico.Value);
                if (grupoEconomico != null)
                    item.GrupoEconomico = grupoEconomico.Codigo + " - " + grupoEconomico.Nome;
            }

            var _carteiraCedente = _repositorioCarteira.GetTodos().ToList();

            foreach (var item in Lista.Where(x => x.IdCarteira != null && x.IdCarteira != 0))
            {
                var CarteiraEscolhida = _carteiraCedente.FirstOrDefault(x => x.Id == item.IdCarteira.Value);
                if (CarteiraEscolhida != null)
                    item.NmCarteira = CarteiraEscolhida.Nome;
            }

            return Lista;
        }

        /// <summary>
        /// Projects approved cedentes to light models that carry only Guid, Nome, LimiteCredito and
        /// CpfCnpj run through LimparCnpj.
        /// </summary>
        public IEnumerable<CedenteModel> ConsultaCpfCnpjCedentesAprovados()
        {
            var Lista = _repositorioCedente.GetTodos().ToList();

            // Distinct acts on the new projected instances and uses CedenteModel's own equality.
            var ListaCedentesAprovados = Lista.Where(x => x.Status == EStatusCedente.Aprovado)
           .Select(x => new CedenteModel()
           {
               Guid = x.Guid,
               Nome = x.Nome,
               CpfCnpj = x.CpfCnpj.LimparCnpj(),
               LimiteCredito = x.LimiteCredito
           }).Distinct();
            return ListaCedentesAprovados;
        }

        /// <summary>
        /// Formats the input both as a CNPJ and as a CPF and matches either form exactly against
        /// the stored value, so stored documents must be kept in one of those formatted forms. Only
        /// approved cedentes match, and the first match is returned.
        /// </summary>
        public CedenteModel ConsultaPorCpfCnpj(string cpfCNPJ)
        {
            var CNPJ = cpfCNPJ.FormatCnpj();
            var CPF = cpfCNPJ.FormatCpf();
            return _repositorioCedente.GetTodos().Where(z => (z.CpfCnpj == CNPJ || z.CpfCnpj == CPF) && z.Status == EStatusCedente.Aprovado).FirstOrDefault();
        }

        /// <summary>
        /// Runs one full query per input document and appends every approved match, so a document
        /// repeated in the list gives repeated cedentes in the result.
        /// </summary>
        internal IEnumerable<CedenteModel> ConsultaPorCpfCnpj(List<string> list)
        {
            var Lista = new List<CedenteModel>();

            foreach (var cpfCNPJ in list)
            {
                var CNPJ = cpfCNPJ.FormatCnpj();
                var CPF = cpfCNPJ.FormatCpf();
                Lista.AddRange(_repositorioCedente.GetTodos().Where(z => (z.CpfCnpj == CNPJ || z.CpfCnpj == CPF) && z.Status == EStatusCedente.Aprovado).ToList());
            }

            return Lista;
        }

        /// <summary>
        /// Same matching as ConsultaPorCpfCnpj, but the cedente's status is ignored.
        /// </summary>
        public CedenteModel ConsultaPorCpfCnpjSemStatus(string cpfCNPJ)
        {
            var CNPJ = cpfCNPJ.FormatCnpj();
            var CPF = cpfCNPJ.FormatCpf();
            return _repositorioCedente.GetTodos().Where(z => (z.CpfCnpj == CNPJ || z.CpfCnpj == CPF)).FirstOrDefault();
        }

        /// <summary>
        /// Looks for an approved cedente whose stored document contains the first ten characters of
        /// the CNPJ-formatted input, or the raw input. If one is found, its stored document
        /// replaces the input; either way the result has dots, slashes and hyphens removed.
        /// </summary>
        public string ConsultaMatrizCpfCnpj(string cpfCNPJ)
        {
            string CNPJ = cpfCNPJ.FormatCnpj();
            // Substring throws ArgumentOutOfRangeException when the formatted value is shorter
            // than ten characters.
            string CNPJ_ = CNPJ.Substring(0, 10);
            var CPF = cpfCNPJ;
            var Lista = _repositorioCedente.GetTodos().Where(z => (z.CpfCnpj.Contains(CNPJ_) || z.CpfCnpj.Contains(CPF)) && z.Status == EStatusCedente.Aprovado);
            if (Lista.Count() > 0)
                cpfCNPJ = Lista.FirstOrDefault().CpfCnpj ?? cpfCNPJ;
            cpfCNPJ = cpfCNPJ.Replace(".", "").Replace("/", "").Replace("-", "");
            return cpfCNPJ;
        }

        /// <summary>
        /// Guid.Parse throws FormatException for text that is not a Guid. A missing cedente raises
        /// an exception here instead of returning null, which DeletarCedente and GerarKitBase64
        /// depend on.
        /// </summary>
        public CedenteModel ConsultaCedentePorId(string guid)
        {
            var guidFiltro = System.Guid.Parse(guid);
            var dados = _repositorioCedente.First(x => x.Guid == guidFiltro);

            if (dados is null)
            {
                throw new Exception($"Cedente não encontrado: {guidFiltro}");
            }

            if (dados.IdCarteira != null)
            {
                // An IdCarteira of 0 returns at once, so the economic group label is not filled in
                // for that cedente.
                if (dados.IdCarteira.GetValueOrDefault() == 0) return dados;

                var carteira = _repositorioCarteira.First(x => x.Id == dados.IdCarteira.Value);
                if (carteira != null)
                    dados.NmCarteira = carteira.Nome;
            }

            if (dados.IdGrupoEconomico != null)
            {
                var grupoEconomico = _repositorioGrupoEconomico.First(x => x.Id == dados.IdGrupoEconomico.Value);
                if (grupoEconomico != null)
                    dados.GrupoEconomico = grupoEconomico.Codigo + " - " + grupoEconomico.Nome;
            }

            return dados;
        }

        /// <summary>
        /// Passes the expression to the repository's First, so the caller decides the filter.
        /// </summary>
        public CedenteModel ListarPrimeiroPor(System.Linq.Expressions.Expression<Func<CedenteModel, bool>> predicate)
        {
            return this._repositorioCedente.First(predicate);
        }

        #endregion Consulta Cedente

        #region CRUD Cedente

        /// <summary>
        /// Rejects a duplicate document in the same carteira before inserting, assigns a new Guid
        /// that overwrites any value on the model, and commits. kitFolderPath is not read.
        /// </summary>
        public CedenteModel CriarCedente(CedenteModel model, string kitFolderPath = null)
        {
            try
            {
                if (VerificarCedenteCnpjCarteira(model))
                    throw new Exception("Já existe um Cedente cadastrado com a mesma Carteira e CPF/CNPJ.");
                model.Guid = Guid.NewGuid();
                _repositorioCedente.Adicionar(model, true);
                _repositorioCedente.Commit();

                return model;
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao criar o Cedente, erro: " + ex.Message);
            }
        }

        /// <summary>
        /// Stamps DataAlteracao, runs the same duplicate check as create, and resolves the numeric
        /// Id from the Guid when the model arrives with Id 0, so callers can update by Guid alone.
        /// </summary>
        public CedenteModel AtualizarCedente(CedenteModel model, string kitFolderPath = null)
        {
            try
            {
                model.DataAlteracao = DateTime.Now;
                if (VerificarCedenteCnpjCarteira(model))
                    throw new Exception("Já existe um Cedente cadastrado com a mesma Carteira e CPF/CNPJ.");


                if (model.Id == 0)
                {
                    var current = _repositorioCedente.First(x => x.Guid == model.Guid);
                    if (current is null)
                        throw new Exception("Cedente não encontrado para atualização.");

                    model.Id = current.Id;
                }

                // The whole model is written, so fields the caller leaves empty are saved as
                // empty.
                _repositorioCedente.Atualizar(model);
                _repositorioCedente.Commit();

                return model;
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao atualizar o Cedente, erro: " + ex.Message);
            }
        }

        /// <summary>
        /// Loads every cedente and keeps those whose Id is in selectedItems, then sets them to
        /// Aprovado in one batch update. Ids that match nothing are ignored, and an empty list
        /// still returns true.
        /// </summary>
        public bool AprovarCedente(List<int> selectedItems)
        {
            try
            {
                var cedentes = this.ConsultaTodos().Where(a => selectedItems.Contains(a.Id)).ToList();

                cedentes.ForEach(a => a.Status = EStatusCedente.Aprovado);
                _repositorioCedente.AtualizarLista(cedentes);
                _repositorioCedente.Commit();
                return true;
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao atualizar o Cedente, erro: " + ex.Message);
            }
        }

        /// <summary>
        /// Removes documents, representatives and bank accounts by the cedente's Guid text, then
        /// user links by its numeric Id, then the cedente itself. ConsultaCedentePorId is needed to
        /// get that numeric Id, and it throws if the Guid matches no cedente.
        /// </summary>
        public void DeletarCedente(string guid)
        {
            try
            {
                DeletarDocumentosPorIdCedente(guid);
                DeletarRepresentantePorIdCedente(guid);
                DeletarContaCorrentePorIdCedente(guid);
                var cedente = ConsultaCedentePorId(guid);
                using (var usuarioCedenteNegocio = new UsuarioCedenteNegocio())
                {
                    usuarioCedenteNegocio.DeletarPorIdCedente(cedente.Id);
                }
                // Matching on Guid.ToString() means guid has to be written exactly as that string
                // form (lowercase with hyphens) for the row to match.
                _repositorioCedente.Deletar(x => x.Guid.ToString() == guid);
                _repositorioCedente.Commit();
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao excluir o Cedente, erro: " + ex.Message);
            }
        }

        /// <summary>
        /// Builds one integration history row with a new Guid and the current local time; status
        /// and descricao are free text chosen by the caller.
        /// </summary>
        private static IntegracaoCedenteId CriarHistoricoIntegracaoCedenteId(int idCedente, string payload, string usuario, string status, string descricao)
        {
            return new IntegracaoCedenteId()
            {
                IdCedente = idCedente,
                DataInclusao = DateTime.Now,
                Payload = payload,
                Guid = Guid.NewGuid(),
                Status = status,
                Usuario = usuario,
                Descricao = descricao,
            };
        }

        /// <summary>
        /// Returns a user-facing message rather than throwing for expected failures. Checks run in
        /// order (carteira linked, carteira token, required cedente fields, at least one
        /// representative, at least one bank account) and the first failing check decides the
        /// message. Only when the service accepts the request and the response is not read as an
        /// error is the cedente saved with StatusRegistradoraId 1.
        /// </summary>
        public string IntegrarRegistradoraId(int id, string usuario)
        {
            var model = _repositorioCedente.First(x => x.Id == id);
            try
            {
                var carteira = _repositorioCarteira.First(x => x.Id == model.IdCarteira);
                if (carteira == null)
                    return "Carteira não vinculada ao cedente.";

                if (string.IsNullOrEmpty(carteira.TokenContraparte))
                    return "Token no cadastro de carteira não cadastrado";

                var idCedente = model.Guid.ToString();
                var ret = ValidarCedenteIntegracao(model);
                if (!string.IsNullOrEmpty(ret))
                {
                    return ret;
                }

                var representantes = ConsultaRepresentantesPorIdCedente(idCedente);
                // Only an empty, non-null collection triggers this message; a null result passes
                // the check.
                if (representantes != null && !representantes.Any())
                {
                    return model.Nome + " - Não possui representantes cadastrados.";
                }

                var contaCorrente = ConsultaContasPorIdCedente(idCedente);
                if (contaCorrente != null && !contaCorrente.Any())
                {
                    return model.Nome + " - Não possui contas bancárias cadastradas.";
                }

                // The kit argument is the path of the zip file that GerarKitBase64 writes for this
                // cedente, built from the kit template, the cedente's stored documents and the
                // filled spreadsheet.
                CriarCedenteRequestIdDto criarCedenteRequestIdDto = new CriarCedenteRequestIdDto(model.CpfCnpj.LimparCpfCnpj(), GerarKitBase64(null,model.Guid.ToString()), carteira.Cnpj.LimparCnpj());
                Atlas.Rec.ExternalServices.CertificadoraId.IntegracaoCertificadoraIdService integracaoCertificadoraIdService = new Atlas.Rec.ExternalServices.CertificadoraId.IntegracaoCertificadoraIdService(carteira.TokenContraparte);
                var cedenteConsulta = integracaoCertificadoraIdService.ConsultarCedente(model.CpfCnpj.LimparCpfCnpj());
                var isCriar = true;

                // Passes false as the second argument, because isCriar is true and the call
                // negates it.
                var content = integracaoCertificadoraIdService.CriarAtualizarCedente(criarCedenteRequestIdDto, !isCriar);

                // A request the service did not accept is logged with the raw response body and
                // that body is returned in the message.
                if (!content.IsSuccessCreated)
                {
                    var logIntegracao = CriarHistoricoIntegracaoCedenteId(model.Id, content.Content, usuario, "Erro", $"Erro ao integrar com a Certificadora ID");
                    InserirLogCertificadoraId(logIntegracao);
                    return $"Erro ao integrar com a Certificadora ID, " + content.Content;
                }
                try
                {
                    var response = JsonConvert.DeserializeObject<CriarOperacaoResponseErroIdDto>(content.Content);
                    // The response counts as an error only when Code is neither 200 nor 201 and
                    // Success is not true. Example: Code 400 with Success null takes this branch,
                    // while Code 400 with Success true does not.
                    if (response.Code != 200 && response.Code != 201 && response.Success != true)
                    {
                        var logIntegracaoErro = CriarHistoricoIntegracaoCedenteId(model.Id, response.Errors?.FirstOrDefault(), usuario, "Erro", $"Erro ao integrar com a Certificadora ID");
                        InserirLogCertificadoraId(logIntegracaoErro);
                        var erros = "";
                        foreach (var item in response.Errors ?? new List<string>())
                        {
                            erros += item + "; ";
                        }
                        return $"Erro ao integrar com a Certificadora ID, " + erros;
                    }
                }
                catch
                {
                }

                // The success log stores the serialized request sent, not the service's response.
                var logIntegracaoSucesso = CriarHistoricoIntegracaoCedenteId(model.Id, JsonConvert.SerializeObject(criarCedenteRequestIdDto), usuario, "Integrado", "Integração realizada com sucesso");
                InserirLogCertificadoraId(logIntegracaoSucesso);

                model.DataAlteracao = DateTime.Now;
                model.StatusRegistradoraId = 1;
                _repositorioCedente.Atualizar(model);
                _repositorioCedente.Commit();

                return $"Integração realizada com sucesso";
            }
            catch (Exception ex)
            {
                // model is read here, so this line assumes the cedente lookup at the top of the
                // method found a row.
                var logIntegracaoErro = CriarHistoricoIntegracaoCedenteId(model.Id, ex.Message, usuario, "Erro", $"Erro ao integrar com a Certificadora ID, " + ex.Message);
                InserirLogCertificadoraId(logIntegracaoErro);
                return $"Erro ao integrar com a Certificadora ID, contate o administrador.";
            }

        }

        /// <summary>
        /// Saves one history row and commits it separately; any failure is swallowed so that
        /// logging never changes the message IntegrarRegistradoraId returns.
        /// </summary>
        private void InserirLogCertificadoraId(IntegracaoCedenteId integracaoCedenteId)
        {
            try
            {
                _repositorioIntegracaoCedenteId.Adicionar(integracaoCedenteId, true);
                _repositorioIntegracaoCedenteId.Commit();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Returns the message for the first blank required field, checked in the order below, or
        /// an empty string when all are filled; whitespace-only values count as blank.
        /// </summary>
        private string ValidarCedenteIntegracao(CedenteModel cedente)
        {
            if (string.IsNullOrWhiteSpace(cedente.Nome))
                return "Nome do Cedente é obrigatório.";
            if (string.IsNullOrWhiteSpace(cedente.Email))
                return "Email do Cedente é obrigatório.";
            if (string.IsNullOrWhiteSpace(cedente.Endereco))
                return "Endereço do Cedente é obrigatório.";
            if (string.IsNullOrWhiteSpace(cedente.Numero))
                return "Numero Endereço do Cedente é obrigatório.";
            if (string.IsNullOrWhiteSpace(cedente.Cep))
                return "Cep do Cedente é obrigatório.";
            if (string.IsNullOrWhiteSpace(cedente.Cidade))
                return "Cidade do Cedente é obrigatório.";
            if (string.IsNullOrWhiteSpace(cedente.Bairro))
                return "Bairro do Cedente é obrigatório.";
            if (string.IsNullOrWhiteSpace(cedente.UF))
                return "UF do Cedente é obrigatório.";

            return string.Empty;
        }

        #endregion CRUD Cedente

        #region Contas

        #region consulta Contas

        /// <summary>
        /// Matches on the string form of CedenteId, so idCedente must be written in that same form.
        /// </summary>
        public IEnumerable<ContaBancariaCedenteModel> ConsultaContasPorIdCedente(string idCedente)
        {
            return _repositorioContaBancariaCedente.Get(x => x.CedenteId.ToString() == idCedente);
        }

        /// <summary>
        /// Picks the account of the cedente flagged ContaPrincipal; the repository's First decides
        /// which one is returned when several are flagged.
        /// </summary>
        public ContaBancariaCedenteModel ConsultaContasPorIdCedentePrincipal(string idCedente)
        {
            return _repositorioContaBancariaCedente.First(x => x.CedenteId.ToString() == idCedente && x.ContaPrincipal == true);
        }

        /// <summary>
        /// Guid.Parse throws FormatException for text that is not a Guid.
        /// </summary>
        public ContaBancariaCedenteModel ConsultaContaBancariaPorId(string id)
        {
            var guidFiltrar = Guid.Parse(id);
            return _repositorioContaBancariaCedente.First(x => x.Guid == guidFiltrar);
        }

        #endregion consulta Contas

        #region CRUD Conta

        /// <summary>
        /// Assigns a new Guid, overwriting any value on the model, then inserts and commits.
        /// </summary>
        public ContaBancariaCedenteModel CriarContaBancaria(ContaBancariaCedenteModel model)
        {
            try
            {
                model.Guid = Guid.NewGuid();
                _repositorioContaBancariaCedente.Adicionar(model, true);
                _repositorioContaBancariaCedente.Commit();
                return model;
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao criar a Conta Bancária, erro: " + ex.Message);
            }
        }

        /// <summary>
        /// Creates and commits each account in turn; the first failure stops the loop with the
        /// wrapped exception.
        /// </summary>
        public void CriarContaBancariaLista(IEnumerable<ContaBancariaCedenteModel> model)
        {
            foreach (var item in model)
            {
                CriarContaBancaria(item);
            }
        }

        /// <summary>
        /// Writes the model as given and commits; the caller must supply a model that identifies an
        /// existing row.
        /// </summary>
        public ContaBancariaCedenteModel AtualizarContaBancaria(ContaBancariaCedenteModel model)
        {
            try
            {
                _repositorioContaBancariaCedente.Atualizar(model);
                _repositorioContaBancariaCedente.Commit();
                return model;
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao atualizar a Conta Bancária, erro: " + ex.Message);
            }
        }

        /// <summary>
        /// Deletes by the account's Guid string form and commits.
        /// </summary>
        public void DeletarContaBancaria(string guid)
        {
            try
            {
                _repositorioContaBancariaCedente.Deletar(x => x.Guid.ToString() == guid);
                _repositorioContaBancariaCedente.Commit();
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao excluir a Conta Bancária, erro: " + ex.Message);
            }
        }

        /// <summary>
        /// Removes every bank account of one cedente; DeletarCedente calls it before deleting the
        /// cedente row.
        /// </summary>
        public void DeletarContaCorrentePorIdCedente(string idCedente)
        {
            try
            {
                _repositorioContaBancariaCedente.Deletar(x => x.CedenteId.ToString() == idCedente);
                _repositorioContaBancariaCedente.Commit();
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao excluir a Conta Corrente, erro: " + ex.Message);
            }
        }

        #endregion CRUD Conta

        #endregion Contas

        #region Documentos

        #region Consulta Documentos

        /// <summary>
        /// Returns every stored document of every cedente.
        /// </summary>
        public IEnumerable<DocumentoCedenteModel> ListarTodosDocumentosCedente()
        {
            return _repositorioDocumentoCedente.GetTodos();
        }

        /// <summary>
        /// Parses idCedente to a Guid and compares the Guids directly, unlike the delete by cedente
        /// below, which compares strings.
        /// </summary>
        public IEnumerable<DocumentoCedenteModel> ConsultaDocumentoPorIdCedente(string idCedente)
        {
            var guidFiltrar = Guid.Parse(idCedente);
            return _repositorioDocumentoCedente.Get(x => x.CedenteId == guidFiltrar);
        }

        /// <summary>
        /// Matches on the document Guid's string form.
        /// </summary>
        public DocumentoCedenteModel ConsultaDocumentosPorId(string id)
        {
            return _repositorioDocumentoCedente.First(x => x.Guid.ToString() == id);
        }

        #endregion Consulta Documentos

        #region CRUD Documentos

        /// <summary>
        /// Assigns a new Guid and DataInclusao before inserting, so values the caller sets for
        /// these are replaced.
        /// </summary>
        public DocumentoCedenteModel CriarDocumentoCedente(DocumentoCedenteModel model)
        {
            try
            {
                model.Guid = Guid.NewGuid();
                model.DataInclusao = DateTime.Now;
                _repositorioDocumentoCedente.Adicionar(model, true);
                _repositorioDocumentoCedente.Commit();
                return model;
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao criar o Documento, erro: " + ex.Message);
            }
        }

        /// <summary>
        /// Writes the whole model and commits.
        /// </summary>
        public DocumentoCedenteModel AtualizarDocumentoCedente(DocumentoCedenteModel model)
        {
            try
            {
                _repositorioDocumentoCedente.Atualizar(model);
                _repositorioDocumentoCedente.Commit();
                return model;
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao atualizar o Documento, erro: " + ex.Message);
            }
        }

        /// <summary>
        /// Deletes one document by its Guid string form and commits.
        /// </summary>
        public void DeletarDocumentoCedente(string guid)
        {
            try
            {
                _repositorioDocumentoCedente.Deletar(x => x.Guid.ToString() == guid);
                _repositorioDocumentoCedente.Commit();
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao excluir o Documento, erro: " + ex.Message);
            }
        }

        /// <summary>
        /// Removes every document of one cedente; used as the first step of DeletarCedente.
        /// </summary>
        public void DeletarDocumentosPorIdCedente(string idCedente)
        {
            try
            {
                _repositorioDocumentoCedente.Deletar(x => x.CedenteId.ToString() == idCedente);
                _repositorioDocumentoCedente.Commit();
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao excluir o Documento, erro: " + ex.Message);
            }
        }

        #endregion CRUD Documentos

        #endregion Documentos

        #region Representantes

        #region Consulta Representantes

        /// <summary>
        /// Parses idCedente as a Guid, so text that is not a Guid throws FormatException, which
        /// IntegrarRegistradoraId catches and logs.
        /// </summary>
        public IEnumerable<RepresentanteCedenteModel> ConsultaRepresentantesPorIdCedente(string idCedente)
        {
            var guidFiltrar = Guid.Parse(idCedente);
            return _repositorioRepresentanteCedente.Get(x => x.CedenteId == guidFiltrar);
        }

        /// <summary>
        /// Matches on the representative Guid's string form.
        /// </summary>
        public RepresentanteCedenteModel ConsultaRepresentantesPorId(string id)
        {
            return _repositorioRepresentanteCedente.First(x => x.Guid.ToString() == id);
        }

        /// <summary>
        /// Returns every representative of every cedente.
        /// </summary>
        public IEnumerable<RepresentanteCedenteModel> ConsultaRepresentantesListarTodos()
        {
            return _repositorioRepresentanteCedente.GetTodos();
        }

        #endregion Consulta Representantes

        #region CRUD Representantes

        /// <summary>
        /// Assigns a new Guid, overwriting any value on the model, then inserts and commits.
        /// </summary>
        public RepresentanteCedenteModel CriarRepresentante(RepresentanteCedenteModel model)
        {
            try
            {
                model.Guid = Guid.NewGuid();
                _repositorioRepresentanteCedente.Adicionar(model, true);
                _repositorioRepresentanteCedente.Commit();
                return model;
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao criar o Representante, erro: " + ex.Message);
            }
        }

        /// <summary>
        /// Creates and commits each representative in turn; the first failure stops the loop.
        /// </summary>
        public void CriarRepresentanteLista(IEnumerable<RepresentanteCedenteModel> model)
        {
            foreach (var item in model)
            {
                CriarRepresentante(item);
            }
        }

        /// <summary>
        /// Writes the whole model and commits.
        /// </summary>
        public RepresentanteCedenteModel AtualizarRepresentante(RepresentanteCedenteModel model)
        {
            try
            {
                _repositorioRepresentanteCedente.Atualizar(model);
                _repositorioRepresentanteCedente.Commit();
                return model;
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao atualizar o Representante, erro: " + ex.Message);
            }
        }

        /// <summary>
        /// Deletes one representative by its Guid string form and commits.
        /// </summary>
        public void DeletarRepresentante(string guid)
        {
            try
            {
                _repositorioRepresentanteCedente.Deletar(x => x.Guid.ToString() == guid);
                _repositorioRepresentanteCedente.Commit();
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao excluir o Representante, erro: " + ex.Message);
            }
        }

        /// <summary>
        /// Removes every representative of one cedente; DeletarCedente calls it before deleting the
        /// cedente row.
        /// </summary>
        public void DeletarRepresentantePorIdCedente(string idCedente)
        {
            try
            {
                _repositorioRepresentanteCedente.Deletar(x => x.CedenteId.ToString() == idCedente);
                _repositorioRepresentanteCedente.Commit();
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao excluir o Representante, erro: " + ex.Message);
            }
        }

        #endregion CRUD Representantes

        #endregion Representantes

        /// <summary>
        /// Copies only the files directly inside sourceDirPath, overwriting same-named files;
        /// nested folders are not copied.
        /// </summary>
        private void CopiarDiretorioSimples(string sourceDirPath, string destDirPath)
        {
            if (!Directory.Exists(destDirPath))
                Directory.CreateDirectory(destDirPath);

            foreach (string sourceFilePath in Directory.GetFiles(sourceDirPath))
            {
                string fileName = Path.GetFileName(sourceFilePath);
                string destFilePath = Path.Combine(destDirPath, fileName);
                File.Copy(sourceFilePath, destFilePath, true);
            }
        }

        /// <summary>
        /// Builds a kit folder: copies the template's top-level files, makes sure the standard
        /// subfolders exist in the source template, then copies each subfolder one level deep and
        /// writes into it the stored documents whose TipoPastaDestino equals that subfolder's name.
        /// </summary>
        private void CopiarDiretorio(string sourceDirPath, string destDirPath, IEnumerable<DocumentoCedenteModel> documentos = null)
        {
            if (!Directory.Exists(destDirPath))
                Directory.CreateDirectory(destDirPath);

            foreach (string sourceFilePath in Directory.GetFiles(sourceDirPath))
            {
                string fileName = Path.GetFileName(sourceFilePath);
                string destFilePath = Path.Combine(destDirPath, fileName);
                File.Copy(sourceFilePath, destFilePath, true);
            }

            // Folder names that must exist in the kit; a name listed more than once is simply
            // found already present on its later pass.
            var pastas = new List<string>() {
                "001-Contrato Social","002-Cartao CNPJ","003-Certidao de Inteiro Teor ou Simplificada"
            ,"004-Comprovante de Endereco","005-Faturamento + Balancete Mensal + DRE ultimos 12 meses","006-Declaracao de Credito (Cedente)"
            ,"007-Documento de Identificacao dos Representantes","010-Certidao de Casamento (Se aplicavel)","004-Comprovante de Endereco"
            ,"008-Documento de Identificacao do Devedor Solidario","009-Procurador","011-Consultas (Se aplicavel)","012-Pendencias","Pessoa Fisica"
            };

            // The folders are created inside the source template itself, so they persist there and
            // later kits include them even when empty.
            foreach (var item in pastas)
            {
                var pasta = Path.Combine(sourceDirPath, item);
                if (!Directory.Exists(pasta))
                {
                    Directory.CreateDirectory(pasta);
                }
            }

            foreach (string sourceSubDirPath in Directory.GetDirectories(sourceDirPath))
            {
                string subdirName = Path.GetFileName(sourceSubDirPath);
                string destSubDirPath = Path.Combine(destDirPath, subdirName);

                CopiarDiretorioSimples(sourceSubDirPath, destSubDirPath);

                // An empty document list leaves the copied template files as the only content;
                // documents whose TipoPastaDestino names no subfolder are never written.
                if (documentos != null && !documentos.Any())
                {
                    continue;
                }

                var documentosCedente = documentos.Where(x => x.TipoPastaDestino == subdirName).ToList();
                // Full destination folder path ending in a separator, used below to test that each
                // document's path stays inside this folder.
                var pastaDestinoCompleta = Path.GetFullPath(destSubDirPath).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;

                foreach (var item in documentosCedente)
                {
                    var documento = item.Documento;
                    var nomeDocumentoAtual = item.NomeDocumento;
                    // NomeDocumento is combined with the destination folder and resolved, so a
                    // name like "..\\x.pdf" resolves outside the folder and is skipped by the next
                    // check.
                    var documentoPath = Path.GetFullPath(Path.Combine(destSubDirPath, nomeDocumentoAtual));
                    if (!documentoPath.StartsWith(pastaDestinoCompleta, StringComparison.OrdinalIgnoreCase))
                        continue;
                    File.WriteAllBytes(documentoPath, documento);
                }
            }
        }

        /// <summary>
        /// Finds the kit template and zips it, or, when idCedente is given, zips a filled copy of
        /// it, then writes the zip to a new temp folder and returns that file's path. The temp
        /// folder holding the zip is left for the caller; only the filled kit copy is removed in
        /// finally.
        /// </summary>
        public string GerarKitBase64(string customKitPath = null, string idCedente = null)
        {
            string tempKitPath = null;
            try
            {
                string origemKit;
                // Lookup order for the template: customKitPath, then Kit under the application
                // base directory, then Kit under that directory's parent, then Kit beside the
                // executing assembly.
                if (!string.IsNullOrEmpty(customKitPath))
                {
                    origemKit = customKitPath;
                }
                else
                {
                    var baseDir = AppDomain.CurrentDomain.BaseDirectory;
                    origemKit = Path.Combine(baseDir, "Kit");
                    if (!Directory.Exists(origemKit))
                    {
                        origemKit = Path.Combine(Directory.GetParent(baseDir).FullName, "Kit");
                    }
                    if (!Directory.Exists(origemKit))
                    {
                        var assemblyLocation = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
                        origemKit = Path.Combine(assemblyLocation, "Kit");
                    }
                }

                if (!Directory.Exists(origemKit))
                    throw new DirectoryNotFoundException("Diretório do Kit não encontrado em: " + origemKit);

                var nomeZip = string.Empty;

                if (!string.IsNullOrEmpty(idCedente))
                {
                    // ConsultaCedentePorId throws when the cedente is missing, so the exception
                    // after ?? is not reached through that path.
                    var cedente = ConsultaCedentePorId(idCedente) ?? throw new Exception($"Cedente com ID {idCedente} não encontrado.");
                    var representantes = ConsultaRepresentantesPorIdCedente(idCedente);
                    var contasBancarias = ConsultaContasPorIdCedente(idCedente);
                    var documentos = ConsultaDocumentoPorIdCedente(idCedente);
                    var carteira = _repositorioCarteira.First(x => x.Id == cedente.IdCarteira);
                    // A fresh Guid folder under the system temp path keeps concurrent kit builds
                    // from writing into the same directory.
                    tempKitPath = Path.Combine(Path.GetTempPath(), $"Kit_Temp_{Guid.NewGuid()}", "KitCedente");
                    CopiarDiretorio(origemKit, tempKitPath, documentos);
                    // Fills the cedente spreadsheet in the temp copy after the documents are
                    // written, so the zip holds both.
                    ExcelCedenteHelper.PreencherFichaCedente(carteira, cedente, tempKitPath, representantes, contasBancarias);

                    origemKit = tempKitPath;
                    // The zip is named from the cleaned carteira CNPJ and cedente document joined
                    // by "_" and ending in "_N.zip"; without idCedente it is Kit.zip.
                    nomeZip = carteira.Cnpj.LimparCpfCnpj() + "_" + cedente.CpfCnpj.LimparCpfCnpj() + "_N.zip";
                }

                var tempZipFolder = Path.Combine(Path.GetTempPath(), $"Kit_Temp_{Guid.NewGuid()}");
                string zipBase64 = FolderZipUtility.ZipFolderToBase64String(origemKit);

                if (!Directory.Exists(tempZipFolder))
                    Directory.CreateDirectory(tempZipFolder);

                var tempZipPath = Path.Combine(tempZipFolder, string.IsNullOrEmpty(nomeZip) ? "Kit.zip" : nomeZip);

                // The utility returns Base64, so it is decoded back to bytes to write the zip to
                // disk.
                var zipBytes = Convert.FromBase64String(zipBase64);
                File.WriteAllBytes(tempZipPath, zipBytes);

                return tempZipPath;
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao gerar o kit em Base64, erro: " + ex.Message, ex);
            }
            finally
            {
                // Removes the filled kit copy whether or not the build succeeded; a failed delete
                // is only written to debug output so it cannot hide the method's result or
                // exception.
                if (!string.IsNullOrEmpty(tempKitPath) && Directory.Exists(tempKitPath))
                {
                    try { Directory.Delete(tempKitPath, true); }
                    catch (Exception ex) { System.Diagnostics.Debug.WriteLine("Erro ao limpar diretório temporário: " + ex.Message); }
                }
            }
        }
    }
}
