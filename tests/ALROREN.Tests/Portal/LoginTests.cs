/*
 * Integration tests for the portal login flow, run against a real repository. Each test seeds a
 * fresh active user, then calls LoginController.Login through a fake web context and checks the
 * redirect or view, plus the response cookie and session. One test builds a cookie by hand and
 * passes it to RecAuthorizeAttribute to check that it is rejected. Another test changes the shared
 * password-deadline parameter for its run and restores it in a finally block.
 */
using System;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Mvc;
using ALROREN.Model;
using ALROREN.Portal.Controllers;
using ALROREN.Portal.Fitros;
using Atlas.Rec.Utils;
using Atlas.Rec.Utils.Utils;
using EvraTix;
using EvraTix.Repositorio;
using Newtonsoft.Json;
using Xunit;

namespace ALROREN.Tests.Portal
{
    public class LoginTests
    {
        public LoginTests()
        {
            // xUnit builds a new instance for each test, so this setup runs before every test.
            ContextoWeb.ManterAppConfig();
        }

        // Usuário ativo gravado como UsuarioNegocio.Criar grava (hash de login.senha.salt), com o salt b538d0ea do seed.
        private static string NovoUsuario(string senha, int tipoUsuario, DateTime alteracaoSenha)
        {
            // The random 10-character suffix gives each test its own login, so repeated runs
            // against the same database do not collide on an existing user.
            var login = "teste" + Guid.NewGuid().ToString("N").Substring(0, 10);
            using (var repositorio = new Repositorio<Usuario>())
            {
                repositorio.Adicionar(new Usuario
                {
                    Guid = Guid.NewGuid(), Nome = "Usuário " + login, Login = login, Email = login + "@teste.local",
                    Senha = UsuarioNegocio.GetPasswordHash(login, senha, "b538d0ea"), Salt = "b538d0ea",
                    Ativo = true, Status = 1, TipoUsuario = tipoUsuario, DataAlteracaoSenha = alteracaoSenha
                });
                repositorio.Commit();
            }
            return login;
        }

        /// <summary>
        /// The out parameter hands back the fake context so the tests can inspect the response
        /// cookies and the session that the controller wrote.
        /// </summary>
        private static LoginController Controller(out System.Web.HttpContext contexto)
        {
            contexto = ContextoWeb.Novo("http://localhost/Login/Login");
            return ContextoWeb.Preparar(new LoginController(), contexto);
        }

        [Fact]
        public void Login_com_a_senha_certa_grava_o_usuario_no_cookie_e_na_sessao_e_vai_para_o_inicio()
        {
            var login = NovoUsuario("Senha@123", EUsuario.USUARIO_BACK_OFFICE, DateTime.Now);

            var resultado = Controller(out var contexto).Login(login, "Senha@123");

            var destino = Assert.IsType<RedirectToRouteResult>(resultado);
            Assert.Equal("Home", destino.RouteValues["controller"]);
            Assert.Equal("Index", destino.RouteValues["action"]);
            Assert.Contains("nomeUsuarioLogado", contexto.Response.Cookies.AllKeys);
            var cookie = contexto.Response.Cookies["nomeUsuarioLogado"];
            // The cookie value is not plain JSON; it has to go through Criptography.Decode before
            // it can be deserialized into a Usuario.
            var usuario = JsonConvert.DeserializeObject<Usuario>(Criptography.Decode(cookie.Value));
            Assert.Equal(login, usuario.Login);
            // The check uses a one-hour window measured at assertion time rather than an exact
            // instant, because the clock moves on after the controller has set the expiry.
            Assert.True(cookie.Expires > DateTime.Now.AddHours(8) && cookie.Expires <= DateTime.Now.AddHours(9));
            Assert.Equal(usuario.Nome, contexto.Session["nomeUsuarioLogado"]);
        }

