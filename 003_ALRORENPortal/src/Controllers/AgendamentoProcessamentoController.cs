/*
 * Serves the screens for per-carteira processing schedules: it lists schedules, offers a form to
 * add one, and handles create, delete and activate/deactivate requests. Every action creates its
 * own business objects, so no state is shared between requests. The list views get carteira names
 * filled in and are sorted by time. Write actions return JSON with Status and Message instead of
 * throwing. Create and delete also write a LogSistema entry, but a status change does not.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using ALROREN.Model;
using EvraTix;
using ALROREN.Portal.Models;
using Atlas.Rec.Utils;

namespace ALROREN.Portal.Controllers
{
    public class AgendamentoProcessamentoController : BaseController
    {
        #region Views

        [RecAuthorize("Agendamentos", PermissionType.Leitura)]
        public ActionResult Index()
        {
            // Index and GridAgendamentos build the same model; the grid action returns only the
            // partial so the page can refresh the table without reloading.
            var model = ListarAgendamentosComNomeCarteira();

            // These flags are computed on every request so the view can show or hide the insert,
            // edit and delete controls for the current user.
            ViewBag.Insert = Acesso.AcessoLiberado("Agendamentos", PermissionType.Insercao);
            ViewBag.Update = Acesso.AcessoLiberado("Agendamentos", PermissionType.Alteracao);
            ViewBag.Delete = Acesso.AcessoLiberado("Agendamentos", PermissionType.Exclusao);

            return View(model);
        }

        [RecAuthorize("Agendamentos", PermissionType.Leitura)]
        public ActionResult GridAgendamentos()
        {
            var model = ListarAgendamentosComNomeCarteira();

            ViewBag.Insert = Acesso.AcessoLiberado("Agendamentos", PermissionType.Insercao);
            ViewBag.Update = Acesso.AcessoLiberado("Agendamentos", PermissionType.Alteracao);
            ViewBag.Delete = Acesso.AcessoLiberado("Agendamentos", PermissionType.Exclusao);

            return PartialView("_GridAgendamentos", model);
        }

        #endregion

        #region Auxiliares

        [HttpGet]
        [RecAuthorize("Agendamentos", PermissionType.Insercao)]
        public ActionResult ModalIncluir()
        {
            // The dropdown lists only active carteiras, labelled "Id - Nome" and sorted by name.
            ViewBag.Carteiras = ObterListaCarteiras();
            return PartialView("_ModalIncluirAgendamento");
        }

        [HttpPost]
        [ValidateInput(false)]
        [RecAuthorize("Agendamentos", PermissionType.Insercao)]
        public JsonResult Salvar(int idCarteira, string horario, int tipoDataFim)
        {
            try
            {
                // The checks run in order and return at the first failure, each with its own
                // message. The response is still a normal JSON result with Status false.
                if (idCarteira <= 0)
                    return Json(new { Status = false, Message = "Selecione uma carteira válida." }, JsonRequestBehavior.AllowGet);

                if (string.IsNullOrEmpty(horario))
                    return Json(new { Status = false, Message = "Informe um horário válido." }, JsonRequestBehavior.AllowGet);

                // Converter string "HH:mm" para TimeSpan
                if (!TimeSpan.TryParse(horario, out TimeSpan horarioTimeSpan))
                    return Json(new { Status = false, Message = "Formato de horário inválido." }, JsonRequestBehavior.AllowGet);

                // Validar tipoDataFim (0=D0, 1=D-1, 2=D-2)
                if (tipoDataFim < 0 || tipoDataFim > 2)
                    return Json(new { Status = false, Message = "Tipo de data fim inválido." }, JsonRequestBehavior.AllowGet);

                // New schedules always start active, and DataCriacao uses the server's local
                // clock.
                var agendamento = new AgendamentoProcessamento
                {
                    IdCarteira = idCarteira,
                    HorarioProcessamento = horarioTimeSpan,
                    TipoDataFim = tipoDataFim,
                    Ativo = true,
                    DataCriacao = DateTime.Now
                };

                // If Criar throws, no log is written and the catch block returns the exception
                // text to the client.
                var negocio = new AgendamentoProcessamentoNegocio();
                negocio.Criar(agendamento);

                // Log de sucesso
                string tipoDataTexto = tipoDataFim == 0 ? "D0" : (tipoDataFim == 1 ? "D-1" : "D-2");
                // The message repeats horario as typed, not the parsed TimeSpan. TryParse also
                // accepts forms such as "08:30:15", so the logged text may differ from "HH:mm".
                var log = new LogSistema
                {
                    Usuario = GetUsuarioNome(),
                    Guid = Guid.NewGuid(),
                    InsertDate = DateTime.Now,
                    Tela = "AgendamentoProcessamento",
                    Message = $"Agendamento criado para carteira {idCarteira} às {horario} com data fim {tipoDataTexto}"
                };
                // Logging runs after the schedule is saved. A failure here still returns Status
                // false, even though the schedule was already created.
                new LogSistemaNegocio().Criar(log);

                return Json(new { Status = true, Message = "Agendamento criado com sucesso!" }, JsonRequestBehavior.AllowGet);
            }
            catch (Exception ex)
            {
                return Json(new { Status = false, Message = "Erro ao criar agendamento: " + ex.Message }, JsonRequestBehavior.AllowGet);
            }
        }

        [HttpPost]
        [ValidateInput(false)]
        [RecAuthorize("Agendamentos", PermissionType.Exclusao)]
        public JsonResult Excluir(int id)
        {
            try
            {
                var negocio = new AgendamentoProcessamentoNegocio();
                // The record is loaded first so a missing id gets a clear message, and so
                // IdCarteira can still be read for the log after Deletar removes the record.
                var agendamento = negocio.ListarPorId(id);

                if (agendamento == null)
                    return Json(new { Status = false, Message = "Agendamento não encontrado." }, JsonRequestBehavior.AllowGet);

                negocio.Deletar(id);

                // Log de sucesso
                var log = new LogSistema
                {
                    Usuario = GetUsuarioNome(),
                    Guid = Guid.NewGuid(),
                    InsertDate = DateTime.Now,
                    Tela = "AgendamentoProcessamento",
                    Message = $"Agendamento {id} excluído para carteira {agendamento.IdCarteira}"
                };
                new LogSistemaNegocio().Criar(log);

                return Json(new { Status = true, Message = "Agendamento excluído com sucesso!" }, JsonRequestBehavior.AllowGet);
            }
            catch (Exception ex)
            {
                return Json(new { Status = false, Message = "Erro ao excluir agendamento: " + ex.Message }, JsonRequestBehavior.AllowGet);
            }
        }

        [HttpPost]
        [ValidateInput(false)]
        [RecAuthorize("Agendamentos", PermissionType.Alteracao)]
        public JsonResult AlterarStatus(int id, bool ativo)
        {
            try
            {
                var negocio = new AgendamentoProcessamentoNegocio();
                // The full entity is loaded, only Ativo is changed, and Atualizar writes it back,
                // so the other fields keep their stored values.
                var agendamento = negocio.ListarPorId(id);

                if (agendamento == null)
                    return Json(new { Status = false, Message = "Agendamento não encontrado." }, JsonRequestBehavior.AllowGet);

                agendamento.Ativo = ativo;
                negocio.Atualizar(agendamento);

                return Json(new { Status = true, Message = ativo ? "Agendamento ativado com sucesso!" : "Agendamento desativado com sucesso!" }, JsonRequestBehavior.AllowGet);
            }
            catch (Exception ex)
            {
                return Json(new { Status = false, Message = "Erro ao alterar status: " + ex.Message }, JsonRequestBehavior.AllowGet);
            }
        }

        /// <summary>
        /// Lista agendamentos ordenados por horário de processamento com nome da carteira
        /// </summary>
        private List<AgendamentoProcessamento> ListarAgendamentosComNomeCarteira()
        {
            // Runs one GetCarteiraById call per schedule, so the number of carteira lookups grows
            // with the number of schedules.
            var negocio = new AgendamentoProcessamentoNegocio();
            var listaAgendamentos = negocio.ListarTodos();

            // Buscar nomes das carteiras
            var negocioCarteira = new CarteiraNegocio();

            foreach (var agendamento in listaAgendamentos)
            {
                var carteira = negocioCarteira.GetCarteiraById(agendamento.IdCarteira);
                // If the carteira is not found, a placeholder name is used instead. For example, a
                // schedule with IdCarteira 7 and no matching carteira shows "Carteira 7".
                agendamento.NomeCarteira = carteira?.Nome ?? $"Carteira {agendamento.IdCarteira}";
            }

            // Ordenar por horário (menor para maior)
            var listaOrdenada = listaAgendamentos.OrderBy(x => x.HorarioProcessamento).ToList();

            // Sorted by TimeSpan ascending, so 08:00 comes before 14:30. OrderBy is stable, so
            // schedules with equal times keep the order ListarTodos returned.
            return listaOrdenada;
        }

        /// <summary>
        /// Obtém lista de carteiras ativas para o dropdown
        /// </summary>
        private SelectList ObterListaCarteiras()
        {
            var negocio = new CarteiraNegocio();
            // The Ativo filter runs in memory on whatever ListarCarteirasCombo returns.
            var carteiras = negocio.ListarCarteirasCombo().Where(x => x.Ativo).ToList();

            // The label puts the id before the name. For example, id 12 with name "Alpha" becomes
            // "12 - Alpha".
            var lista = carteiras.OrderBy(x => x.Nome).Select(x => new
            {
                Id = x.Id,
                Nome = $"{x.Id} - {x.Nome}"
            }).ToList();

            // Id becomes the option value posted back as idCarteira to Salvar, and Nome is the
            // text shown to the user.
            return new SelectList(lista, "Id", "Nome");
        }

        #endregion
    }
}
