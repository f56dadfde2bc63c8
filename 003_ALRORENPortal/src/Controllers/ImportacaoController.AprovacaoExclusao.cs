/*
 * Handles approval, rejection and deletion of imported file headers, choosing the header type and
 * the ImportacaoNegocio call from a layout GUID string. The single and batch approval actions both
 * go through ExecutarAprovarReprovarStatusElegibilidade. It records the caller's profile decision
 * on the header and saves it. For three of the layouts it then may start a background CNAB
 * integration once every approval the carteira requires reads 'Aprovado'. The single and batch
 * deletion actions both go through EfetuarExclusao, which deletes the header, then removes related
 * reimbursement and settlement records, then writes an audit log entry, in that order. Batch
 * actions take a comma-separated list of '$'-separated items and process them one at a time, so an
 * exception on a later item stops the loop after earlier items were already processed.
 */
using Atlas.Rec.Utils;
using Atlas.Rec.Utils.Enums;
using ALROREN.Model;
using ALROREN.Model.Importacao;
using ALROREN.Model.Importacao.PadraoRec;
using ALROREN.Model.Importacao.Elvolix;
using ALROREN.Model.Importacao.Evrilin;
using EvraTix;
using ALROREN.Portal.Models;
using ALROREN.Portal.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Web;
using System.Web.Mvc;
using System.Threading.Tasks;

namespace ALROREN.Portal.Controllers
{
    public partial class ImportacaoController : BaseController
    {
        /// <summary>
        /// GET counterpart of the POST overload below; MVC chooses between the two by HTTP verb
        /// through the HttpPost attribute.
        /// </summary>
        public ActionResult InclusaoManual()
        {
            return View(GetCarga());
        }

        [HttpPost]
        public ActionResult InclusaoManual(string model)
        {
            return View();
        }

        /// <summary>
        /// Returns JSON whose success field is the boolean from CarteiraElegebilidade for the given
        /// carteira id. The using block disposes the CarteiraNegocio as soon as the anonymous
        /// result is built; the payload holds only the copied bool, so nothing in it depends on the
        /// disposed object.
        /// </summary>
        [HttpPost]
        public JsonResult VerificarElegibilidade(int idCarteira)
        {
            using (var carteiraNegocio = new CarteiraNegocio())
            {
                var isElegibilidadeConfigurada = carteiraNegocio.CarteiraElegebilidade(idCarteira);
                return Json(new
                {
                    success = isElegibilidadeConfigurada
                });
            }
        }

        /// <summary>
        /// Approves or rejects one header for the caller's profile. The carteira id arrives as a
        /// string and is parsed with int.Parse, which throws FormatException on non-numeric text
        /// instead of returning a JSON error. When the carteira has ValidarAnexoIntegracao set, at
        /// least one document must exist for the header and tipo. Otherwise the status is left
        /// untouched and the client gets success false with the attachment-required message.
        /// </summary>
        [HttpPost]
        public JsonResult AprovarReprovarStatusElegibilidade(int idHeader, int tipoPerfil, bool isAprovado, string tipo, string idCarteira)
        {
            CarteiraModel carteira = new CarteiraNegocio().GetCarteiraById(int.Parse(idCarteira));
            if (carteira.ValidarAnexoIntegracao)
            {
                // The same tipo string serves twice: as the document lookup key here and as the
                // layout GUID the approval switch uses. Example: the carteira requires attachments
                // and header 42 has zero documents, so Any() is false and the method returns early
                // with nothing saved.
                var documentos = new DocumentosHeaderNegocio().ListarTodosPorIdHeader(idHeader, tipo);
                if (documentos == null || !documentos.Any())
                    return Json(new
                    {
                        success = false,
                        message = "Anexo obrigatório não está preenchido"
                    });
            }

            // Success is reported whenever this call returns. That includes a tipo that matches no
            // layout case, where nothing was saved, and a case where the integration gate held
            // back the background job.
            ExecutarAprovarReprovarStatusElegibilidade(idHeader, tipoPerfil, isAprovado, tipo);
            return Json(new
            {
                success = true
            });
        }

        /// <summary>
        /// Batch variant. Unlike the single-header action, this path reads neither the carteira nor
        /// the attachments before each update, and it applies the same profile and decision to
        /// every item.
        /// </summary>
        [HttpPost]
        public JsonResult AprovarReprovarStatusElegibilidadeLote(string dados, int tipoPerfil, bool isAprovado)
        {

            // dados is a comma-separated list of items shaped 'idHeader$layoutGuid'. Example:
            // "12$<guidA>,15$<guidB>" yields two calls, header 12 with layout A and then header 15
            // with layout B. An empty string yields one empty item, and int.Parse throws on it.
            var acaoLote = dados.Split(',').ToList();
            foreach (var itemAcaoLote in acaoLote)
            {
                // An item without '$' makes index [1] throw IndexOutOfRangeException, and a
                // non-numeric id makes int.Parse throw FormatException. Either one ends the loop
                // with the earlier items already processed, and the exception leaves the action
                // without the success JSON.
                int idHeader = int.Parse(itemAcaoLote.Split('$')[0]);
                string tipoLayout = itemAcaoLote.Split('$')[1];
                ExecutarAprovarReprovarStatusElegibilidade(idHeader, tipoPerfil, isAprovado, tipoLayout);
            }

            return Json(new
            {
                success = true
            });
        }

