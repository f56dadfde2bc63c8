/*
 * Exercises the system log and the master SQL screen through their controllers. The first test
 * raises an exception through a controller's exception filter and takes the GUID placed in the
 * error view's ViewData. It then finds the same log by that GUID, by its numeric id and by a
 * one-day date filter, and checks that the previous day's filter leaves it out. Other tests check
 * the redirect reasons when a GUID search finds nothing. They also check that the master screen
 * runs a SELECT only with the marker prefix and only for a master user, and that it blocks
 * structural and EXEC commands.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using ALROREN.Model;
using ALROREN.Model.ViewModels;
using ALROREN.Portal.Controllers;
using ALROREN.Tests.Portal;
using Xunit;

namespace ALROREN.Tests.Administracao
{
    public class LogSistemaMasterTests
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so ContextoWeb.ManterAppConfig runs before
        /// each one.
        /// </summary>
        public LogSistemaMasterTests()
        {
            ContextoWeb.ManterAppConfig();
        }

        /// <summary>
        /// Prefix put before the SQL text sent to ExecutarQuery; the tests show that without it the
        /// master screen answers "Acesso negado!" even for a master user.
        /// </summary>
        private const string Marcador = "--TMDNW--cmdSELECT";

        [Fact]
        public void Erro_de_uma_tela_fica_no_log_e_e_achado_pelo_guid_e_pelo_periodo()
        {
            var admin = Admin.Administrador();
            var tela = Admin.Controller(new UsuarioController(), admin);
            // The route values name the screen in the log: controller and action come back joined
            // as "Usuario/Index", which the Tela assertion below checks.
            tela.RouteData.Values["controller"] = "Usuario";
            tela.RouteData.Values["action"] = "Index";
            var mensagem = Admin.Unico("Falha de teste ");
            var erro = new ExceptionContext(tela.ControllerContext, new InvalidOperationException(mensagem));

            ((IExceptionFilter)tela).OnException(erro);

            // The cast to Guid holds only if the handler stored a Guid value, not its text, under
            // ErrorGuid.
            var guid = (Guid)Assert.IsType<ViewResult>(erro.Result).ViewData["ErrorGuid"];
            var logs = Admin.Controller(new LogSistemaController(), admin);
            // BuscarPorGuid takes the GUID as a string and answers with the Detalhes view holding
            // the stored LogSistema.
            var detalhes = Assert.IsType<ViewResult>(logs.BuscarPorGuid(guid.ToString()));
            Assert.Equal("Detalhes", detalhes.ViewName);
            var log = Assert.IsType<LogSistema>(detalhes.Model);
            Assert.Equal(mensagem, log.Message);
            Assert.Equal(admin.Nome, log.Usuario);
            Assert.Equal("Usuario/Index", log.Tela);
            // Opening Detalhes by numeric id must lead back to the same GUID, so both lookups
            // reach one record.
            Assert.Equal(guid, ((LogSistema)Assert.IsType<ViewResult>(logs.Detalhes(log.Id)).Model).Guid);

            // Dates reach the filter as yyyy-MM-dd strings; the same day as start and end gives a
            // one-day range that must include a log written now.
            var hoje = DateTime.Today.ToString("yyyy-MM-dd");
            var doDia = (List<LogSistema>)Assert.IsType<PartialViewResult>(logs.ConsultarLogs(new LogSistemaFiltroViewModel { DataInicialString = hoje, DataFinalString = hoje })).Model;
            Assert.Contains(doDia, x => x.Guid == guid);
            // Yesterday's one-day range must not contain the log, which shows the filter bounds
            // the dates instead of listing every log.
            var ontem = DateTime.Today.AddDays(-1).ToString("yyyy-MM-dd");
            var doDiaAnterior = (List<LogSistema>)Assert.IsType<PartialViewResult>(logs.ConsultarLogs(new LogSistemaFiltroViewModel { DataInicialString = ontem, DataFinalString = ontem })).Model;
            Assert.DoesNotContain(doDiaAnterior, x => x.Guid == guid);
        }

        /// <summary>
        /// Three kinds of bad input each get their own TempData message: empty text, text that does
        /// not parse as a GUID, and a well-formed GUID with no stored log.
        /// </summary>
        [Theory]
        [InlineData("", "GUID não informado")]
        [InlineData("nao-e-guid", "GUID inválido ou log não encontrado")]
        [InlineData("0b5e6f2a-0000-4000-8000-000000000000", "Log não encontrado para o GUID informado")]
        public void BuscarPorGuid_sem_log_volta_a_lista_com_o_motivo(string guid, string motivo)
        {
            var logs = Admin.Controller(new LogSistemaController(), Admin.Administrador());

            // Every miss redirects to Index instead of showing an error view, and the reason
            // travels in TempData["Erro"] so it outlives the redirect.
            var resultado = Assert.IsType<RedirectToRouteResult>(logs.BuscarPorGuid(guid));

            Assert.Equal("Index", resultado.RouteValues["action"]);
            Assert.Equal(motivo, logs.TempData["Erro"]);
        }

        [Fact]
        public void Master_executa_a_consulta_e_devolve_colunas_e_linhas()
        {
            // master: true gives the administrator the master flag that ExecutarQuery checks; a
            // plain administrator is refused below.
            var master = Admin.Controller(new MasterController(), Admin.Administrador(master: true));

            // The marker is joined straight to the SELECT with no separator, and the query still
            // succeeds.
            var resposta = Admin.Json(master.ExecutarQuery(Marcador + "SELECT Login, Nome FROM Usuario WHERE Login = 'admin'"));

            Assert.True((bool)resposta["success"]);
            // columns lists the selected names in SELECT order, and each entry of results is keyed
            // by those names.
            Assert.Equal(new[] { "Login", "Nome" }, resposta["columns"].Select(x => (string)x));
            Assert.Equal("admin", (string)resposta["results"].Single()["Login"]);
        }

        [Fact]
        public void Master_recusa_sem_o_marcador_da_tela_a_quem_nao_e_master_e_comandos_de_estrutura()
        {
            var master = Admin.Administrador(master: true);

            // Three refusals with different messages: no marker gives "Acesso negado!", a
            // non-master with the marker gives "Acesso negado!!", and a master sending DROP gets
            // the security message; only the punctuation tells the first two apart.
            Assert.Equal("Acesso negado!", (string)Admin.Json(Admin.Controller(new MasterController(), master).ExecutarQuery("SELECT 1"))["message"]);
            Assert.Equal("Acesso negado!!", (string)Admin.Json(Admin.Controller(new MasterController(), Admin.Administrador()).ExecutarQuery(Marcador + "SELECT 1"))["message"]);
            Assert.Equal("Comando SQL não permitido por questões de segurança.", (string)Admin.Json(Admin.Controller(new MasterController(), master).ExecutarQuery(Marcador + "DROP TABLE Usuario"))["message"]);

            // ValidarQuery is called without the marker, and a batch joining an UPDATE with an
            // EXEC is rejected as a whole.
            var validacao = Admin.Json(Admin.Controller(new MasterController(), master).ValidarQuery("UPDATE Usuario SET Nome = Nome; EXEC sp_who"));
            Assert.False((bool)validacao["success"]);
            Assert.Equal("Comando bloqueado por questões de segurança", (string)validacao["message"]);

            // Opening the master screen as a plain administrator redirects to Home, with the
            // reason in TempData["MensagemErro"].
            var tela = Admin.Controller(new MasterController(), Admin.Administrador());
            Assert.Equal("Home", Assert.IsType<RedirectToRouteResult>(tela.Index()).RouteValues["controller"]);
            Assert.Equal("Acesso negado.", tela.TempData["MensagemErro"]);
        }
    }
}
