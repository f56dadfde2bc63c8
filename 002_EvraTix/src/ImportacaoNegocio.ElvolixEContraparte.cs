/*
 * Stores, lists, updates and deletes the detail rows of Elvolix remittance files (types R and S),
 * and answers questions about imported counterparty remittances for a carteira. Inserts go through
 * the repositories one model at a time with a commit after each. Deletes send raw SQL through
 * SATDao against ConnectionStringSat. Several methods pick a branch by a layout identifier string
 * and delegate to the matching list or header method of a new ImportacaoNegocio. From that they
 * build a status, find a header id, stamp approval fields on a header, or map rejected rows to
 * RegistroRejeitadosVM. Dispose releases the remessa and baixa repositories.
 */
using ALROREN.Model;
using ALROREN.Model.Importacao;
using ALROREN.Model.Importacao.PadraoRec;
using ALROREN.Model.Importacao.Elvolix;
using ALROREN.Model.Importacao.Evrilin;
using ALROREN.Model.ViewModel;
using EvraTix.Dados;
using EvraTix.Repositorio;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace EvraTix
{
    public partial class ImportacaoNegocio : IDisposable
    {
        /// <summary>
        /// Gives each model a fresh Guid and commits it on its own, so rows are saved one by one.
        /// If item 3 of 5 throws, items 1 and 2 stay in the database and the method returns false.
        /// An empty list returns true without touching the repository.
        /// </summary>
        public bool CriarDetalhesRemessaElvolixTipoR(IEnumerable<ArquivoRemessaElvolixTipoR> list)
        {
            try
            {
                foreach (var model in list)
                {
                    // The Guid is set on the caller's object before Adicionar, so the caller sees
                    // the new value even when the method later returns false.
                    model.Guid = Guid.NewGuid();
                    _repositorioArquivoElvolixTipoR.Adicionar(model, false);
                    // Committing inside the loop makes each row durable as soon as it is added,
                    // rather than all rows at the end.
                    _repositorioArquivoElvolixTipoR.Commit();
                }
                return true;
            }
            catch (Exception e)
            {
                // Any exception is turned into false, so the caller gets no exception detail.
                return false;
            }
        }
        /// <summary>
        /// Removes every type R detail row whose header id matches, with one SQL delete statement.
        /// </summary>
        public void DeletarDetalhesRemessaElvolixTipoRByIdHeader(int idHeader)
        {
            using (var sat = new SATDao(ConnectionStringSat))
            {
                // The table and column names come from nameof, so renaming the class or the
                // property changes the SQL target as well. Because idHeader is an int it is
                // written as plain digits: idHeader 42 gives "... where IdHeaderRemessa = 42".
                string qry = $"delete from {nameof(ArquivoRemessaElvolixTipoR)} where {nameof(ArquivoRemessaElvolixTipoR.IdHeaderRemessa)} = {idHeader}";
                // The connection string is passed both to the SATDao constructor and to Executar.
                sat.Executar(qry, ConnectionStringSat);
            }
        }

        /// <summary>
        /// Materialises all type S detail rows of one header into a list. The list is empty when
        /// the header has none.
        /// </summary>
        public List<ArquivoRemessaElvolixTipoS> ListarDetalhesRemessaElvolixTipoSPorHeader(int idHeader)
        {
            var detalhes = _repositorioArquivoElvolixTipoS.Get(x => x.IdHeaderRemessa == idHeader).ToList();

            return detalhes;
        }

        public List<ArquivoRemessaElvolixTipoS> ListarDetalhesRemessaElvolixTipoSFiltro(int idCarteira, DateTime data)
        {
            // The header query is materialised with ToList before taking the ids, so the id filter
            // below works on a known set. DataImportacao must equal data exactly, including any
            // time part. If no header matches, the second query finds nothing and an empty list is
            // returned.
            IEnumerable<int> headersCarteira = _repositorioArquivoHeaderElvolix.Get(x => x.IdCarteira == idCarteira && x.DataImportacao == data).ToList().Select(x => x.Id);

            var detalhes = _repositorioArquivoElvolixTipoS.Get(x => headersCarteira.Contains(x.IdHeaderRemessa)).ToList();

            return detalhes;
        }

        /// <summary>
        /// Returns the row with this id, or null when none exists.
        /// </summary>
        public ArquivoRemessaElvolixTipoS ListarDetalhesRemessaElvolixTipoSPorId(int id)
        {
            return _repositorioArquivoElvolixTipoS.Get(x => x.Id == id).FirstOrDefault();
        }

        /// <summary>
        /// Applies the caller's predicate and returns the first match, or null when nothing
        /// matches. With several matches, which one comes first depends on the repository's
        /// ordering.
        /// </summary>
        public ArquivoRemessaElvolixTipoS ListarDetalhesRemessaElvolixTipoSPor(Expression<Func<ArquivoRemessaElvolixTipoS, bool>> predicate)
        {
            return _repositorioArquivoElvolixTipoS.Get(predicate).FirstOrDefault();
        }

        /// <summary>
        /// Updates and commits in one step. The catch rethrows with a bare throw, so the caller
        /// receives the original exception and stack trace.
        /// </summary>
        public void AtualizarDetalhesRemessaElvolixTipoS(ArquivoRemessaElvolixTipoS arquivoRemessaElvolixTipoS)
        {
            try
            {
                _repositorioArquivoElvolixTipoS.Atualizar(arquivoRemessaElvolixTipoS);
                _repositorioArquivoElvolixTipoS.Commit();
            }
            catch (Exception e)
            {
                throw;
            }
        }

        /// <summary>
        /// Works the same way as the type R insert: a new Guid per model, one commit per model,
        /// false on the first exception, with earlier rows kept, and true for an empty list.
        /// </summary>
        public bool CriarDetalhesRemessaElvolixTipoS(IEnumerable<ArquivoRemessaElvolixTipoS> list)
        {
            try
            {
                foreach (var model in list)
                {
                    model.Guid = Guid.NewGuid();
                    _repositorioArquivoElvolixTipoS.Adicionar(model, false);
                    _repositorioArquivoElvolixTipoS.Commit();
                }
                return true;
            }
            catch (Exception e)
            {
                // Returns false on any failure. Rows committed before the exception are not
                // removed.
                return false;
            }
        }

        /// <summary>
        /// Deletes every type S detail row of the header with one raw SQL statement. Table and
        /// column names come from nameof.
        /// </summary>
        public void DeletarDetalhesRemessaElvolixTipoSByIdHeader(int idHeader)
        {
            using (var sat = new SATDao(ConnectionStringSat))
            {
                string qry = $"delete from {nameof(ArquivoRemessaElvolixTipoS)} where {nameof(ArquivoRemessaElvolixTipoS.IdHeaderRemessa)} = {idHeader}";
                sat.Executar(qry, ConnectionStringSat);
            }
        }

        /// <summary>
        /// Derives the eligibility status of an imported header from the MotivosElegibilidade of
        /// its detail rows. It starts as "Integrado: Aceito" and keeps that value when the carteira
        /// is not eligible, when the layout is not one of the three handled, or when no row has a
        /// reason.
        /// </summary>
        public ElegibilidadeConciliacaoContraparteRecViewModel ConsultaStatusElegibilidadeImportacao(int idCarteira, int idHeader, string layoutArquivo)
        {
            var statusImportacao = "Integrado: Aceito";

            var carteiraNegocio = new CarteiraNegocio();
            // The carteira check comes first, so detail rows are never loaded for a carteira that
            // fails it.
            var isCarteiraElegivel = carteiraNegocio.CarteiraElegebilidade(idCarteira);

            if (!isCarteiraElegivel)
            {
                return new ElegibilidadeConciliacaoContraparteRecViewModel
                {
                    Status = statusImportacao
                };
            }

            var negocio = new ImportacaoNegocio();

            switch (layoutArquivo)
            {
                // The rule is the same in all three branches. Example: with 3 rows of which 1 has
                // a reason and 2 are empty, the status is "Integrado: Parcialmente Rejeitado".
                // With all 3 rows having reasons it is "Integrado: Rejeitado". With no rows at
                // all, Any is false and the status stays accepted.
                case "2152abe2-11fe-4678-bf5f-dfac102f9a90":

                    var listDetalhesCnab500Header = negocio.ListarDetalhesRemessaRalrotroCnab500PorHeader(idHeader);
                    if (listDetalhesCnab500Header.Any(x => !string.IsNullOrEmpty(x.MotivosElegibilidade)))
                        statusImportacao = listDetalhesCnab500Header.Any(x => string.IsNullOrEmpty(x.MotivosElegibilidade))
                            ? "Integrado: Parcialmente Rejeitado"
                            : "Integrado: Rejeitado";

                    break;
                case "0acc9999-bfa2-461c-9beb-9869a10bdb20":

                    var listDetalhesCnab900Header = negocio.ListarDetalhesRemessaCnab900PorHeader(idHeader);
                    if (listDetalhesCnab900Header.Any(x => !string.IsNullOrEmpty(x.MotivosElegibilidade)))
                        statusImportacao = listDetalhesCnab900Header.Any(x => string.IsNullOrEmpty(x.MotivosElegibilidade))
                            ? "Integrado: Parcialmente Rejeitado"
                            : "Integrado: Rejeitado";

                    break;
                case "71f94251-425f-4dce-b631-c695224001a4":

                    var listaImportacaoRalrotroHeader = negocio.ListarDetalhesRemessaRalrotroPorHeader(idHeader);
                    if (listaImportacaoRalrotroHeader.Any(x => !string.IsNullOrEmpty(x.MotivosElegibilidade)))
                        statusImportacao = listaImportacaoRalrotroHeader.Any(x => string.IsNullOrEmpty(x.MotivosElegibilidade))
                            ? "Integrado: Parcialmente Rejeitado"
                            : "Integrado: Rejeitado";

                    break;

                default:
                    break;
            }

            return new ElegibilidadeConciliacaoContraparteRecViewModel
            {
                Status = statusImportacao
            };
        }
        /// <summary>
        /// Finds the header id of a file by carteira and sequential file number, and returns 0 when
        /// the layout is unknown or no header matches.
        /// </summary>
        public IntegracaoContraparteRecViewModel ConsultaUltimaImportacaoRecContraparte(int idCarteira, string numeroDocumento, string layoutArquivo)
        {
            var idHeader = 0;

            switch (layoutArquivo)
            {
                case "2152abe2-11fe-4678-bf5f-dfac102f9a90":
                    // Only headers imported today match this branch: DataImportacao must equal
                    // DateTime.Now.Date, the local date at midnight. A file with the same number
                    // imported on an earlier day is not found.
                    var headerCnab500Model = GetHeaderRemessaRalrotroCnab500Por(x => x.DataImportacao == DateTime.Now.Date && x.IdCarteira == idCarteira && x.NumeroSequencialArquivo == numeroDocumento);
                    if (headerCnab500Model != null)
                        idHeader = headerCnab500Model.Id;
                    break;
                case "0acc9999-bfa2-461c-9beb-9869a10bdb20":
                    var headerCnab900Model = GetHeaderRemessaRalrotroCnab900Por(x => x.DataImportacao == DateTime.Now.Date && x.IdCarteira == idCarteira && x.NumeroSequencialArquivo == numeroDocumento);
                    if (headerCnab900Model != null)
                        idHeader = headerCnab900Model.Id;
                    break;
                case "71f94251-425f-4dce-b631-c695224001a4":
                    // This branch has no date filter, so a header from any import date with this
                    // carteira and number can match.
                    var headerModel = GetHeaderRemessaRalrotroPor(x => x.IdCarteira == idCarteira && x.NumeroSequencialArquivo == numeroDocumento);
                    if (headerModel != null)
                        idHeader = headerModel.Id;
                    break;
                default:
                    break;
            }

            return new IntegracaoContraparteRecViewModel
            {
                IdHeader = idHeader
            };
        }

        /// <summary>
        /// Records an "Aprovado" decision on a header for the approver role of the logged-in user,
        /// but only if the carteira has the approval workflow turned on and the approval step for
        /// that role is enabled. It returns silently otherwise.
        /// </summary>
        public void AtualizarWorkflowImportacaoRecContraparte(int idCarteira, string login, string layoutArquivo, int idHeader)
        {
            var carteira = new CarteiraNegocio().GetCarteiraById(idCarteira);

            if (!carteira.HabilitarWorkFlowAprovacao)
                return;

            var usuario = new UsuarioNegocio().ListarPorLogin(login);

            // TipoUsuario 1, 2 and 3 map to the gestor, administrador and consultor flags. Any
            // other value returns without changes.
            switch (usuario.TipoUsuario)
            {
                case 1:
                    if (!carteira.HabilitarAprovacaoGestor)
                        return;
                    break;

                case 2:
                    if (!carteira.HabilitarAprovacaoAdmin)
                        return;
                    break;

                case 3:
                    // HabilitarAprovacaoConsultor is nullable, and null counts as disabled.
                    if (!(carteira.HabilitarAprovacaoConsultor ?? false))
                        return;
                    break;

                default:
                    return;
            }

            // The header is read and saved through a new ImportacaoNegocio instance rather than
            // through this one.
            var negocio = new ImportacaoNegocio();

            switch (layoutArquivo)
            {
                case "2152abe2-11fe-4678-bf5f-dfac102f9a90":
                    var headerCnab500Model = negocio.GetHeaderRemessaRalrotroCnab500ById(idHeader);

                    // Only the fields of the user's own role are set: status "Aprovado", the
                    // current local time, and the user's Nome. The other roles' fields are left as
                    // loaded.
                    switch (usuario.TipoUsuario)
                    {
                        case 1:
                            headerCnab500Model.StatusAprovacaoGestor = "Aprovado";
                            headerCnab500Model.DataGestor = DateTime.Now;
                            headerCnab500Model.UsuarioGestor = usuario.Nome;
                            break;
                        case 2:
                            headerCnab500Model.StatusAprovacaoAdministrador = "Aprovado";
                            headerCnab500Model.DataAdministrador = DateTime.Now;
                            headerCnab500Model.UsuarioAdministrador = usuario.Nome;
                            break;
                        case 3:
                            headerCnab500Model.StatusAprovacaoConsultor = "Aprovado";
                            headerCnab500Model.DataConsultor = DateTime.Now;
                            headerCnab500Model.UsuarioConsultor = usuario.Nome;
                            break;
                    }

                    // The update runs whichever role fields were set. The earlier role check
                    // already limits TipoUsuario to 1, 2 or 3.
                    negocio.AtualizarHeaderRemessaRalrotroCnab500(headerCnab500Model);
                    break;
                case "0acc9999-bfa2-461c-9beb-9869a10bdb20":
                    var headerCnab900Model = negocio.GetHeaderRemessaCnab900ById(idHeader);

                    switch (usuario.TipoUsuario)
                    {
                        case 1:
                            headerCnab900Model.StatusAprovacaoGestor = "Aprovado";
                            headerCnab900Model.DataGestor = DateTime.Now;
                            headerCnab900Model.UsuarioGestor = usuario.Nome;
                            break;
                        case 2:
                            headerCnab900Model.StatusAprovacaoAdministrador = "Aprovado";
                            headerCnab900Model.DataAdministrador = DateTime.Now;
                            headerCnab900Model.UsuarioAdministrador = usuario.Nome;
                            break;
                        case 3:
                            headerCnab900Model.StatusAprovacaoConsultor = "Aprovado";
                            headerCnab900Model.DataConsultor = DateTime.Now;
                            headerCnab900Model.UsuarioConsultor = usuario.Nome;
                            break;
                    }

                    negocio.AtualizarHeaderRemessaCnab900(headerCnab900Model);
                    break;
                case "71f94251-425f-4dce-b631-c695224001a4":
                    var headerModel = negocio.GetHeaderRemessaRalrotroById(idHeader);

                    switch (usuario.TipoUsuario)
                    {
                        case 1:
                            headerModel.StatusAprovacaoGestor = "Aprovado";
                            headerModel.DataGestor = DateTime.Now;
                            headerModel.UsuarioGestor = usuario.Nome;
                            break;
                        case 2:
                            headerModel.StatusAprovacaoAdministrador = "Aprovado";
                            headerModel.DataAdministrador = DateTime.Now;
                            headerModel.UsuarioAdministrador = usuario.Nome;
                            break;
                        case 3:
                            headerModel.StatusAprovacaoConsultor = "Aprovado";
                            headerModel.DataConsultor = DateTime.Now;
                            headerModel.UsuarioConsultor = usuario.Nome;
                            break;
                    }

                    negocio.AtualizarHeaderRemessaRalrotro(headerModel);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Lists the rejected rows of a header in one common view model, whatever its layout. A row
        /// counts as rejected when MotivosElegibilidade is not empty. Dates are converted with
        /// ConvertBrazilDate and amounts with ConvertToNumberFormat.
        /// </summary>
        public IEnumerable<RegistroRejeitadosVM> ConsultaRegistroRejeitados(int idHeader, string tipo)
        {
            // Only the text before the first '|' selects the layout, so "c1289278-...|anything" is
            // handled as the Rec layout. A value without '|' is used whole. A null tipo throws
            // here.
            switch (tipo.Split('|')[0])
            {
                case "71f94251-425f-4dce-b631-c695224001a4": // Ralrotro
                    var detalhes = new ImportacaoNegocio().ListarDetalhesRemessaRalrotroPorHeader(idHeader);

                    // Where and Select are deferred, so the mapping runs when the caller
                    // enumerates the result.
                    return detalhes.Where
                        (detalhe => !string.IsNullOrEmpty(detalhe.MotivosElegibilidade) && detalhe.DataExclusao == null)
                        .Select
                        (detalhe => new RegistroRejeitadosVM
                        {
                            Cedente = detalhe.Cedente,
                            Sacado = detalhe.NomeSacado,
                            NumeroDocumento = detalhe.NumeroDocumento,
                            TipoTitulo = detalhe.ModalidadeOperacao,
                            DataEmissao = Atlas.Rec.Utils.Utils.DateTimeUtils.ConvertBrazilDate(detalhe.DataEmissaoTitulo),
                            DataVencimento = Atlas.Rec.Utils.Utils.DateTimeUtils.ConvertBrazilDate(detalhe.DataVencimentoTitulo),
                            ValorNominal = Atlas.Rec.Utils.Utils.NumberUtils.ConvertToNumberFormat(detalhe.ValorTitulo),
                            ValorAquisicao = Atlas.Rec.Utils.Utils.NumberUtils.ConvertToNumberFormat(detalhe.ValorPresenteParcela),
                            Motivos = detalhe.MotivosElegibilidade
                        }
                        );

                case "a5b5bdb4-c614-443e-a736-3f483615e8a8": // Norrevia

                    var detalhesNorrevia = new ImportacaoNegocio().ListarDetalhesRemessaNorreviaPorHeader(idHeader);

                    // In this layout, Cedente and Sacado take inscription numbers rather than
                    // names.
                    return detalhesNorrevia.Where
                        (detalhe => !string.IsNullOrEmpty(detalhe.MotivosElegibilidade) && detalhe.DataExclusao == null)
                        .Select
                        (detalhe => new RegistroRejeitadosVM
                        {
                            Cedente = detalhe.NumeroInscricaoCedente,
                            Sacado = detalhe.NumeroInscricao,
                            NumeroDocumento = detalhe.NumeroTItulo,
                            TipoTitulo = detalhe.CodigoIdDocumento,
                            DataEmissao = Atlas.Rec.Utils.Utils.DateTimeUtils.ConvertBrazilDate(detalhe.DataEmissaoNF),
                            DataVencimento = Atlas.Rec.Utils.Utils.DateTimeUtils.ConvertBrazilDate(detalhe.DataVencimento),
                            ValorNominal = Atlas.Rec.Utils.Utils.NumberUtils.ConvertToNumberFormat(detalhe.ValorNominalSacado),
                            ValorAquisicao = Atlas.Rec.Utils.Utils.NumberUtils.ConvertToNumberFormat(detalhe.ValorPresenteTitulo),
                            Motivos = detalhe.MotivosElegibilidade
                        }
                        );
                case "c1289278-8f7c-4b36-b16f-2f1db4e8bffc": // Rec

                    var detalhesMultipart = new ImportacaoNegocio().ListarCessaoRecPadraoPorIdHeader(idHeader);

                    // Unlike the other branches, this one does not filter on DataExclusao, so
                    // every row with a reason is returned.
                    return detalhesMultipart.Where
                        (detalhe => !string.IsNullOrEmpty(detalhe.MotivosElegibilidade))
                        .Select
                        (detalhe => new RegistroRejeitadosVM
                        {
                            Cedente = detalhe.NomeCedente,
                            Sacado = detalhe.NomeSacado,
                            NumeroDocumento = "", // Não tem esse campo no layout
                            TipoTitulo = detalhe.TipoTitulo,
                            DataEmissao = Atlas.Rec.Utils.Utils.DateTimeUtils.ConvertBrazilDate(detalhe.DataEmissaoTitulo),
                            DataVencimento = Atlas.Rec.Utils.Utils.DateTimeUtils.ConvertBrazilDate(detalhe.DataVencimento),
                            ValorNominal = Atlas.Rec.Utils.Utils.NumberUtils.ConvertToNumberFormat(detalhe.ValorNominal),
                            ValorAquisicao = Atlas.Rec.Utils.Utils.NumberUtils.ConvertToNumberFormat(detalhe.ValorAquisicao),
                            Motivos = detalhe.MotivosElegibilidade
                        }
                        );

                case "2152abe2-11fe-4678-bf5f-dfac102f9a90":
                    var detalhesHeader = new ImportacaoNegocio().ListarDetalhesRemessaRalrotroCnab500PorHeader(idHeader);
                    // TipoTitulo is filled from IdTipoInscricaoSacado, and ValorAquisicao from
                    // ValorPago.
                    return detalhesHeader.Where
                        (detalhe => !string.IsNullOrEmpty(detalhe.MotivosElegibilidade) && detalhe.DataExclusao == null)
                        .Select
                        (detalhe => new RegistroRejeitadosVM
                        {
                            Cedente = detalhe.Cedente,
                            Sacado = detalhe.NumeroInscricaoSacado,
                            NumeroDocumento = detalhe.NumeroDocumento,
                            TipoTitulo = detalhe.IdTipoInscricaoSacado,
                            DataEmissao = Atlas.Rec.Utils.Utils.DateTimeUtils.ConvertBrazilDate(detalhe.DataEmissaoTitulo),
                            DataVencimento = Atlas.Rec.Utils.Utils.DateTimeUtils.ConvertBrazilDate(detalhe.DataVencimentoTitulo),
                            ValorNominal = Atlas.Rec.Utils.Utils.NumberUtils.ConvertToNumberFormat(detalhe.ValorTitulo),
                            ValorAquisicao = Atlas.Rec.Utils.Utils.NumberUtils.ConvertToNumberFormat(detalhe.ValorPago),
                            Motivos = detalhe.MotivosElegibilidade
                        }
                        );
                case "0acc9999-bfa2-461c-9beb-9869a10bdb20":
                    var detalhesHeaderCnab900 = new ImportacaoNegocio().ListarDetalhesRemessaCnab900PorHeader(idHeader);
                    return detalhesHeaderCnab900.Where
                        (detalhe => !string.IsNullOrEmpty(detalhe.MotivosElegibilidade) && detalhe.DataExclusao == null)
                        .Select
                        (detalhe => new RegistroRejeitadosVM
                        {
                            Cedente = detalhe.Cedente,
                            Sacado = detalhe.NumeroInscricaoSacado,
                            NumeroDocumento = detalhe.NumeroDocumento,
                            TipoTitulo = detalhe.IdTipoInscricaoSacado,
                            DataEmissao = Atlas.Rec.Utils.Utils.DateTimeUtils.ConvertBrazilDate(detalhe.DataEmissaoTitulo),
                            DataVencimento = Atlas.Rec.Utils.Utils.DateTimeUtils.ConvertBrazilDate(detalhe.DataVencimentoTitulo),
                            ValorNominal = Atlas.Rec.Utils.Utils.NumberUtils.ConvertToNumberFormat(detalhe.ValorTitulo),
                            ValorAquisicao = Atlas.Rec.Utils.Utils.NumberUtils.ConvertToNumberFormat(detalhe.ValorPago),
                            Motivos = detalhe.MotivosElegibilidade
                        }
                        );
                case "f3dcaef6-5dd4-42e0-8c7d-9c38aa0858a1":  //Layout Evrilin:         
                    var importacaoEvrilin = new ImportacaoNegocio().ListarDetalhesRemessaEvrilinPorHeader(idHeader);

                    // TipoTitulo is always empty, and DataEmissao takes DataBase.
                    return importacaoEvrilin.Where
                        (detalhe => !string.IsNullOrEmpty(detalhe.MotivosElegibilidade) && detalhe.DataExclusao == null)
                        .Select
                        (detalhe => new RegistroRejeitadosVM
                        {
                            Cedente = detalhe.NomeCedente,
                            Sacado = detalhe.NomeSacado,
                            NumeroDocumento = detalhe.NumeroDocumento,
                            TipoTitulo = "",
                            DataEmissao = Atlas.Rec.Utils.Utils.DateTimeUtils.ConvertBrazilDate(detalhe.DataBase),
                            DataVencimento = Atlas.Rec.Utils.Utils.DateTimeUtils.ConvertBrazilDate(detalhe.DataVencimento),
                            ValorNominal = Atlas.Rec.Utils.Utils.NumberUtils.ConvertToNumberFormat(detalhe.ValorParcela),
                            ValorAquisicao = Atlas.Rec.Utils.Utils.NumberUtils.ConvertToNumberFormat(detalhe.ValorLiquido),
                            Motivos = detalhe.MotivosElegibilidade
                        }
                        );
                default:
                    // Unknown layouts give an empty list rather than null, so callers can
                    // enumerate it directly.
                    return new List<RegistroRejeitadosVM>();
            }
        }


        /// <summary>
        /// Disposes the header and file repositories for remessa and for baixa, in that order. If
        /// one Dispose call throws, the repositories after it are not disposed.
        /// </summary>
        public void Dispose()
        {
            _repositorioHeaderRem.Dispose();
            _repositorioArquivoRem.Dispose();
            _repositorioHeaderBaixa.Dispose();
            _repositorioArquivoBaixa.Dispose();
        }
    }
}