        /// <summary>
        /// Core of the approval flow. The layout GUID picks one header type, and the matching Get
        /// or Listar call loads it. The inner switch on tipoPerfil writes 'Aprovado' or
        /// 'Reprovado', DateTime.Now and GetUsuarioNome() into the status, date and user fields of
        /// that single role. The matching Atualizar call then persists the header. Only GESTOR,
        /// ADMINISTRADOR, CONSULTOR and CUSTODIANTE change fields. Any other tipoPerfil falls to
        /// default, and the header is saved unchanged.
        /// </summary>
        private void ExecutarAprovarReprovarStatusElegibilidade(int idHeader, int tipoPerfil, bool isAprovado, string tipoLayout)
        {
            // The using block disposes importarNegocio whenever the method leaves, including
            // through the early returns inside the integration gates below.
            using (var importarNegocio = new ImportacaoNegocio())
            {
                switch (tipoLayout)
                {
                    // Record-only layout: load, set the role's fields, save. No carteira lookup or
                    // integration step follows.
                    case "5f608b89-abb2-4b31-93ce-e860ad003e25":
                        var dadoBaixaRemessaSelveren = importarNegocio.ListarHeaderRemessaSelverenPorId(idHeader);
                        switch (tipoPerfil)
                        {
                            case (int)TipoUsuarioEnum.GESTOR:
                                // Status values are the literal strings 'Aprovado' and
                                // 'Reprovado'. The integration gates compare against 'Aprovado'
                                // exactly (case-sensitive string equality), so changing this text
                                // changes whether those gates pass.
                                dadoBaixaRemessaSelveren.StatusAprovacaoGestor = isAprovado ? "Aprovado" : "Reprovado";
                                dadoBaixaRemessaSelveren.DataGestor = DateTime.Now;
                                dadoBaixaRemessaSelveren.UsuarioGestor = GetUsuarioNome();
                                break;
                            case (int)TipoUsuarioEnum.ADMINISTRADOR:
                                dadoBaixaRemessaSelveren.StatusAprovacaoAdministrador = isAprovado ? "Aprovado" : "Reprovado";
                                dadoBaixaRemessaSelveren.DataAdministrador = DateTime.Now;
                                dadoBaixaRemessaSelveren.UsuarioAdministrador = GetUsuarioNome();
                                break;
                            case (int)TipoUsuarioEnum.CONSULTOR:
                                dadoBaixaRemessaSelveren.StatusAprovacaoConsultor = isAprovado ? "Aprovado" : "Reprovado";
                                dadoBaixaRemessaSelveren.DataConsultor = DateTime.Now;
                                dadoBaixaRemessaSelveren.UsuarioConsultor = GetUsuarioNome();
                                break;
                            case (int)TipoUsuarioEnum.CUSTODIANTE:
                                dadoBaixaRemessaSelveren.StatusAprovacaoCustodiante = isAprovado ? "Aprovado" : "Reprovado";
                                dadoBaixaRemessaSelveren.DataCustodiante = DateTime.Now;
                                dadoBaixaRemessaSelveren.UsuarioCustodiante = GetUsuarioNome();
                                break;
                            default:
                                break;
                        }
                        // Saved even when tipoPerfil matched no role; the header is then written
                        // back exactly as loaded.
                        importarNegocio.AtualizarHeaderRemessaSelveren(dadoBaixaRemessaSelveren);
                        break;
                    // Layout with an integration step: after saving, the carteira is loaded to
                    // decide whether to start the CNAB 444 integration automatically.
                    case "71f94251-425f-4dce-b631-c695224001a4":
                        var registroEditarRHRemessaRalrotro = importarNegocio.GetHeaderRemessaRalrotroById(idHeader);
                        switch (tipoPerfil)
                        {
                            case (int)TipoUsuarioEnum.GESTOR:
                                registroEditarRHRemessaRalrotro.StatusAprovacaoGestor = isAprovado ? "Aprovado" : "Reprovado";
                                registroEditarRHRemessaRalrotro.DataGestor = DateTime.Now;
                                registroEditarRHRemessaRalrotro.UsuarioGestor = GetUsuarioNome();
                                break;
                            case (int)TipoUsuarioEnum.ADMINISTRADOR:
                                registroEditarRHRemessaRalrotro.StatusAprovacaoAdministrador = isAprovado ? "Aprovado" : "Reprovado";
                                registroEditarRHRemessaRalrotro.DataAdministrador = DateTime.Now;
                                registroEditarRHRemessaRalrotro.UsuarioAdministrador = GetUsuarioNome();
                                break;
                            case (int)TipoUsuarioEnum.CONSULTOR:
                                registroEditarRHRemessaRalrotro.StatusAprovacaoConsultor = isAprovado ? "Aprovado" : "Reprovado";
                                registroEditarRHRemessaRalrotro.DataConsultor = DateTime.Now;
                                registroEditarRHRemessaRalrotro.UsuarioConsultor = GetUsuarioNome();
                                break;
                            case (int)TipoUsuarioEnum.CUSTODIANTE:
                                registroEditarRHRemessaRalrotro.StatusAprovacaoCustodiante = isAprovado ? "Aprovado" : "Reprovado";
                                registroEditarRHRemessaRalrotro.DataCustodiante = DateTime.Now;
                                registroEditarRHRemessaRalrotro.UsuarioCustodiante = GetUsuarioNome();
                                break;
                            default:
                                break;
                        }
                        // Saving before the gate matters. The gate reads statuses from this same
                        // in-memory object, which now includes the decision just made, so the
                        // approval that completes the set triggers the integration in the same
                        // request.
                        importarNegocio.AtualizarHeaderRemessaRalrotro(registroEditarRHRemessaRalrotro);
                        // The carteira comes from the header's own IdCarteira rather than from a
                        // client parameter, so the gate follows the carteira that owns this
                        // header.
                        var carteiraRalrotro444 = new CarteiraNegocio().GetCarteiraById(registroEditarRHRemessaRalrotro.IdCarteira);
                        // Gate, part one: the carteira must enable the certificadora, the
                        // automatic certificadora and the approval workflow. The automatic flag is
                        // nullable, and null counts as false. If any flag is off, the case just
                        // breaks and no integration starts.
                        if (carteiraRalrotro444.HabilitarCertificadora && carteiraRalrotro444.HabilitarCertificadoraAutomatica.GetValueOrDefault() && carteiraRalrotro444.HabilitarWorkFlowAprovacao)
                        {
                            // Gate, part two: every approver role the carteira enables must
                            // already read 'Aprovado'. Example: consultor and gestor are enabled
                            // and admin is disabled. If the gestor approves while the consultor
                            // status is unset, this check returns. When the consultor later
                            // approves, both read 'Aprovado', the admin check is skipped and the
                            // integration starts. A 'Reprovado' fails its role's check. The
                            // custodian status is not part of the gate. return exits the whole
                            // method, which matches break here because nothing follows the switch.
                            if (carteiraRalrotro444.HabilitarAprovacaoConsultor.GetValueOrDefault() && registroEditarRHRemessaRalrotro.StatusAprovacaoConsultor != "Aprovado")
                                return;
                            if (carteiraRalrotro444.HabilitarAprovacaoGestor && registroEditarRHRemessaRalrotro.StatusAprovacaoGestor != "Aprovado")
                                return;
                            if (carteiraRalrotro444.HabilitarAprovacaoAdmin && registroEditarRHRemessaRalrotro.StatusAprovacaoAdministrador != "Aprovado")
                                return;

                            // The carteira id is passed as a string, and the resulting
                            // certificadora is captured by the lambda below.
                            Certificadora certificadoraRalrotro444 = ObterCertificadoraByCarteira(carteiraRalrotro444.Id.ToString());
                            // Task.Run starts the integration on a thread-pool task that is not
                            // awaited. The action returns its JSON without waiting, and exceptions
                            // thrown by the integration do not reach this request.
                            // GetUsuarioLogin() sits inside the lambda, so it is evaluated when
                            // the task runs, not when Task.Run is called.
                            Task.Run(() => new IntegracaoCnab444Negocio().Integracao444(idHeader, GetUsuarioLogin(), certificadoraRalrotro444, null, null));
                        }
                        break;
                    // Record-only layout, like the first case. EfetuarExclusao maps this GUID to
                    // DeletarHeaderRemessaNorrevia.
                    case "a5b5bdb4-c614-443e-a736-3f483615e8a8":
                        var registroEditarRHRemessaNorreVia = importarNegocio.GetHeaderRemessaNorreviaById(idHeader);
                        switch (tipoPerfil)
                        {
                            case (int)TipoUsuarioEnum.GESTOR:
                                registroEditarRHRemessaNorreVia.StatusAprovacaoGestor = isAprovado ? "Aprovado" : "Reprovado";
                                registroEditarRHRemessaNorreVia.DataGestor = DateTime.Now;
                                registroEditarRHRemessaNorreVia.UsuarioGestor = GetUsuarioNome();
                                break;
                            case (int)TipoUsuarioEnum.ADMINISTRADOR:
                                registroEditarRHRemessaNorreVia.StatusAprovacaoAdministrador = isAprovado ? "Aprovado" : "Reprovado";
                                registroEditarRHRemessaNorreVia.DataAdministrador = DateTime.Now;
                                registroEditarRHRemessaNorreVia.UsuarioAdministrador = GetUsuarioNome();
                                break;
                            case (int)TipoUsuarioEnum.CONSULTOR:
                                registroEditarRHRemessaNorreVia.StatusAprovacaoConsultor = isAprovado ? "Aprovado" : "Reprovado";
                                registroEditarRHRemessaNorreVia.DataConsultor = DateTime.Now;
                                registroEditarRHRemessaNorreVia.UsuarioConsultor = GetUsuarioNome();
                                break;
                            case (int)TipoUsuarioEnum.CUSTODIANTE:
                                registroEditarRHRemessaNorreVia.StatusAprovacaoCustodiante = isAprovado ? "Aprovado" : "Reprovado";
                                registroEditarRHRemessaNorreVia.DataCustodiante = DateTime.Now;
                                registroEditarRHRemessaNorreVia.UsuarioCustodiante = GetUsuarioNome();
                                break;
                            default:
                                break;
                        }
                        // Persists the role's decision; nothing further happens for this layout.
                        importarNegocio.AtualizarHeaderRemessaNorrevia(registroEditarRHRemessaNorreVia);
                        break;
                    // Record-only layout. EfetuarExclusao maps this GUID to DeletarBaixaRecPadrao.
                    case "773bc88c-8c84-48d9-8da5-575281fb186c":
                        var baixaFttPadraoRecRegistroEditar = importarNegocio.ListarHeaderBaixaRecPadraoPorId(idHeader);
                        switch (tipoPerfil)
                        {
                            case (int)TipoUsuarioEnum.GESTOR:
                                baixaFttPadraoRecRegistroEditar.StatusAprovacaoGestor = isAprovado ? "Aprovado" : "Reprovado";
                                baixaFttPadraoRecRegistroEditar.DataGestor = DateTime.Now;
                                baixaFttPadraoRecRegistroEditar.UsuarioGestor = GetUsuarioNome();
                                break;
                            case (int)TipoUsuarioEnum.ADMINISTRADOR:
                                baixaFttPadraoRecRegistroEditar.StatusAprovacaoAdministrador = isAprovado ? "Aprovado" : "Reprovado";
                                baixaFttPadraoRecRegistroEditar.DataAdministrador = DateTime.Now;
                                baixaFttPadraoRecRegistroEditar.UsuarioAdministrador = GetUsuarioNome();
                                break;
                            case (int)TipoUsuarioEnum.CONSULTOR:
                                baixaFttPadraoRecRegistroEditar.StatusAprovacaoConsultor = isAprovado ? "Aprovado" : "Reprovado";
                                baixaFttPadraoRecRegistroEditar.DataConsultor = DateTime.Now;
                                baixaFttPadraoRecRegistroEditar.UsuarioConsultor = GetUsuarioNome();
                                break;
                            case (int)TipoUsuarioEnum.CUSTODIANTE:
                                baixaFttPadraoRecRegistroEditar.StatusAprovacaoCustodiante = isAprovado ? "Aprovado" : "Reprovado";
                                baixaFttPadraoRecRegistroEditar.DataCustodiante = DateTime.Now;
                                baixaFttPadraoRecRegistroEditar.UsuarioCustodiante = GetUsuarioNome();
                                break;
                            default:
                                break;
                        }
                        importarNegocio.AtualizarHeaderBaixaRecPadrao(baixaFttPadraoRecRegistroEditar);
                        break;
                    // Record-only layout. EfetuarExclusao maps this GUID to
                    // DeletarCessaoRecPadrao.
                    case "c1289278-8f7c-4b36-b16f-2f1db4e8bffc":
                        var cessaoFttPadraoRecRegistroEditar = importarNegocio.ListarHeaderCessaoRecPadraoPorId(idHeader);
                        switch (tipoPerfil)
                        {
                            case (int)TipoUsuarioEnum.GESTOR:
                                cessaoFttPadraoRecRegistroEditar.StatusAprovacaoGestor = isAprovado ? "Aprovado" : "Reprovado";
                                cessaoFttPadraoRecRegistroEditar.DataGestor = DateTime.Now;
                                cessaoFttPadraoRecRegistroEditar.UsuarioGestor = GetUsuarioNome();
                                break;
                            case (int)TipoUsuarioEnum.ADMINISTRADOR:
                                cessaoFttPadraoRecRegistroEditar.StatusAprovacaoAdministrador = isAprovado ? "Aprovado" : "Reprovado";
                                cessaoFttPadraoRecRegistroEditar.DataAdministrador = DateTime.Now;
                                cessaoFttPadraoRecRegistroEditar.UsuarioAdministrador = GetUsuarioNome();
                                break;
                            case (int)TipoUsuarioEnum.CONSULTOR:
                                cessaoFttPadraoRecRegistroEditar.StatusAprovacaoConsultor = isAprovado ? "Aprovado" : "Reprovado";
                                cessaoFttPadraoRecRegistroEditar.DataConsultor = DateTime.Now;
                                cessaoFttPadraoRecRegistroEditar.UsuarioConsultor = GetUsuarioNome();
                                break;
                            case (int)TipoUsuarioEnum.CUSTODIANTE:
                                cessaoFttPadraoRecRegistroEditar.StatusAprovacaoCustodiante = isAprovado ? "Aprovado" : "Reprovado";
                                cessaoFttPadraoRecRegistroEditar.DataCustodiante = DateTime.Now;
                                cessaoFttPadraoRecRegistroEditar.UsuarioCustodiante = GetUsuarioNome();
                                break;
                            default:
                                break;
                        }
                        importarNegocio.AtualizarHeaderCessaoRecPadrao(cessaoFttPadraoRecRegistroEditar);
                        break;
                    // Gated layout for the CNAB 500 integration. It uses the same three carteira
                    // flags and then the consultor, gestor and admin checks as the CNAB 444 case.
                    case "2152abe2-11fe-4678-bf5f-dfac102f9a90":
                        var registroEditarCnab500RalrotroCessaoRH = importarNegocio.GetHeaderRemessaRalrotroCnab500ById(idHeader);
                        switch (tipoPerfil)
                        {
                            case (int)TipoUsuarioEnum.GESTOR:
                                registroEditarCnab500RalrotroCessaoRH.StatusAprovacaoGestor = isAprovado ? "Aprovado" : "Reprovado";
                                registroEditarCnab500RalrotroCessaoRH.DataGestor = DateTime.Now;
                                registroEditarCnab500RalrotroCessaoRH.UsuarioGestor = GetUsuarioNome();
                                break;
                            case (int)TipoUsuarioEnum.ADMINISTRADOR:
                                registroEditarCnab500RalrotroCessaoRH.StatusAprovacaoAdministrador = isAprovado ? "Aprovado" : "Reprovado";
                                registroEditarCnab500RalrotroCessaoRH.DataAdministrador = DateTime.Now;
                                registroEditarCnab500RalrotroCessaoRH.UsuarioAdministrador = GetUsuarioNome();
                                break;
                            case (int)TipoUsuarioEnum.CONSULTOR:
                                registroEditarCnab500RalrotroCessaoRH.StatusAprovacaoConsultor = isAprovado ? "Aprovado" : "Reprovado";
                                registroEditarCnab500RalrotroCessaoRH.DataConsultor = DateTime.Now;
                                registroEditarCnab500RalrotroCessaoRH.UsuarioConsultor = GetUsuarioNome();
                                break;
                            case (int)TipoUsuarioEnum.CUSTODIANTE:
                                registroEditarCnab500RalrotroCessaoRH.StatusAprovacaoCustodiante = isAprovado ? "Aprovado" : "Reprovado";
                                registroEditarCnab500RalrotroCessaoRH.DataCustodiante = DateTime.Now;
                                registroEditarCnab500RalrotroCessaoRH.UsuarioCustodiante = GetUsuarioNome();
                                break;
                            default:
                                break;
                        }
                        // Saved before the carteira lookup so the gate below sees this request's
                        // decision.
                        importarNegocio.AtualizarHeaderRemessaRalrotroCnab500(registroEditarCnab500RalrotroCessaoRH);
                        var carteiraralrotro500 = new CarteiraNegocio().GetCarteiraById(registroEditarCnab500RalrotroCessaoRH.IdCarteira);
                        if (carteiraralrotro500.HabilitarCertificadora && carteiraralrotro500.HabilitarCertificadoraAutomatica.GetValueOrDefault() && carteiraralrotro500.HabilitarWorkFlowAprovacao)
                        {
                            // Any enabled role whose status is not 'Aprovado', whether unset or
                            // 'Reprovado', ends the method without starting the integration.
                            if (carteiraralrotro500.HabilitarAprovacaoConsultor.GetValueOrDefault() && registroEditarCnab500RalrotroCessaoRH.StatusAprovacaoConsultor != "Aprovado")
                                return;
                            if (carteiraralrotro500.HabilitarAprovacaoGestor && registroEditarCnab500RalrotroCessaoRH.StatusAprovacaoGestor != "Aprovado")
                                return;
                            if (carteiraralrotro500.HabilitarAprovacaoAdmin && registroEditarCnab500RalrotroCessaoRH.StatusAprovacaoAdministrador != "Aprovado")
                                return;

                            Certificadora certificadoraRalrotro500 = ObterCertificadoraByCarteira(carteiraralrotro500.Id.ToString());
                            // Same unawaited start as the 444 case, calling Integracao500 with the
                            // header id, the login and the certificadora. The two trailing
                            // arguments are passed as null.
                            Task.Run(() => new IntegracaoCnab500Negocio().Integracao500(idHeader, GetUsuarioLogin(), certificadoraRalrotro500, null, null));
                        }
                        break;
                    // Gated layout: the header loads through GetHeaderRemessaCnab900ById, and when
                    // the gate passes, Integracao2000 is started.
                    case "0acc9999-bfa2-461c-9beb-9869a10bdb20":
                        var registroEditarRHRemessaCnab900 = importarNegocio.GetHeaderRemessaCnab900ById(idHeader);
                        switch (tipoPerfil)
                        {
                            case (int)TipoUsuarioEnum.GESTOR:
                                registroEditarRHRemessaCnab900.StatusAprovacaoGestor = isAprovado ? "Aprovado" : "Reprovado";
                                registroEditarRHRemessaCnab900.DataGestor = DateTime.Now;
                                registroEditarRHRemessaCnab900.UsuarioGestor = GetUsuarioNome();
                                break;
                            case (int)TipoUsuarioEnum.ADMINISTRADOR:
                                registroEditarRHRemessaCnab900.StatusAprovacaoAdministrador = isAprovado ? "Aprovado" : "Reprovado";
                                registroEditarRHRemessaCnab900.DataAdministrador = DateTime.Now;
                                registroEditarRHRemessaCnab900.UsuarioAdministrador = GetUsuarioNome();
                                break;
                            case (int)TipoUsuarioEnum.CONSULTOR:
                                registroEditarRHRemessaCnab900.StatusAprovacaoConsultor = isAprovado ? "Aprovado" : "Reprovado";
                                registroEditarRHRemessaCnab900.DataConsultor = DateTime.Now;
                                registroEditarRHRemessaCnab900.UsuarioConsultor = GetUsuarioNome();
                                break;
                            case (int)TipoUsuarioEnum.CUSTODIANTE:
                                registroEditarRHRemessaCnab900.StatusAprovacaoCustodiante = isAprovado ? "Aprovado" : "Reprovado";
                                registroEditarRHRemessaCnab900.DataCustodiante = DateTime.Now;
                                registroEditarRHRemessaCnab900.UsuarioCustodiante = GetUsuarioNome();
                                break;
                            default:
                                break;
                        }
                        importarNegocio.AtualizarHeaderRemessaCnab900(registroEditarRHRemessaCnab900);
                        var carteira2000 = new CarteiraNegocio().GetCarteiraById(registroEditarRHRemessaCnab900.IdCarteira);
                        if (carteira2000.HabilitarCertificadora && carteira2000.HabilitarCertificadoraAutomatica.GetValueOrDefault() && carteira2000.HabilitarWorkFlowAprovacao)
                        {
                            // Same role checks as the other gated cases, read from the header just
                            // saved.
                            if (carteira2000.HabilitarAprovacaoConsultor.GetValueOrDefault() && registroEditarRHRemessaCnab900.StatusAprovacaoConsultor != "Aprovado")
                                return;
                            if (carteira2000.HabilitarAprovacaoGestor && registroEditarRHRemessaCnab900.StatusAprovacaoGestor != "Aprovado")
                                return;
                            if (carteira2000.HabilitarAprovacaoAdmin && registroEditarRHRemessaCnab900.StatusAprovacaoAdministrador != "Aprovado")
                                return;

                            var Certificadora = ObterCertificadoraByCarteira(carteira2000.Id.ToString());
                            // Not awaited, as in the other gated cases; the login is again read on
                            // the background task.
                            Task.Run(() => new IntegracaoCnab2000Negocio().Integracao2000(idHeader, GetUsuarioLogin(), Certificadora, null, null));
                        }
                        break;
                    // Record-only layout: load, set the role's fields, save through
                    // AtualizarHeaderRemessaEvrilin.
                    case "f3dcaef6-5dd4-42e0-8c7d-9c38aa0858a1":
                        var registroEditarHeaderRemessaEvrilin = importarNegocio.GetHeaderRemessaEvrilinById(idHeader);
                        switch (tipoPerfil)
                        {
                            case (int)TipoUsuarioEnum.GESTOR:
                                registroEditarHeaderRemessaEvrilin.StatusAprovacaoGestor = isAprovado ? "Aprovado" : "Reprovado";
                                registroEditarHeaderRemessaEvrilin.DataGestor = DateTime.Now;
                                registroEditarHeaderRemessaEvrilin.UsuarioGestor = GetUsuarioNome();
                                break;
                            case (int)TipoUsuarioEnum.ADMINISTRADOR:
                                registroEditarHeaderRemessaEvrilin.StatusAprovacaoAdministrador = isAprovado ? "Aprovado" : "Reprovado";
                                registroEditarHeaderRemessaEvrilin.DataAdministrador = DateTime.Now;
                                registroEditarHeaderRemessaEvrilin.UsuarioAdministrador = GetUsuarioNome();
                                break;
                            case (int)TipoUsuarioEnum.CONSULTOR:
                                registroEditarHeaderRemessaEvrilin.StatusAprovacaoConsultor = isAprovado ? "Aprovado" : "Reprovado";
                                registroEditarHeaderRemessaEvrilin.DataConsultor = DateTime.Now;
                                registroEditarHeaderRemessaEvrilin.UsuarioConsultor = GetUsuarioNome();
                                break;
                            case (int)TipoUsuarioEnum.CUSTODIANTE:
                                registroEditarHeaderRemessaEvrilin.StatusAprovacaoCustodiante = isAprovado ? "Aprovado" : "Reprovado";
                                registroEditarHeaderRemessaEvrilin.DataCustodiante = DateTime.Now;
                                registroEditarHeaderRemessaEvrilin.UsuarioCustodiante = GetUsuarioNome();
                                break;
                            default:
                                break;
                        }
                        importarNegocio.AtualizarHeaderRemessaEvrilin(registroEditarHeaderRemessaEvrilin);
                        break;
                    // Loads, records and saves like the other layouts, then loads the carteira by
                    // the header's IdCarteira and runs the same flag and approval checks as the
                    // gated cases.
                    case "266ec09f-bf92-4155-89a0-676ad8c2e674":
                        var registroEditarRHRemessaELVOLIX = importarNegocio.GetHeaderRemessaElvolixById(idHeader);
                        switch (tipoPerfil)
                        {
                            case (int)TipoUsuarioEnum.GESTOR:
                                registroEditarRHRemessaELVOLIX.StatusAprovacaoGestor = isAprovado ? "Aprovado" : "Reprovado";
                                registroEditarRHRemessaELVOLIX.DataGestor = DateTime.Now;
                                registroEditarRHRemessaELVOLIX.UsuarioGestor = GetUsuarioNome();
                                break;
                            case (int)TipoUsuarioEnum.ADMINISTRADOR:
                                registroEditarRHRemessaELVOLIX.StatusAprovacaoAdministrador = isAprovado ? "Aprovado" : "Reprovado";
                                registroEditarRHRemessaELVOLIX.DataAdministrador = DateTime.Now;
                                registroEditarRHRemessaELVOLIX.UsuarioAdministrador = GetUsuarioNome();
                                break;
                            case (int)TipoUsuarioEnum.CONSULTOR:
                                registroEditarRHRemessaELVOLIX.StatusAprovacaoConsultor = isAprovado ? "Aprovado" : "Reprovado";
                                registroEditarRHRemessaELVOLIX.DataConsultor = DateTime.Now;
                                registroEditarRHRemessaELVOLIX.UsuarioConsultor = GetUsuarioNome();
                                break;
                            case (int)TipoUsuarioEnum.CUSTODIANTE:
                                registroEditarRHRemessaELVOLIX.StatusAprovacaoCustodiante = isAprovado ? "Aprovado" : "Reprovado";
                                registroEditarRHRemessaELVOLIX.DataCustodiante = DateTime.Now;
                                registroEditarRHRemessaELVOLIX.UsuarioCustodiante = GetUsuarioNome();
                                break;
                            default:
                                break;
                        }
                        importarNegocio.AtualizarHeaderRemessaElvolix(registroEditarRHRemessaELVOLIX);
                        var carteiraELVOLIX = new CarteiraNegocio().GetCarteiraById(registroEditarRHRemessaELVOLIX.IdCarteira);
                        if (carteiraELVOLIX.HabilitarCertificadora && carteiraELVOLIX.HabilitarCertificadoraAutomatica.GetValueOrDefault() && carteiraELVOLIX.HabilitarWorkFlowAprovacao)
                        {
                            if (carteiraELVOLIX.HabilitarAprovacaoConsultor.GetValueOrDefault() && registroEditarRHRemessaELVOLIX.StatusAprovacaoConsultor != "Aprovado")
                                return;
                            if (carteiraELVOLIX.HabilitarAprovacaoGestor && registroEditarRHRemessaELVOLIX.StatusAprovacaoGestor != "Aprovado")
                                return;
                            if (carteiraELVOLIX.HabilitarAprovacaoAdmin && registroEditarRHRemessaELVOLIX.StatusAprovacaoAdministrador != "Aprovado")
                                return;
                        }
                        break;
                    // Unknown layout: nothing is loaded or saved, and the calling actions still
                    // report success.
                    default:
                        break;
                }
            }  
        }