        [Fact]
        public void Cookie_com_o_json_do_usuario_alterado_a_mao_conta_como_sem_login()
        {
            var login = NovoUsuario("Senha@123", EUsuario.USUARIO_BACK_OFFICE, DateTime.Now);
            Controller(out var contexto).Login(login, "Senha@123");
            var usuario = JsonConvert.DeserializeObject<Usuario>(Criptography.Decode(contexto.Response.Cookies["nomeUsuarioLogado"].Value));
            // Flipping UserSat stands for a manual change to the user data carried in the cookie.
            usuario.UserSat = true;

            // O JSON do usuário, com UserSat, em base64 no cookie: o que se escreve à mão.
            var requisicao = ContextoWeb.Novo("http://localhost/ConfiguracaoSistema");
            // The forged value is plain Base64 of the JSON, not the Criptography encoding that the
            // login writes.
            requisicao.Request.Cookies.Add(new HttpCookie("nomeUsuarioLogado", Convert.ToBase64String(Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(usuario)))));
            var autorizacao = new AuthorizationContext { HttpContext = new HttpContextWrapper(requisicao) };
            new RecAuthorizeAttribute("ConfiguracaoSistema", PermissionType.View).OnAuthorization(autorizacao);

            // A redirect to ~/Login shows that a cookie not produced by the login's encoding is
            // treated as having no login, even though its JSON is valid.
            Assert.Equal("~/Login", Assert.IsType<RedirectResult>(autorizacao.Result).Url);
        }

        [Fact]
        public void Login_com_a_senha_errada_volta_ao_formulario_com_a_mensagem_do_negocio()
        {
            var login = NovoUsuario("Senha@123", EUsuario.USUARIO_BACK_OFFICE, DateTime.Now);

            var resultado = Controller(out var contexto).Login(login, "Errada@123");

            var tela = Assert.IsType<ViewResult>(resultado);
            Assert.Equal("A autenticação falhou para o usuário " + login, tela.ViewBag.Mensagem);
            // A failed authentication must not leave the user cookie behind.
            Assert.DoesNotContain("nomeUsuarioLogado", contexto.Response.Cookies.AllKeys);
        }

        [Fact]
        public void Login_com_a_senha_vencida_volta_ao_formulario_com_a_data_do_vencimento()
        {
            // The password was changed 40 days before today, so it is already past a 30-day
            // deadline.
            var alteracao = DateTime.Today.AddDays(-40);
            var login = NovoUsuario("Senha@123", (int)TipoUsuarioEnum.GESTOR, alteracao);

            DadosParametros parametros;
            int prazoOriginal;
            using (var negocio = new DadosParametrosNegocio())
            {
                parametros = negocio.ListarPrimeiro();
                prazoOriginal = parametros.PrazoVencimentoSenha;
                // This parameter row is shared by every test, which is why the original value is
                // saved first and restored afterwards.
                parametros.PrazoVencimentoSenha = 2; // 30 dias
                negocio.Atualizar(parametros);
            }

            // The finally block puts the deadline back even when an assertion fails, so later
            // tests see the original setting.
            try
            {
                var resultado = Controller(out var contexto).Login(login, "Senha@123");

                var tela = Assert.IsType<ViewResult>(resultado);
                // The expiry date is the change date plus 30 days. For example, a change made 40
                // days ago gives a date that fell 10 days ago.
                Assert.Equal(string.Format("Senha expirada em {0:dd/MM/yyyy}, por favor atualize a senha.", alteracao.AddDays(30)), tela.ViewBag.Mensagem);
                Assert.DoesNotContain("nomeUsuarioLogado", contexto.Response.Cookies.AllKeys);
            }
            finally
            {
                using (var negocio = new DadosParametrosNegocio())
                {
                    parametros = negocio.ListarPrimeiro();
                    parametros.PrazoVencimentoSenha = prazoOriginal;
                    negocio.Atualizar(parametros);
                }
            }
        }
    }
}
