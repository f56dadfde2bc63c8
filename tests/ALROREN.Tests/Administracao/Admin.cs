using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Web;
using System.Web.Mvc;
using ALROREN.Model;
using ALROREN.Tests.Portal;
using Newtonsoft.Json.Linq;
using Xunit;

namespace ALROREN.Tests.Administracao
{
    /// <summary>
    /// Apoio aos testes das telas de administração: controllers com o usuário logado no cookie,
    /// respostas JSON e os e-mails que o stand-in de serviços grava em ALROREN_MAIL_DIR.
    /// </summary>
    internal static class Admin
    {
        public static string Unico(string prefixo)
        {
            return prefixo + Guid.NewGuid().ToString("N").Substring(0, 10);
        }

        /// <summary>O administrador do seed como o cookie do login o traz.</summary>
        public static Usuario Administrador(bool sat = false, bool master = false)
        {
            using (var negocio = new EvraTix.UsuarioNegocio())
            {
                var usuario = negocio.ListarPorLogin("admin");
                usuario.UserSat = sat;
                usuario.UserMaster = master;
                return usuario;
            }
        }

        public static T Controller<T>(T controller, Usuario logado, out HttpContext contexto, string url = "http://localhost/") where T : Controller
        {
            contexto = ContextoWeb.Novo(url, logado);
            return ContextoWeb.Preparar(controller, contexto);
        }

        public static T Controller<T>(T controller, Usuario logado) where T : Controller
        {
            return Controller(controller, logado, out _);
        }

        /// <summary>Roda a ação com o contexto em HttpContext.Current, de onde o negócio lê a URL do site.</summary>
        public static TR NoContexto<TR>(HttpContext contexto, Func<TR> acao)
        {
            HttpContext.Current = contexto;
            try
            {
                return acao();
            }
            finally
            {
                HttpContext.Current = null;
            }
        }

        public static JObject Json(ActionResult resultado)
        {
            return JObject.FromObject(Assert.IsAssignableFrom<JsonResult>(resultado).Data);
        }

        /// <summary>O e-mail enviado ao destinatário com o assunto, esperando até 15 s.</summary>
        public static string Email(string destinatario, string assunto)
        {
            var pasta = Environment.GetEnvironmentVariable("ALROREN_MAIL_DIR");
            for (var i = 0; i < 150; i++)
            {
                if (pasta != null && Directory.Exists(pasta))
                {
                    var email = Directory.GetFiles(pasta, "*.eml").Select(File.ReadAllText)
                        .FirstOrDefault(t => t.Contains(destinatario) && t.Contains(assunto));
                    if (email != null)
                        return email;
                }
                Thread.Sleep(100);
            }
            return null;
        }
    }
}