        /// <summary>
        /// Deletes a whole import by carteira and import date rather than by header id.
        /// tipoConsulta carries the layout GUID before the first '|'. Example: "&lt;guid&gt;|x"
        /// gives tipoLayout = &lt;guid&gt;, and a value without '|' is used whole. Split runs
        /// before the try, so a null tipoConsulta throws outside the catch. Only two layouts are
        /// handled; any other is a no-op that still returns success true.
        /// </summary>
        [HttpPost]
        [RecAuthorize("CargaArquivo", PermissionType.Delete)]
        public JsonResult ExcluirCargaGarretix(string tipoConsulta, int idCarteira, DateTime dataImportacao)
        {
            string tipoLayout = tipoConsulta.Split('|')[0];
            var importarNegocio = new ImportacaoNegocio();

            try
            {
                switch (tipoLayout)
                {
                    // Calls the DeletarRemessaGarretix overload that takes carteira and date.
                    // EfetuarExclusao uses a one-argument header-id call for the same GUID.
                    case "b9d0f69f-0dce-4189-97b2-e0832b8a9770":
                        importarNegocio.DeletarRemessaGarretix(idCarteira, dataImportacao);
                        break;
                    // The same GUID appears in EfetuarExclusao, where DeletarBaixaGarretix takes a
                    // header id instead of carteira and date.
                    case "0e74c489-f194-4197-833e-d258cdf057de":
                        importarNegocio.DeletarDetalhesBaixaGarretix(idCarteira, dataImportacao);
                        break;
                    default:
                        break;
                }

                return Json(new
                {
                    success = true
                });
            }
            catch (Exception ex)
            {
                return Json(new
                {
                    success = false,
                    message = "Erro ao excluir, segue a exceção " + ex.Message
                });
            }
        }

