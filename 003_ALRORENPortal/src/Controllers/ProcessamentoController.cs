/*
 * Lets users queue, follow, interrupt and reset the processing of carteiras over a date range, and
 * integrate carteiras into the legacy system. ProcessarCarteira validates the request and refuses
 * it if any selected carteira already has active queue entries. It then has MontarFilas create,
 * inside the request, one queue record, one queue-carteira link and one processing log per
 * business day, and hands that list to ChamarProcessamento on a background task that works through
 * the days in order. InterromperProcessamento and ResetarProcessamentoCarteira change queue
 * statuses, which the background loop can see because it reloads each queue record before each
 * day. ConsultaProcessamentos turns each carteira's latest log and interruption status into a
 * status text, the grid actions filter on substrings of that text, and ConsultaLogConsole feeds a
 * polling panel with today's logs and a flag saying whether everything has finished.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Mvc;
using Atlas.Rec.Utils;
using AtlasRec.Negocio.Helpers;
using ALROREN.Model;
using ALROREN.Model.ViewModel;
using EvraTix;

namespace ALROREN.Portal.Controllers
{
    public class ProcessamentoController : BaseController
    {

        #region "Variáveis Globais"

        List<FilaProcessamentoModel> _fila;

        #endregion

        [RecAuthorize("ProcessamentoCarteiras", PermissionType.Edit)]
        public ActionResult Processar()
        {
            // Carteiras without a DataPosicao get one filled in from their last position day and
            // saved before the view is built.
            var negocioCarteira = new CarteiraNegocio();
            // The Where is lazy, so the combo list is only enumerated by the foreach, and every
            // update goes through the same CarteiraNegocio instance.
            var carteiras = negocioCarteira.ListarCarteirasCombo().Where(x => !x.DataPosicao.HasValue);
            foreach (var carteira in carteiras)
            {
                carteira.DataPosicao = new PosicaoNegocio().ConsultaUltimoDiaPosicao(carteira.Id);
                negocioCarteira.Atualizar(carteira);
            }

            return View(ConsultaProcessamentos());
        }

        public ActionResult GridProcessamento()
        {
            // Every grid action runs ConsultaProcessamentos again, so each refresh re-reads
            // positions, logs and queue statuses.
            return PartialView("_GridProcessar", ConsultaProcessamentos());
        }


        public ActionResult GridProcessamentoTodos()
        {
            return PartialView("_GridProcessarTodos", ConsultaProcessamentos());
        }

        public ActionResult GridProcessamentoAndamento()
        {
            // "In progress" means a non-blank status that contains neither "Concluído"
            // (case-sensitive) nor "erro" in any case. For example, "Processamento Interromprido."
            // and "Interrupção solicitada. Favor aguardar." both land here.
            return PartialView("_GridProcessarAndamento", ConsultaProcessamentos().Where(x => !string.IsNullOrWhiteSpace(x.StatusUltimoProcessamento) && !x.StatusUltimoProcessamento.Contains("Concluído") && !x.StatusUltimoProcessamento.ToLower().Contains("erro")));
        }

        public ActionResult GridProcessamentoConcluidos()
        {
            // Only the exact text "Concluído", which ConsultaProcessamentos sets when the last log
            // contains "Sucesso", matches here.
            return PartialView("_GridProcessarConcluidos", ConsultaProcessamentos().Where(x => !string.IsNullOrWhiteSpace(x.StatusUltimoProcessamento) && x.StatusUltimoProcessamento.Contains("Concluído")));
        }

        public ActionResult GridProcessamentoErro()
        {
            // Lower-casing first makes "Erro ao processar..." match. The three filtered grids
            // cannot overlap and together cover every non-blank status. Carteiras with a blank
            // status appear only in the full grid.
            return PartialView("_GridProcessarErro", ConsultaProcessamentos().Where(x => !string.IsNullOrWhiteSpace(x.StatusUltimoProcessamento) && !x.StatusUltimoProcessamento.Contains("Concluído") && x.StatusUltimoProcessamento.ToLower().Contains("erro")));
        }

        [RecAuthorize("ProcessamentoPainel", PermissionType.Edit)]
        public ActionResult Painel()
        {
            return View();
        }

        [HttpPost]
        [ValidateInput(false)]
        public JsonResult ProcessarCarteira(string carteiras, DateTime data, DateTime dataFim)
        {
            // logar que fomos chamados
            LogSistema logSistema = new LogSistema
            {
                Usuario = GetUsuarioNome(),
                Guid = Guid.NewGuid(),
                InsertDate = DateTime.Now,
                Tela = "Processamento",
                Message = $"Chamado processamento, carteiras: {carteiras}, data inicio: {data:yyyy-MM-dd} e data fim: {dataFim:yyyy-MM-dd}"
            };
            // The call is logged before any validation, so rejected requests also leave a system
            // log entry.
            new LogSistemaNegocio().Criar(logSistema);

            // A value such as "3,7" becomes [3, 7]. An empty element, for example from a trailing
            // comma, makes int.Parse throw, and this action has no try block.
            int[] idsCarteira = carteiras.Split(',').ToList().Select(x => int.Parse(x)).ToArray();

            // A range of a single day (data equal to dataFim) is accepted.
            if (dataFim < data)
                return Json(new { erro = true, mensagem = "Data fim não pode ser menor que a data início!" },
                    JsonRequestBehavior.AllowGet);

            var carteirasEmProcessamento = "";

            // Every selected id is checked before anything is queued, so the busy list names all
            // conflicting carteiras, not just the first.
            foreach (var idCarteira in idsCarteira)
            {

                var processamento = new FilaProcessamentoNegocio();
                List<int> IdsAtivos = processamento.GetProcessamentoAtivoCarteira(idCarteira);
                if (IdsAtivos.Count > 0)
                    carteirasEmProcessamento += (idCarteira.ToString()) + "; ";
  
            }

            // One busy carteira cancels the whole request. For example, ids 3 and 7 with 7 active
            // give "7; " and nothing is queued for 3 either.
            if (carteirasEmProcessamento != "")
            {
                string mensagem = "";
                // The message wording depends on how many carteiras were selected, not on how many
                // are busy.
                if (idsCarteira.Count() > 1)
                    mensagem = "Exitem carteiras em processamento: " + carteirasEmProcessamento + " Processo Cancelado! Retire da seleção as carteiras indicadas na mensagem.";
                else
                    mensagem = "A carteira " + carteirasEmProcessamento + " já está em processamento. Processo Cancelado!";

                return Json(new { erro = true, mensagem }, JsonRequestBehavior.AllowGet);
            }



            // This value is only passed on to FilaProcessamentoNegocio.Processar through the
            // background task.
            string guidCliente = AppSettingsProvider.Get("ClienteControle");

            // The queue rows and logs are created synchronously, so they already exist when the
            // JSON reply reaches the panel.
            var fila = MontarFilas(idsCarteira, data, dataFim, guidCliente);

            // The task is not awaited: the response returns at once, and exceptions thrown inside
            // ChamarProcessamento never reach this request.
            Task.Run(() => ChamarProcessamento(idsCarteira, data, dataFim, guidCliente, fila));

            return Json(new { erro = false, mensagem = string.Empty }, JsonRequestBehavior.AllowGet);
        }

         /// <summary>
         /// Nothing is stopped directly here. Only queue statuses change, and ChamarProcessamento
         /// re-reads each queue record before processing its next day.
         /// </summary>
         [HttpGet]
        [ValidateInput(false)]
        public JsonResult InterromperProcessamento(int IdCarteira)
        {
            //guarrda os ids de processamentos ativos para a carteira
            //chama IdsAtivos
            List<int> IdsAtivos = new FilaProcessamentoNegocio().GetProcessamentoAtivoCarteira(IdCarteira);

            //para cada id, recupero a fila de processamento e troco o status 
            foreach (int id in IdsAtivos)
            {
                // A new FilaProcessamentoNegocio is created for each read and write, and the
                // record returned by ListarId is used without a null check.
                FilaProcessamentoModel fila = new FilaProcessamentoNegocio().ListarId(id);

                //altero o status da fila. 
                fila.Status = fila.Status == (int)EnumFilaProcessamento.INICIADO_AGENDADO ? (int)EnumFilaProcessamento.INTERROMPIDO : (int)EnumFilaProcessamento.INTERROMPIDO_AGENDADO;
                new FilaProcessamentoNegocio().Atualizar(fila);

            }

            // The reply always reports success, including when the carteira had no active queue
            // entries.
            return Json(new { erro = false, mensagem = string.Empty }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Método para resetar completamente o processamento de uma carteira
        /// Apenas usuários SAT podem efetuar essa operação
        /// AÇÃO CRÍTICA - REVERTE TODO O PROCESSAMENTO
        /// </summary>
        /// <param name="IdCarteira">ID da carteira a ter o processamento resetado</param>
        /// <returns>JsonResult com status da operação</returns>
        [HttpPost]
        [ValidateInput(false)]
        public JsonResult ResetarProcessamentoCarteira(int IdCarteira)
        {
            // Verificar se o usuário é SAT
            if (!UsuarioSat())
            {
                // The SAT check runs before the try, so a denied request writes no log entry.
                return Json(new { erro = true, mensagem = "Acesso negado. Esta operação é restrita ao usuário SAT." }, JsonRequestBehavior.AllowGet);
            }

            try
            {
                // Logar ação crítica
                LogSistema logSistema = new LogSistema
                {
                    Usuario = GetUsuarioNome(),
                    Guid = Guid.NewGuid(),
                    InsertDate = DateTime.Now,
                    Tela = "Processamento",
                    Message = $"AÇÃO CRÍTICA: Reset de processamento executado para carteira: {IdCarteira}"
                };
                // The critical action is logged before any data changes, so the entry exists even
                // if a later step throws.
                new LogSistemaNegocio().Criar(logSistema);

                // 1. Buscar todos os processamentos ativos da carteira
                FilaProcessamentoNegocio negocioFila = new FilaProcessamentoNegocio();
                List<int> processamentosAtivos = negocioFila.GetProcessamentoAtivoCarteira(IdCarteira);

                // 2. Interromper todos os processamentos ativos
                foreach (int idProcessamento in processamentosAtivos)
                {
                    FilaProcessamentoModel fila = negocioFila.ListarId(idProcessamento);
                    // Unlike InterromperProcessamento, every active record goes straight to
                    // INTERROMPIDO, with no scheduled intermediate state. Missing or
                    // already-interrupted records are skipped.
                    if (fila != null && fila.Status != (int)EnumFilaProcessamento.INTERROMPIDO)
                    {
                        fila.Status = (int)EnumFilaProcessamento.INTERROMPIDO;
                        negocioFila.Atualizar(fila);
                    }
                }

                // 3. Marcar todos os logs de processamento como "Sucesso" (terminados)
                LogProcessamentoNegocio negocioLogProc = new LogProcessamentoNegocio();
                // Only open logs are touched: those with no end time whose status is not already
                // "Sucesso".
                var logsCarteira = negocioLogProc.ListarPorIdCarteira(IdCarteira)
                    .Where(x => !x.DataFimProcessamento.HasValue && x.Status != "Sucesso")
                    .ToList();

                foreach (var log in logsCarteira)
                {
                    // Marcar como Sucesso para "finalizar" o processamento
                    log.Status = "Sucesso";
                    log.DataFimProcessamento = DateTime.Now;
                    // The log is saved through Criar, the same call the background loop uses to
                    // store an updated log.
                    negocioLogProc.Criar(log);
                }

                // The queue count is the number of active ids found, which includes any skipped by
                // the null or already-interrupted check above.
                return Json(new
                {
                    erro = false,
                    error = string.Empty,
                    mensagem = $"Processamento resetado com sucesso para a carteira {IdCarteira}. {processamentosAtivos.Count} filas e {logsCarteira.Count} logs foram atualizados."
                }, JsonRequestBehavior.AllowGet);

            }
            catch (Exception ex)
            {
                // Log de erro
                LogSistema logErro = new LogSistema
                {
                    Usuario = GetUsuarioNome(),
                    Guid = Guid.NewGuid(),
                    InsertDate = DateTime.Now,
                    Tela = "Processamento",
                    Message = $"ERRO CRÍTICO ao resetar processamento da carteira {IdCarteira}: {ex.Message}"
                };
                new LogSistemaNegocio().Criar(logErro);

                // Every exception from the steps above ends here, is written to the system log,
                // and its message is returned to the client.
                return Json(new { erro = true, mensagem = "Erro ao resetar processamento: " + ex.Message }, JsonRequestBehavior.AllowGet);
            }
        }

        /// <summary>
        /// Método para integrar os registros do rec para o legado
        /// </summary>
        /// <param name="carteiras"></param>
        /// <param name="dataInicial"></param>
        /// <param name="dataFinal"></param>
        /// <returns></returns>
        [HttpPost]
        [ValidateInput(false)]
        public JsonResult IntegrarCarteira(string carteiras, DateTime dataInicial, DateTime dataFinal)
        {
            // Equal dates are allowed. This action answers with success/Message keys rather than
            // the erro/mensagem keys used by the processing actions.
            if (dataInicial > dataFinal)
                return Json(new { success = false, Message = "Informe uma data final maior que a inicial!" }, JsonRequestBehavior.AllowGet);

            var negocio = new IntegracaoNegocio();
            int[] idsCarteira = carteiras.Split(',').ToList().Select(x => int.Parse(x)).ToArray();

            var carteiraNegocio = new CarteiraNegocio();
            var feriadoNegocio = new DatasNegocio();
            
            // Carteiras are handled in the order given. The first failure returns immediately,
            // later ids are not handled, and work already done for earlier ids is not undone here.
            foreach (var idCarteira in idsCarteira)
            {
                var carteira = carteiraNegocio.GetCarteiraById(idCarteira);
                var carteiraPas = carteiraNegocio.ConsultaCarteiraPorIdPAS(carteira.CodigoPas);
                if (carteiraPas == null)
                    return Json(new { success = false, Message = $"A Carteira: {idCarteira}, com código legado {carteira.CodigoPas} não foi encontrada no PAS!" }, JsonRequestBehavior.AllowGet);

                // ToUpper makes the comparison case-insensitive, so "aberto" and "Aberto" both
                // pass.
                if (carteiraPas.Status.ToUpper() != "ABERTO")
                    return Json(new { success = false, Message = $"A Carteira: {idCarteira} não está com o status de Aberta!" }, JsonRequestBehavior.AllowGet);

                DateTime dataIntegracao = dataInicial;
                // The notification body is built before the day loop, using the full requested
                // period rather than only the days that were integrated.
                string bodyModelo = "<p>Informativo REC</p>" + Environment.NewLine +
                                    "<p>Assunto: Integração Legado.</p>" + Environment.NewLine + Environment.NewLine +
                                     "<p>Integração do REC para sistema Legado realizada com sucesso: <p>" + Environment.NewLine +
                                     "<p>Carteira: " + carteira.Id.ToString() + "-" + carteira.Nome + "<p>" + Environment.NewLine +
                                     "<p>Código Legado: " + carteira.CodigoPas.ToString() + "<p>" + Environment.NewLine +
                                     "<p>Período de: " + dataInicial.ToString("dd/MM/yy") + " até " + dataFinal.ToString("dd/MM/yy") + "<p>";
                                        
                // Both ends are inclusive. Every calendar day is visited, but only days for which
                // IsDiaUtil returns true are sent to IntegracaoOutrosAtivos.
                while (dataIntegracao <= dataFinal)
                {
                    if (feriadoNegocio.IsDiaUtil(dataIntegracao))
                    {
                        var retorno = negocio.IntegracaoOutrosAtivos(idCarteira, dataIntegracao);
                        // A non-empty return string is treated as an error message and stops the
                        // whole action.
                        if (!string.IsNullOrEmpty(retorno))
                            return Json(new { success = false, Message = $"Erro ao integrar a Carteira: {idCarteira}, segue o erro: {retorno}!" }, JsonRequestBehavior.AllowGet);
                    }
                    dataIntegracao = dataIntegracao.AddDays(1);
                }

                // Notification problems never change the response. Because the send runs inside
                // Task.Run, an exception thrown by SendEmailSmtp happens outside this try and is
                // not caught by it.
                try
                {
                    // The parameters are read again for each carteira, and one e-mail is sent per
                    // successfully integrated carteira.
                    var configuracao = new DadosParametrosNegocio().ListarPrimeiro();
                    if(configuracao.HabilitarNotificacaoIntegracao == true)
                    {
                        if(!string.IsNullOrEmpty(configuracao.NotificacaoIntegracao))
                        {
                            EmailNegocio negocioEmail = new EmailNegocio();

                            // Envio assíncrono do e-mail para não bloquear o retorno da API
                            Task.Run(async () =>
                            {
                                await negocioEmail.SendEmailSmtp(configuracao.NotificacaoIntegracao, "Informativo REC", bodyModelo, true);
                            });
                        }
                    }
                }
                catch (Exception)
                {
                    // Não retorna erro para o frontend
                }
            }

            // Success is only reported after every carteira and every business day in the range
            // has integrated without an error string.
            return Json(new { success = true, Message = "Dados integrados com sucesso!" }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Builds the queue synchronously so ChamarProcessamento receives a fixed list of days. An
        /// empty list comes back when the start date is after dataFim.
        /// </summary>
        private List<FilaProcessamentoModel> MontarFilas(int[] carteiras, DateTime data, DateTime dataFim, string guidCliente)
        {
            List<FilaProcessamentoModel> ret = new List<FilaProcessamentoModel>();

            foreach (var idCarteira in carteiras)
            {
                var dataReal = data;
                // If a carteira's last queued date is earlier than the requested start, queuing
                // resumes on the day after it. For example, with the last queued day on the 2nd
                // and a request starting on the 5th, days 3 and 4 are queued as well. Otherwise
                // data is used unchanged.
                var dataMaxCarteira = new FilaProcessamentoNegocio().DataMaxCarteira(idCarteira);
                if (dataMaxCarteira != null)
                    if (dataMaxCarteira.Value < data)
                        dataReal = dataMaxCarteira.Value.AddDays(1);

                // Days for which IsDiaUtil returns false get no queue record, no link and no log.
                for (DateTime dt = dataReal; dt <= dataFim; dt = dt.AddDays(1))
                {
                    if (!new DatasNegocio().IsDiaUtil(dt))
                        continue;

                    // Each queued day creates three rows: a queue record in INICIADO_AGENDADO, a
                    // link between that record and the carteira, and a processing log covering
                    // this day through dataFim.
                    FilaProcessamentoModel fila = new FilaProcessamentoNegocio().Criar(new FilaProcessamentoModel
                    {
                        DataProcessamento = dt,
                        Status = (int)EnumFilaProcessamento.INICIADO_AGENDADO
                    });

                    FilaProcessamento_CarteiraModel filaCarteira = new FilaProcessamentoNegocio().Criar(new FilaProcessamento_CarteiraModel
                    {
                        CarteiraId = idCarteira,
                        FilaProcessamentoId = fila.Id
                    });

                    LogProcessamento log = new FilaProcessamentoNegocio().InserirLogProcessamento(dt, dataFim, idCarteira, GetUsuarioLogin());

                    // The in-memory entry holds the queue record id in Id, while
                    // idFilaProcessamento holds the processing log id. ChamarProcessamento loads
                    // the log with idFilaProcessamento and the queue record with Id.
                    ret.Add(new FilaProcessamentoModel
                    {
                        Id = fila.Id,
                        DataProcessamento = dt,
                        idCarteira = idCarteira,
                        idFilaCarteira = filaCarteira.Id,
                        idFilaProcessamento = log.Id
                    });
                }
            }

            return ret;
        }

        /// <summary>
        /// Carteiras run one after another on the background thread, and a stop on one carteira
        /// never prevents the next carteira from running.
        /// </summary>
        private void ChamarProcessamento(int[] carteiras, DateTime data, DateTime dataFim, string guidCliente, List<FilaProcessamentoModel> fila)
        {
            foreach (var carteira in carteiras)
            {

                // logar o inicio do processamento da carteira
                new LogSistemaNegocio().Criar(new LogSistema
                {
                    Usuario = GetUsuarioNome(),
                    Tela = "Processamento",
                    Message = $"Inicio processamento, carteira: {carteira}, data inicio: {data:yyyy-MM-dd} e data fim: {dataFim:yyyy-MM-dd}"
                });

                // Sorting by date makes days run in chronological order even if the list was built
                // in another order.
                foreach (var filaTmp in fila.Where(x => x.idCarteira == carteira).OrderBy(a => a.DataProcessamento))
                {
                    DateTime dataProc = filaTmp.DataProcessamento;
                    // Each run covers the previous business day up to the queued day, and this
                    // pair is also written into the system log messages.
                    DateTime dataAnterior = new DatasNegocio().RetornaDiaUtilAnterior(dataProc);
                    // Both the log and the queue record are reloaded from the database so that
                    // changes made by interruption or reset since queuing are seen.
                    LogProcessamento log = new LogProcessamentoNegocio().ListarPorId(filaTmp.idFilaProcessamento);
                    FilaProcessamentoModel filaBD = new FilaProcessamentoNegocio().ListarId(filaTmp.Id);
                    // When the day is no longer active, its log is closed as an interrupted Falha
                    // and the carteira stops. Unlike the exception path, the records of its later
                    // days are left unchanged.
                    if (!new FilaProcessamentoNegocio().VerificaAtividadeLogProcessamento(log.Id, filaBD))
                    {
                        log.DataInicioProcessamento = DateTime.Now;
                        log.DataFimProcessamento = DateTime.Now;
                        log.Status = $"Falha|Processamento de {dataProc:dd/MM/yy} interrompido manualmente!";
                        new LogProcessamentoNegocio().Criar(log);
                        // logar o fim do processamento da carteira
                        new LogSistemaNegocio().Criar(new LogSistema
                        {
                            Usuario = GetUsuarioNome(),
                            Tela = "Processamento",
                            Message = $"Final processamento, carteira: {carteira}, data inicio: {dataAnterior:yyyy-MM-dd} e data fim: {dataProc:yyyy-MM-dd}"
                        });

                        break;
                    }

                    var dataInicio = DateTime.Now;
                    var sucessoNoProcessamento = "";

                    try
                    {
                        // Result blocks this background thread until Processar finishes. A failure
                        // inside it surfaces as an exception and is handled by the catch below.
                        sucessoNoProcessamento = new FilaProcessamentoNegocio().Processar(dataAnterior, dataProc, carteira, guidCliente, log, filaBD, GetUsuarioLogin()).Result;

                        // Success is decided only by the substring "Sucesso" in the returned text.
                        // Anything else marks the record FINALIZADO_ERRO, but the loop still goes
                        // on to the next day.
                        if (sucessoNoProcessamento.Contains("Sucesso"))
                            filaBD.Status = (int)EnumFilaProcessamento.FINALIZADO_SUCESSO;
                        else
                            filaBD.Status = (int)EnumFilaProcessamento.FINALIZADO_ERRO;

                        new FilaProcessamentoNegocio().Atualizar(filaBD);

                        log.DataInicioProcessamento = dataInicio;
                        log.DataFimProcessamento = DateTime.Now;
                        // A non-success result is stored as "Com erro:" followed by the returned
                        // text. That text contains lowercase "erro", which both the console's
                        // finished check and the grid filters rely on.
                        log.Status = sucessoNoProcessamento.Contains("Sucesso") ? "Sucesso" : "Com erro:" + sucessoNoProcessamento;
                        new LogProcessamentoNegocio().Criar(log);
                        // logar o fim do processamento da carteira
                        new LogSistemaNegocio().Criar(new LogSistema
                        {
                            Usuario = GetUsuarioNome(),
                            Tela = "Processamento",
                            Message = $"Final processamento, carteira: {carteira}, data inicio: {dataAnterior:yyyy-MM-dd} e data fim: {dataProc:yyyy-MM-dd}"
                        });   
                    }
                    catch (Exception)
                    {
                        filaBD.Status = (int)EnumFilaProcessamento.FINALIZADO_ERRO;
                        new FilaProcessamentoNegocio().Atualizar(filaBD);

                        log.DataInicioProcessamento = dataInicio;
                        log.DataFimProcessamento = DateTime.Now;
                        // If Processar threw, sucessoNoProcessamento is still empty, so the stored
                        // status is just "Com erro ".
                        log.Status = "Com erro " + sucessoNoProcessamento;
                        new LogProcessamentoNegocio().Criar(log);

                        // encerrar as datas restantes da fila desta carteira
                        foreach (var filaRestante in fila.Where(x => x.idCarteira == carteira && x.DataProcessamento > dataProc))
                        {
                            FilaProcessamentoModel filaPendente = new FilaProcessamentoNegocio().ListarId(filaRestante.Id);
                            if (filaPendente != null)
                            {
                                filaPendente.Status = (int)EnumFilaProcessamento.FINALIZADO_ERRO;
                                new FilaProcessamentoNegocio().Atualizar(filaPendente);
                            }

                            LogProcessamento logPendente = new LogProcessamentoNegocio().ListarPorId(filaRestante.idFilaProcessamento);
                            if (logPendente != null)
                            {
                                logPendente.DataInicioProcessamento = DateTime.Now;
                                logPendente.DataFimProcessamento = DateTime.Now;
                                logPendente.Status = $"Falha|Processamento de {filaRestante.DataProcessamento:dd/MM/yy} não executado devido a erro em {dataProc:dd/MM/yy}";
                                new LogProcessamentoNegocio().Criar(logPendente);
                            }
                        }
                        // logar o fim do processamento da carteira
                        new LogSistemaNegocio().Criar(new LogSistema
                        {
                            Usuario = GetUsuarioNome(),
                            Tela = "Processamento",
                            Message = $"Final processamento, carteira: {carteira}, data inicio: {dataAnterior:yyyy-MM-dd} e data fim: {dataProc:yyyy-MM-dd}"
                        });

                        // Only this carteira's remaining days are abandoned; the outer loop
                        // continues with the next carteira.
                        break;
                    }
                }
            }
        }

        public ActionResult ModalLogProcessamento(int idCarteira)
        {
            // Loads every log of the carteira with no date filter, unlike the console, which shows
            // only today's logs.
            var log = new LogProcessamentoNegocio().ListarTodosPorIdCarteira(idCarteira);
            return PartialView("_ModalLogProcessamento", log);
        }

        /// <summary>
        /// Consulta o log do console de processamento para as carteiras informadas.
        /// Retorna apenas logs cuja DataInicioProcessamento seja o dia de hoje,
        /// evitando que processamentos de datas anteriores apareçam no painel.
        /// </summary>
        /// <param name="carteiras">IDs das carteiras separados por vírgula</param>
        /// <returns>JSON com as linhas do console e flag indicando se todos os processamentos terminaram</returns>
        [HttpGet]
        public JsonResult ConsultaLogConsole(string carteiras)
        {
            try
            {
                // Lista que acumulará os registros do console no formato esperado pelo JS
                var consoleLines = new List<object>();

                // Instanciar negócio de carteiras para resolver os nomes
                var carteiraNegocio = new CarteiraNegocio();

                // Separar os IDs das carteiras vindos assim no formato "1,2,3"
                if (string.IsNullOrWhiteSpace(carteiras))
                {
                    return Json(new { sucesso = true, linhas = consoleLines, todosTerminados = true }, JsonRequestBehavior.AllowGet);
                }

                // Converter a string de IDs em um array de inteiros para facilitar as operacoes
                int[] idsCarteira = carteiras.Split(',').Select(x => int.Parse(x.Trim())).ToArray();

                //Data de hoje para filtrar processamentos de datas anteriores que nap aparecem no painel
                DateTime hoje = DateTime.Today;

                // Percorrer cada carteira e buscar seus logs de processamento
                foreach (int idCarteira in idsCarteira)
                {
                    // Resolver o nome da carteira pelo seu ID
                    string nomeCarteira = carteiraNegocio.GetCarteiraById(idCarteira)?.Nome ?? $"Carteira {idCarteira}";

                    //Bucar logs de processamento desta carteira e filtrar somente os processamentos que iniciaram hoje
                    List<LogProcessamento> logs = new LogProcessamentoNegocio()
                        .ListarPorIdCarteira(idCarteira, hoje)
                        .Where(x => x.DataInicioProcessamento.HasValue
                                 && x.DataInicioProcessamento.Value >= hoje
                                 && x.DataInicioProcessamento.Value < hoje.AddDays(1))
                        .OrderBy(x => x.Id)
                        .ToList();

                    // Converter cada log no formato esperado pelo front-end JS
                    foreach (var log in logs)
                    {
                        consoleLines.Add(new
                        {
                            id = log.Id,
                            carteira_id = log.IdCarteira,
                            nome = nomeCarteira,
                            status = log.Status ?? "",
                            data_inicio = log.DataInicioString,
                            data_fim = log.DataFimString,
                            data_inicio_processamento = log.DataInicioProcessamentoString,
                            data_fim_processamento = log.DataFimProcessamentoString,
                            usuario = log.Usuario
                        });
                    }
                }

                // Ordenar descendentemente por ID para que o script processe na ordem certa
                consoleLines = consoleLines.OrderByDescending(x => ((dynamic)x).id).ToList();

                // Verificar se TODOS os processamentos terminaram (Sucesso, Erro ou INTERROMPIDO)
                bool todosTerminados = true;
                // A carteira counts as finished when today has no log for it, when its highest-id
                // log contains "Sucesso", "Falha" or lowercase "erro", or when its queue reports
                // INTERROMPIDO. The first unfinished carteira ends the check.
                foreach (int carteiraId in idsCarteira)
                {
                    // Filtrar o último log de processamento de hoje para esta carteira
                    var logsDaCarteira = new LogProcessamentoNegocio().ListarPorIdCarteira(carteiraId, hoje);
                    // This uses today's logs without the start-time filter above, so a log that
                    // has not started yet can still be the latest one.
                    var ultimoLog = logsDaCarteira
                        .OrderByDescending(x => x.Id)
                        .FirstOrDefault();

                    if (ultimoLog != null)
                    {
                        string statusAtual = ultimoLog.Status ?? "";

                        // Verificar se o processamento terminou (Sucesso, Erro ou parado por lógica)
                        if (!statusAtual.Contains("Sucesso") && !statusAtual.Contains("Falha") && !statusAtual.Contains("erro"))
                        {
                            // Verificar se é um processamento INTERROMPIDO (parado intencionalmente)
                            // Se for INTERROMPIDO, considerar como "terminado" mesmo sem Sucesso/Falha/Erro
                            int idStatusProcessamento = new FilaProcessamentoNegocio().GetProcessamentoInterrompidoCarteira(carteiraId);
                            if (idStatusProcessamento != (int)EnumFilaProcessamento.INTERROMPIDO)
                            {
                                todosTerminados = false;
                                break;
                            }
                        }
                    }
                }

                // Retornar o JSON para o JS percorrer e atualizar o painel
                return Json(new
                {
                    sucesso = true,
                    linhas = consoleLines,
                    todosTerminados = todosTerminados
                }, JsonRequestBehavior.AllowGet);
            }
            catch (Exception ex)
            {
                // Retorna o erro de forma estruturada para o JS tratar 
                return Json(new { sucesso = false, mensagem = ex.Message, linhas = new List<object>(), todosTerminados = false }, JsonRequestBehavior.AllowGet);
            }
        }
        /// <summary>
        /// Returns the ids of carteiras with active queue entries, joined by commas in mensagem.
        /// erro is true on the normal path and false when an exception is caught.
        /// </summary>
        [HttpGet]
        public JsonResult ConsultaCarteirasEmProcessamento()
        {
            try
            {
                List<ProcessamentoCarteiraVM> carteirasPosicao = new PosicaoNegocio().ConsultaCarteiraPosicao();

                // filtra apenas as carteiras com processamento ativo

                List<string> idsEmProcessamento = new List<string>();
                foreach (var item in carteirasPosicao)
                {
                    // The id arrives as text in the view model and must parse as an integer,
                    // otherwise the catch below answers.
                    int idCarteira = int.Parse(item.IdCarteira);
                    // Verificar se há processamento ativo para esta carteira
                    List<int> IdsAtivos = new FilaProcessamentoNegocio().GetProcessamentoAtivoCarteira(idCarteira);
                    if (IdsAtivos.Count > 0)
                    {
                        idsEmProcessamento.Add(item.IdCarteira);
                    }
                }

                return Json(
                  new { erro = true, mensagem = string.Join(",", idsEmProcessamento) }, JsonRequestBehavior.AllowGet);
            }
            catch (Exception ex)
            {
                return Json(
                  new { erro = false, mensagem = "", error = ex.Message }, JsonRequestBehavior.AllowGet);
            }
        }

        public ActionResult ModalArquivosNaoProcessados(int idCarteira, DateTime dataValidar)
        {
            // This is the same alert query that ConsultaProcessamentos runs for each carteira,
            // here for one carteira and a chosen date.
            IEnumerable<LayoutProcessamentoVM> arquivoNaoProcessado = new FilaProcessamentoNegocio().ConsultaAlertaProcessamentosFeitos(idCarteira.ToString(), dataValidar);
            return PartialView("_ModalArquivosNaoProcessados", arquivoNaoProcessado);
        }

        /// <summary>
        /// Returns the whole list from ConsultaCarteiraPosicao after adding alerts and a status
        /// text to each item in place.
        /// </summary>
        private IEnumerable<ProcessamentoCarteiraVM> ConsultaProcessamentos()
        {
            var carteirasPosicao = new PosicaoNegocio().ConsultaCarteiraPosicao();
            var negocioFila = new FilaProcessamentoNegocio();
            // PARA CADA CARTEIRA, POSSO TER VÁRIOS PROCESSAMENTOS E DENTRO DELE VÁRIOS LOGs DE PROCESSAMENTOS EM DATAS DISTINTAS
            // DEVO PEGAR O MAIS RECENTE QUE E O PROCESSAMENTO DA DATA ATUAL
            // SE POR ALGUMA RAZÃO O SISTEMA NÃO CONSEGUIU SALVAR O STATUS FINAL DOS PROCESSAMENTOS, A ÚLTIMA DATA É A CORRENTE
            foreach (var carteiraPosicao in carteirasPosicao.Where(x => x.DataPosicao.Year != 1))
            {

                IEnumerable<LayoutProcessamentoVM> mensagem = negocioFila.ConsultaAlertaProcessamentosFeitos(carteiraPosicao.IdCarteira, carteiraPosicao.DataPosicao);
                carteiraPosicao.TemArquivosProcessar = mensagem.Any();
                carteiraPosicao.MensagemProcessar = mensagem;

                // Obter o último log de processamento para esta carteira e exibir informações conforme o status do processamento e interrupção solicitada
                var logsCarteira = new LogProcessamentoNegocio().ListarPorIdCarteira(int.Parse(carteiraPosicao.IdCarteira));
                var ultimoLog = logsCarteira.OrderByDescending(x => x.Id).FirstOrDefault();
                int idStatusProcessamento = new FilaProcessamentoNegocio().GetProcessamentoInterrompidoCarteira(System.Convert.ToInt32(carteiraPosicao.IdCarteira));
                // The checks run in a fixed order: no log, then an interrupted queue, then a
                // requested interruption, then a blank status, then the text of the last log's
                // status.
                if (ultimoLog == null)
                {
                    carteiraPosicao.StatusUltimoProcessamento = "";
                }
                else if (idStatusProcessamento == (int)EnumFilaProcessamento.INTERROMPIDO)
                {
                    carteiraPosicao.StatusUltimoProcessamento = "Processamento Interromprido.";
                }
                else if (idStatusProcessamento == (int)EnumFilaProcessamento.INTERROMPIDO_AGENDADO)
                {
                    carteiraPosicao.StatusUltimoProcessamento = "Interrupção solicitada. Favor aguardar.";
                }
                else if (string.IsNullOrEmpty(ultimoLog.Status) && (ultimoLog.DataInicioProcessamento.GetValueOrDefault(DateTime.Today).Date == DateTime.Today.Date))
                {
                    carteiraPosicao.StatusUltimoProcessamento = "Processando datas: " + ultimoLog.DataInicioString + " - " + ultimoLog.DataFimString;
                }
                else
                {
                    if ((ultimoLog.Status ?? "").Contains("Sucesso"))
                    {
                        carteiraPosicao.StatusUltimoProcessamento = "Concluído";
                    }
                    else if ((ultimoLog.Status ?? "").Contains("Erro"))
                    {
                        carteiraPosicao.StatusUltimoProcessamento = "Erro ao processar as datas: " + ultimoLog.DataInicioString + " - " + ultimoLog.DataFimString;
                    }
                    else
                    {
                        // Any other status, such as "Falha|...", is shown as a processing step
                        // with its raw text after "Etapa:".
                        carteiraPosicao.StatusUltimoProcessamento = "Processando datas: " + ultimoLog.DataInicioString + " - " + ultimoLog.DataFimString + " | Etapa: " + ultimoLog.Status;
                    }
                }
            }
            return carteirasPosicao;
        }
    }
}
