using System;
using System.Text;
using System.Web;
using System.Web.Mvc;
using ALROREN.Model;
using AtlasRec.Negocio.Helpers;
using Newtonsoft.Json;

namespace ALROREN.Portal.Controllers
{
    /// <summary>
    /// Entrada no sistema: login do back office (Security.UsuarioNegocio.Login) e do portal do cedente
    /// (LoginLc), recuperação de senha, confirmação da conta do cedente e saída.
    /// </summary>
    public class LoginController : Controller
    {
        public ActionResult Index()
        {
            return View("Login");
        }

        [HttpGet]
        public ActionResult Login()
        {
            return View();
        }

        [HttpPost]
        public ActionResult Login(string login, string senha)
        {
            ViewBag.Login = login;

            try
            {
                Usuario usuario;
                using (var usuarioNegocio = new EvraTix.Security.UsuarioNegocio())
                {
                    var cadastrado = usuarioNegocio.ConsultaUsuarioPorLogin(login ?? string.Empty);

                    usuario = cadastrado != null && cadastrado.IsUsuarioCedente
                        ? usuarioNegocio.LoginLc(login, senha ?? string.Empty)
                        : usuarioNegocio.Login(login ?? string.Empty, senha ?? string.Empty);

                    usuarioNegocio.InserirLogLogin(new LoginLog
                    {
                        LoginUsuario = usuario.Login,
                        Cliente = AppSettingsProvider.Get("ClienteControle"),
                        NomeAplicacao = AppSettingsProvider.Get("AplicationIIS"),
                        Produto = "REC"
                    });
                }

                // O usuário como a tela de usuários o lê (SenhaAntiga guarda o hash): BaseController.PinnedMenu
                // regrava o usuário do cookie com UsuarioNegocio.Atualizar(usuario, false).
                using (var usuarioNegocio = new EvraTix.UsuarioNegocio())
                {
                    GravarUsuarioLogado(usuarioNegocio.ListarPorId(usuario.Id));
                }

                return RedirectToAction("Index", "Home");
            }
            catch (Exception ex)
            {
                ViewBag.Mensagem = ex.Message;
                return View();
            }
        }

        public ActionResult Logout()
        {
            var cookie = new HttpCookie("nomeUsuarioLogado", string.Empty) { Expires = DateTime.Now.AddDays(-1) };
            Response.Cookies.Add(cookie);
            Session.Abandon();

            return Redirect("~/Login");
        }

        [HttpGet]
        public ActionResult EsqueciSenha()
        {
            return View();
        }

        [HttpPost]
        public ActionResult EsqueciSenha(string emailOuLogin)
        {
            try
            {
                using (var usuarioNegocio = new EvraTix.UsuarioNegocio())
                {
                    usuarioNegocio.EnviarEmailRecuperacaoSenha(emailOuLogin ?? string.Empty);
                }

                ViewBag.Enviado = true;
                ViewBag.Mensagem = "Enviamos um e-mail com o link para redefinir a senha.";
            }
            catch (Exception ex)
            {
                ViewBag.Mensagem = ex.Message;
            }

            return View();
        }

        [HttpGet]
        public ActionResult RedefinirSenha(string token)
        {
            ViewBag.Token = token;

            try
            {
                using (var usuarioNegocio = new EvraTix.UsuarioNegocio())
                {
                    ViewBag.Usuario = usuarioNegocio.ValidarTokenRecuperacao(token).Nome;
                }
            }
            catch (Exception ex)
            {
                ViewBag.TokenInvalido = true;
                ViewBag.Mensagem = ex.Message;
            }

            return View();
        }

        [HttpPost]
        public ActionResult RedefinirSenha(string token, string novaSenha, string confirmacaoSenha)
        {
            ViewBag.Token = token;

            if (novaSenha != confirmacaoSenha)
            {
                ViewBag.Mensagem = "A confirmação não confere com a nova senha.";
                return View();
            }

            try
            {
                using (var usuarioNegocio = new EvraTix.UsuarioNegocio())
                {
                    usuarioNegocio.RedefinirSenhaComToken(token, novaSenha);
                }

                TempData["Mensagem"] = "Senha redefinida. Entre com a nova senha.";
                return RedirectToAction("Login");
            }
            catch (Exception ex)
            {
                ViewBag.Mensagem = ex.Message;
                return View();
            }
        }

        /// <summary>
        /// Link do e-mail de boas-vindas do cedente (UsuarioNegocio.CriarLC): hash = base64 de "Id$Email".
        /// Ativa o usuário.
        /// </summary>
        public ActionResult ConfirmarConta(string hash)
        {
            try
            {
                var dados = Encoding.UTF8.GetString(Convert.FromBase64String(hash ?? string.Empty)).Split('$');

                using (var usuarioNegocio = new EvraTix.UsuarioNegocio())
                {
                    var usuario = dados.Length == 2 && int.TryParse(dados[0], out var id) ? usuarioNegocio.ListarPorId(id) : null;

                    if (usuario == null || usuario.Email != dados[1])
                        throw new Exception("Link de confirmação inválido.");

                    usuario.Status = 1;
                    usuarioNegocio.Atualizar(usuario, false);
                }

                ViewBag.Mensagem = "Cadastro ativado. Entre com o seu usuário e senha.";
            }
            catch (Exception ex)
            {
                ViewBag.Mensagem = ex.Message;
            }

            return View();
        }

        // Como BaseController.PinnedMenu regrava: JSON do usuário codificado, por CookieExpirationHours horas.
        private void GravarUsuarioLogado(Usuario usuario)
        {
            var usuarioJson = JsonConvert.SerializeObject(usuario);
            var cookie = new HttpCookie("nomeUsuarioLogado", Atlas.Rec.Utils.Utils.Criptography.Encode(usuarioJson))
            {
                Expires = DateTime.Now.AddHours(GetCookieExpirationHours())
            };

            Response.Cookies.Add(cookie);
            Session["nomeUsuarioLogado"] = usuario.Nome;
        }

        private static int GetCookieExpirationHours()
        {
            return int.TryParse(AppSettingsProvider.Get("CookieExpirationHours"), out var horas) ? horas : 9;
        }
    }
}