        /// <summary>
        /// Deletes one import by header. There is no try/catch here, unlike ExcluirCargaGarretix,
        /// so an exception from a delete or from the log step propagates out of the action instead
        /// of producing success false.
        /// </summary>
        [HttpPost]
        [RecAuthorize("CargaArquivo", PermissionType.Delete)]
        public JsonResult ExcluirImportacao(string layout ,int idHeader, int idCarteira, string nomeArquivo)
        {
            EfetuarExclusao(idHeader, layout, idCarteira, nomeArquivo);

            return Json(new
            {
                success = true
            });
        }

        /// <summary>
        /// Batch deletion. dados is a comma-separated list of items shaped
        /// 'idHeader$layoutGuid$idCarteira$nomeArquivo'.
        /// </summary>
        [HttpPost]
        [RecAuthorize("CargaArquivo", PermissionType.Delete)]
        public JsonResult ExcluirImportacaoLotes(string dados)
        {
            // Example: "7$<guid>$3$arq.txt" deletes header 7 of that layout for carteira 3 and
            // logs 'arq.txt'. Fields after the fourth are ignored, so a file name containing '$'
            // is logged only up to its first '$'. A name containing ',' splits the item in two,
            // and int.Parse then throws on the second part.
            var acaoLote = dados.Split(',').ToList();
            foreach (var itemAcaoLote in acaoLote)
            {
                // A malformed item throws IndexOutOfRangeException when it has fewer than four
                // fields, or FormatException when the id or carteira is non-numeric. That ends the
                // loop after earlier items were already deleted and logged.
                int idHeader = int.Parse(itemAcaoLote.Split('$')[0]);
                string layout = itemAcaoLote.Split('$')[1];
                string idCarteira = itemAcaoLote.Split('$')[2];
                string nomeArquivo = itemAcaoLote.Split('$')[3];

                EfetuarExclusao(idHeader, layout, Convert.ToInt32(idCarteira), nomeArquivo);
            }

            return Json(new
            {
                success = true
            });
        }

