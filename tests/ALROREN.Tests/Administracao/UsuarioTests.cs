/*
 * Exercises user administration end to end. Users are created through UsuarioController and logged
 * in through LoginController. The user read back from the login cookie then drives the screens and
 * authorization filters. Passwords are checked against the stored hash and salt and through fresh
 * logins. E-mail checks read the messages that Admin.Email finds in the mail folder. Calls that
 * build links or send e-mail run inside Admin.NoContexto, so HttpContext.Current holds the request
 * while the action runs. Every login, profile and portfolio name is made unique, so each test sees
 * only its own rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Mvc;
using ALROREN.Model;
using ALROREN.Model.ViewModel;
using ALROREN.Portal.Controllers;
using ALROREN.Portal.Fitros;
using ALROREN.Tests.Portal;
using Atlas.Rec.Utils;
using Atlas.Rec.Utils.Utils;
using EvraTix;
using EvraTix.Repositorio;
using Newtonsoft.Json;
using Xunit;

namespace ALROREN.Tests.Administracao
{
    public class UsuarioTests
    {
        public UsuarioTests()
        {
            // xUnit makes a new instance per test, so this runs before every test.
            ContextoWeb.ManterAppConfig();
        }

        /// <summary>
        /// The message that both creation and AlterarSenha give when they reject a password.
        /// </summary>
        private const string RegraSenha = "A senha deve conter mínimo de 8 caracteres, letras maíscula, minúscula e número";

        private static ActionResult Criar(Usuario usuario)
        {
            // The request URL points at CriarUsuario, and the call runs with HttpContext.Current
            // set because creating a user also sends the welcome e-mail.
            var controller = Admin.Controller(new UsuarioController(), Admin.Administrador(), out var contexto, "http://localhost/Usuario/CriarUsuario");
            return Admin.NoContexto(contexto, () => controller.CriarUsuario(usuario));
        }

        /// <summary>
        /// Senha@2026 has 10 characters with upper and lower case letters and a digit, so it passes
        /// the RegraSenha rule; the teste.local address is what the e-mail checks search for.
        /// </summary>
        private static Usuario NovoUsuario(string login, int? perfilId = null)
        {
            return new Usuario
            {
                Nome = "Usuário " + login, Login = login, Email = login + "@teste.local", Senha = "Senha@2026",
                PerfilId = perfilId, Status = 1, AcessoUsuario = (int)TipoAcessoUsuarioEnum.INTERNO, TipoUsuario = EUsuario.USUARIO_BACK_OFFICE
            };
        }

        /// <summary>
        /// Reads the stored row by login; the tests expect null once a creation is refused or the
        /// user is deleted.
        /// </summary>
        private static Usuario Gravado(string login)
        {
            using (var negocio = new UsuarioNegocio())
                return negocio.ListarPorLogin(login);
        }

        /// <summary>Entra pelo LoginController e devolve o usuário do cookie gravado (ou null).</summary>
        private static Usuario Entrar(string login, string senha, out ActionResult resultado)
        {
            var controller = Admin.Controller(new LoginController(), null, out var contexto, "http://localhost/Login/Login");
            resultado = controller.Login(login, senha);
            // AllKeys is checked first because reading a missing name through Response.Cookies
            // creates an empty cookie; with the check, a failed login yields null.
            var cookie = contexto.Response.Cookies.AllKeys.Contains("nomeUsuarioLogado") ? contexto.Response.Cookies["nomeUsuarioLogado"] : null;
            // The cookie value goes through Criptography.Decode and then JSON deserialization into
            // a Usuario, which the tests then pass to Admin.Controller as the logged user.
            return cookie == null ? null : JsonConvert.DeserializeObject<Usuario>(Criptography.Decode(cookie.Value));
        }

        private static CarteiraModel NovaCarteira()
        {
            // Inserted straight through the repository with a fixed CNPJ and today's dates; only
            // Nome varies from one portfolio to the next.
            var carteira = new CarteiraModel { Guid = Guid.NewGuid(), Nome = Admin.Unico("Carteira "), Cnpj = "11222333000181", CodigoPas = 1, Ativo = true, DataInicio = DateTime.Today, DataTransferencia = DateTime.Today };
            using (var repositorio = new Repositorio<CarteiraModel>())
            {
                repositorio.Adicionar(carteira, false);
                repositorio.Commit();
            }
            return carteira;
        }

        [Fact]
        public void Usuario_criado_na_tela_entra_com_a_sua_senha_e_ve_so_as_carteiras_e_as_telas_dadas_a_ele()
        {
            var admin = Admin.Administrador();
            int consultaCarteira;
            using (var repositorio = new Repositorio<ALROREN.Model.Permissao>())
                consultaCarteira = repositorio.Get(x => x.Tela == "CadastroCarteira" && x.Acesso == (int)PermissionType.Read).First().Id;

            var nomePerfil = Admin.Unico("Perfil ");
            // The new profile grants that one permission and nothing else.
            Admin.Json(Admin.Controller(new PerfilController(), admin).CriarPerfil(new Perfil { Nome = nomePerfil, Descricao = "Só carteiras" }, consultaCarteira.ToString()));
            int perfilId;
            using (var negocio = new PerfilNegocio())
                perfilId = negocio.Listar().Single(x => x.Nome == nomePerfil).Id;

            var login = Admin.Unico("usu");
            // Creation answers under success, and the new Id is read back afterwards by login.
            Assert.True((bool)Admin.Json(Criar(NovoUsuario(login, perfilId)))["success"]);
            var id = Gravado(login).Id;

            var liberada = NovaCarteira();
            var outra = NovaCarteira();
            // Only the first portfolio is linked to the new user, so the second must stay hidden
            // from them.
            Assert.True((bool)Admin.Json(Admin.Controller(new UsuarioCarteiraController(), admin).CriarUsuario(new UsuarioCarteiraVM { IdUsuario = id, IdCarteiras = new[] { liberada.Id } }))["result"]);

            // A good login redirects, and the user in the cookie must be the row just created.
            var logado = Entrar(login, "Senha@2026", out var entrada);
            Assert.IsType<RedirectToRouteResult>(entrada);
            Assert.Equal(id, logado.Id);

            // Opened as this user, the Carteira screen lists the linked portfolio and not the
            // other one.
            var carteiras = (IEnumerable<CarteiraModel>)Assert.IsType<ViewResult>(Admin.Controller(new CadastroController(), logado).Carteira()).Model;
            Assert.Contains(carteiras, x => x.Id == liberada.Id);
            Assert.DoesNotContain(carteiras, x => x.Id == outra.Id);

            // A null Result after OnAuthorization means the filter let the request through.
            var telaDada = new AuthorizationContext { HttpContext = new System.Web.HttpContextWrapper(ContextoWeb.Novo("http://localhost/Cadastro/Carteira", logado)) };
            new RecAuthorizeAttribute("CadastroCarteira", PermissionType.Read).OnAuthorization(telaDada);
            Assert.Null(telaDada.Result);

            var outraTela = new AuthorizationContext { HttpContext = new System.Web.HttpContextWrapper(ContextoWeb.Novo("http://localhost/Usuario/Index", logado)) };
            // CadastroUsuario is outside the profile, so the filter sets a redirect to the
            // Unauthorized action.
            new RecAuthorizeAttribute("CadastroUsuario", PermissionType.View).OnAuthorization(outraTela);
            Assert.Equal("Unauthorized", Assert.IsType<RedirectToRouteResult>(outraTela.Result).RouteValues["action"]);
        }

        [Fact]
        public void Criar_grava_a_senha_em_hash_e_manda_o_email_de_boas_vindas_com_a_senha()
        {
            var login = Admin.Unico("usu");

            Assert.True((bool)Admin.Json(Criar(NovoUsuario(login)))["success"]);

            var gravado = Gravado(login);
            // Hashing the login, the plain password and the stored salt must give the stored
            // Senha, so the stored password is that hash and not the plain text.
            Assert.Equal(UsuarioNegocio.GetPasswordHash(login, "Senha@2026", gravado.Salt), gravado.Senha);
            // Admin.Email polls up to 150 times at 100 ms, about 15 seconds, and returns null if
            // no message has both the address and the subject.
            var email = Admin.Email(login + "@teste.local", "Seja Bem Vindo ao REC");
            Assert.NotNull(email);
        }

        [Fact]
        public void EsqueciSenha_manda_o_link_que_abre_RedefinirSenha_do_usuario()
        {
            var login = Admin.Unico("usu");
            Criar(NovoUsuario(login));
            var controller = Admin.Controller(new LoginController(), null, out var contexto, "http://localhost/Login/EsqueciSenha");

            // Runs inside the request context so that the action can build the link in the e-mail.
            Admin.NoContexto(contexto, () => controller.EsqueciSenha(login));

            // Corpo do .eml em base64; o primeiro href é o botão com o link.
            var email = Admin.Email(login + "@teste.local", "Recupera");
            // The body starts after the first blank line (CRLF CRLF, hence the + 4) and is decoded
            // from base64 as UTF-8 text.
            var corpo = Encoding.UTF8.GetString(Convert.FromBase64String(email.Substring(email.IndexOf("\r\n\r\n") + 4)));
            // Group 1 holds the address inside the first single-quoted href.
            var link = new Uri(Regex.Match(corpo, "href='([^']*)'").Groups[1].Value);
            // GetLeftPart(UriPartial.Path) drops the query, so only scheme, host and path are
            // compared.
            Assert.Equal("http://localhost/Login/RedefinirSenha", link.GetLeftPart(UriPartial.Path));
            // The token from the query must open RedefinirSenha for this user, whose name comes
            // back in ViewBag.Usuario.
            var tela = Assert.IsType<ViewResult>(Admin.Controller(new LoginController(), null).RedefinirSenha(HttpUtility.ParseQueryString(link.Query)["token"]));
            Assert.Equal("Usuário " + login, tela.ViewBag.Usuario);
        }

        [Fact]
        public void EsqueciSenha_pedido_por_outro_nome_do_servidor_manda_o_link_do_endereco_do_portal()
        {
            var login = Admin.Unico("usu");
            Criar(NovoUsuario(login));
            var controller = Admin.Controller(new LoginController(), null, out var contexto, "http://servidor-interno/Login/EsqueciSenha");

            Admin.NoContexto(contexto, () => controller.EsqueciSenha(login));

            var email = Admin.Email(login + "@teste.local", "Recupera");
            var corpo = Encoding.UTF8.GetString(Convert.FromBase64String(email.Substring(email.IndexOf("\r\n\r\n") + 4)));
            Assert.StartsWith("http://localhost/Login/RedefinirSenha?token=", Regex.Match(corpo, "href='([^']*)'").Groups[1].Value);
        }

        [Fact]
        public void Criar_e_AlterarSenha_gravam_a_senha_com_um_salt_de_cada_usuario()
        {
            var login = Admin.Unico("usu");
            var outro = Admin.Unico("usu");
            Criar(NovoUsuario(login));
            Criar(NovoUsuario(outro));
            var salt = Gravado(login).Salt;
            // Two users created the same way must get different salts.
            Assert.NotEqual(Gravado(outro).Salt, salt);

            // AlterarSenha is called as the user taken from the cookie of a real login.
            Admin.Controller(new UsuarioController(), Entrar(login, "Senha@2026", out _)).AlterarSenha("Nova@2026x");

            // Changing the password also replaces the salt, and the new password logs in.
            Assert.NotEqual(salt, Gravado(login).Salt);
            Assert.NotNull(Entrar(login, "Nova@2026x", out _));
        }

        [Fact]
        public void Criar_recusa_a_senha_fora_da_regra_e_o_login_repetido()
        {
            var login = Admin.Unico("usu");
            var fraca = NovoUsuario(login);
            // The password is all lower case with no digit, so it breaks the rule even though it
            // has 10 characters.
            fraca.Senha = "senhafraca";

            // A refused creation returns the partial form with the rule as the single model error
            // under the empty key, and nothing is stored.
            var recusada = Assert.IsType<PartialViewResult>(Criar(fraca));
            Assert.Equal(RegraSenha, recusada.ViewData.ModelState[""].Errors.Single().ErrorMessage);
            Assert.Null(Gravado(login));

            Criar(NovoUsuario(login));
            // A second create with the same login is refused with its own message under the same
            // key.
            var repetido = Assert.IsType<PartialViewResult>(Criar(NovoUsuario(login)));
            Assert.Equal("Existe um usuário com o mesmo login cadastrado!", repetido.ViewData.ModelState[""].Errors.Single().ErrorMessage);
        }

        [Fact]
        public void Editar_com_o_marcador_da_senha_mantem_a_senha_e_com_outra_senha_troca()
        {
            var login = Admin.Unico("usu");
            Criar(NovoUsuario(login));
            var id = Gravado(login).Id;
            var admin = Admin.Administrador();

            // The model the edit screen loads is posted back with only Nome changed.
            var tela = (Usuario)Assert.IsType<ViewResult>(Admin.Controller(new UsuarioController(), admin).EditarUsuario(id)).Model;
            tela.Nome = "Nome alterado";
            Assert.True((bool)Admin.Json(Admin.Controller(new UsuarioController(), admin).EditarUsuario(tela))["success"]);
            Assert.Equal("Nome alterado", Gravado(login).Nome);
            // The Senha value carried by the edit screen did not replace the password, because the
            // original password still logs in.
            Assert.NotNull(Entrar(login, "Senha@2026", out _));

            tela = (Usuario)Assert.IsType<ViewResult>(Admin.Controller(new UsuarioController(), admin).EditarUsuario(id)).Model;
            // A different value in Senha is taken as a new password: the old password fails and
            // the new one logs in.
            tela.Senha = "Outra@2026";
            Admin.Controller(new UsuarioController(), admin).EditarUsuario(tela);
            Assert.Null(Entrar(login, "Senha@2026", out _));
            Assert.NotNull(Entrar(login, "Outra@2026", out _));
        }

        [Fact]
        public void AlterarSenha_troca_a_senha_do_usuario_logado_e_recusa_a_senha_fora_da_regra()
        {
            var login = Admin.Unico("usu");
            Criar(NovoUsuario(login));
            var logado = Entrar(login, "Senha@2026", out _);

            // curta1A has upper and lower case letters and a digit but only 7 characters, one
            // short of 8, so it is refused with the RegraSenha message.
            var recusada = Admin.Json(Admin.Controller(new UsuarioController(), logado).AlterarSenha("curta1A"));
            Assert.False((bool)recusada["success"]);
            Assert.Equal(RegraSenha, (string)recusada["message"]);

            Assert.True((bool)Admin.Json(Admin.Controller(new UsuarioController(), logado).AlterarSenha("Nova@2026x"))["success"]);
            // A failed login returns a view whose ViewBag.Mensagem names the login.
            Assert.Null(Entrar(login, "Senha@2026", out var refusada));
            Assert.Equal("A autenticação falhou para o usuário " + login, ((ViewResult)refusada).ViewBag.Mensagem);
            Assert.NotNull(Entrar(login, "Nova@2026x", out _));
        }

        [Fact]
        public void Fixar_o_menu_depois_de_AlterarSenha_mantem_a_senha_nova()
        {
            var login = Admin.Unico("usu");
            Criar(NovoUsuario(login));
            var logado = Entrar(login, "Senha@2026", out _);
            // logado was read from the cookie before this change, so it is an older copy of the
            // user.
            Admin.Controller(new UsuarioController(), logado).AlterarSenha("Nova@2026x");

            // Pinning the menu through that older copy must not bring the old password back:
            // afterwards the new password logs in and the old one fails.
            Assert.True((bool)Admin.Json(Admin.Controller(new UsuarioController(), logado).PinnedMenu())["Check"]);

            Assert.NotNull(Entrar(login, "Nova@2026x", out _));
            Assert.Null(Entrar(login, "Senha@2026", out _));
        }

        [Fact]
        public void Deletar_exclui_o_usuario_e_as_carteiras_dele()
        {
            var login = Admin.Unico("usu");
            Criar(NovoUsuario(login));
            var id = Gravado(login).Id;
            var carteira = NovaCarteira();
            var admin = Admin.Administrador();
            // Links a portfolio first, so that the deletion has portfolio links to remove.
            Admin.Controller(new UsuarioCarteiraController(), admin).CriarUsuario(new UsuarioCarteiraVM { IdUsuario = id, IdCarteiras = new[] { carteira.Id } });

            // Deleting the user removes the row, the user's portfolio links and the user's line in
            // the ConsultaUsuarios grid.
            Assert.True((bool)Admin.Json(Admin.Controller(new UsuarioController(), admin).DeletarUsuario(id))["success"]);

            Assert.Null(Gravado(login));
            using (var negocio = new UsuarioCarteiraNegocio())
                Assert.Empty(negocio.ConsultaCarteirasUsuario(id));
            var grade = (IEnumerable<Usuario>)Assert.IsType<PartialViewResult>(Admin.Controller(new UsuarioController(), admin).ConsultaUsuarios()).Model;
            Assert.DoesNotContain(grade, x => x.Login == login);
        }
    }
}