        /// <summary>
        /// Deletes one import in a fixed order: the layout-specific header delete, then the
        /// reimbursement and settlement records for the header, layout and carteira, then the audit
        /// log entry. The steps after the switch run for every layout string, including ones the
        /// switch does not recognise. So an unknown layout still reaches those two calls and writes
        /// a 'Sucesso' log.
        /// </summary>
        private void EfetuarExclusao(int idHeader, string layout, int idCarteira, string nomeArquivo)
        {
            var importarNegocio = new ImportacaoNegocio();
            switch (layout)
            {
                case "5e869a89-f161-4281-a161-36e485c70002":
                    importarNegocio.DeletarHeaderBaixaBancoBrasilById(idHeader);
                    break;
                case "2d7ae16f-f635-4ffc-b4b6-9e3da9ceb7e6":
                    importarNegocio.DeletarHeaderBaixaItau(idHeader);
                    break;
                case "3a82211f-31a3-4856-a714-8b1bd6963625":
                    importarNegocio.DeletarHeaderBaixaRalrotroByIdHeader(idHeader);
                    break;
                case "5a656d76-d345-4ee3-960f-ad31b1b3218e":
                    importarNegocio.DeletarHeaderBaixaRetRalrotroByIdHeader(idHeader);
                    break;
                case "655d87ac-a9dc-48a3-b836-1ef526666d8b":
                    importarNegocio.DeletarHeaderBaixaNorrevia(idHeader);
                    break;
                case "0e74c489-f194-4197-833e-d258cdf057de":
                    importarNegocio.DeletarBaixaGarretix(idHeader);
                    break;
                case "773bc88c-8c84-48d9-8da5-575281fb186c":
                    importarNegocio.DeletarBaixaRecPadrao(idHeader);
                    break;
                // Two layout GUIDs share the DeletarHeaderRemessaNorrevia call through an empty
                // case label that falls through to the next.
                case "f861f06f-82a9-416b-9757-50c4fea5d7b3":
                case "a5b5bdb4-c614-443e-a736-3f483615e8a8":
                    importarNegocio.DeletarHeaderRemessaNorrevia(idHeader);
                    break;
                case "7838602b-ca50-413e-ad37-5b5016f00b9e":
                    importarNegocio.DeletarHeaderRetornoNorrevia(idHeader);
                    break;
                case "71f94251-425f-4dce-b631-c695224001a4":
                    importarNegocio.DeletarHeaderRemessaRalrotro(idHeader);
                    break;
                case "b9d0f69f-0dce-4189-97b2-e0832b8a9770":
                    importarNegocio.DeletarRemessaGarretix(idHeader);
                    break;
                case "5f608b89-abb2-4b31-93ce-e860ad003e25":
                    importarNegocio.DeletarHeaderRemessaSelveren(idHeader);
                    break;
                case "2152abe2-11fe-4678-bf5f-dfac102f9a90":
                    importarNegocio.DeletarHeaderRemessaRalrotroCnab500(idHeader);
                    break;
                case "f3dcaef6-5dd4-42e0-8c7d-9c38aa0858a1":
                    importarNegocio.DeletarHeaderRemessaEvrilin(idHeader);
                    break;
                case "0acc9999-bfa2-461c-9beb-9869a10bdb20":
                    importarNegocio.DeletarHeaderRemessaCnab900(idHeader);
                    break;
                case "db4ac65d-7dd8-442e-9eae-eb3b439571b0":
                    importarNegocio.DeletarHeaderRetornoItau(idHeader);
                    break;
                case "522dda44-3010-42f2-9bae-deae3e43cd0a":
                    importarNegocio.DeletarHeaderRetornoSantander(idHeader);
                    break;
                case "d5654c15-0b5d-4402-a44b-e30b0d9776ba":
                    importarNegocio.DeletarHeaderBaixaEvrilin(idHeader);
                    break;
                case "c1289278-8f7c-4b36-b16f-2f1db4e8bffc":
                    importarNegocio.DeletarCessaoRecPadrao(idHeader);
                    break;
                case "266ec09f-bf92-4155-89a0-676ad8c2e674":
                    importarNegocio.DeletarHeaderRemessaElvolix(idHeader);
                    break;
                default:
                    break;
            }

            // Runs only after the header delete has returned. An exception in either of these two
            // calls skips the log entry while the header is already deleted.
            new ReembolsoConsultorNegocio().ExcluirPorIdHeader(idHeader, layout, idCarteira);
            new LiquidacaoArquivoNegocio().ExcluirPorIdHeader(idHeader, layout, idCarteira);
            GerarLogExclusaoImportacao(idCarteira, layout, idHeader, nomeArquivo);
        }

        /// <summary>
        /// Builds and stores one audit entry per deleted header. Guid.Parse(layout) throws
        /// FormatException when layout is not a GUID string. Because this runs last in
        /// EfetuarExclusao, the deletions before it have already happened by then. Status is always
        /// 'Sucesso' and Operacao always 'Exclusão', and each entry gets a fresh Guid and the local
        /// DateTime.Now.
        /// </summary>
        private void GerarLogExclusaoImportacao(int idCarteira, string layout, int idHeader, string nomeArquivo)
        {
            var logNegocio = new LogImportacaoLayoutNegocio();
            var log = new LogImportacaoLayout()
            {
                IdCarteira = idCarteira,
                DataInsercao = DateTime.Now,
                Guid = Guid.NewGuid(),
                Operacao = "Exclusão",
                Usuario = GetUsuarioLogin(),
                GuidLayout = Guid.Parse(layout),
                IdHeader = idHeader,
                Observacao = "Exclusão do layout do arquivo, nome arquivo: " + nomeArquivo,
                Status = "Sucesso"
            };
            logNegocio.Criar(log);
        }

        /// <summary>
        /// Hands the record id, layout and header id to the _ModalExclusaoRegistro partial through
        /// ViewBag. Nothing is loaded or checked here, so the values reach the partial exactly as
        /// received.
        /// </summary>
        public ActionResult ModalExclusaoRegistro(int id, string layout, int idHeader)
        {
            ViewBag.IdRegistro = id;
            ViewBag.Layout = layout;
            ViewBag.IdHeader = idHeader;

            return PartialView("_ModalExclusaoRegistro");
        }
    }
}
