using System;
using System.Collections;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Web;
using System.Web.Configuration;
using System.Web.Mvc;
using System.Web.Routing;
using System.Web.Security;
using System.Web.SessionState;
using ALROREN.Model;
using Atlas.Rec.Utils.Utils;
using Newtonsoft.Json;

namespace ALROREN.Tests.Portal
{
    /// <summary>
    /// Requisição ao portal fora do servidor web, com sessão e, quando informado, o cookie do usuário
    /// logado como o login o grava.
    /// </summary>
    internal static class ContextoWeb
    {
        private static readonly object Trava = new object();
        private static bool appConfigMantido;

        /// <summary>
        /// No Mono, o primeiro uso do System.Web (um cookie, um contexto) troca a configuração de
        /// ConfigurationManager pela de um site, que fora do servidor não vê o App.config dos testes
        /// (as connection strings somem). Depois dessa troca, volta a configuração do App.config.
        /// Fora do servidor, com HttpContext.Current, o Mono procura a configuração pelo caminho da
        /// requisição e não a acha (MachineKey.Protect/Unprotect falham): o caminho "/" fica registrado como
        /// o da aplicação, e a MachineKey começa aqui, sem requisição.
        /// </summary>
        public static void ManterAppConfig()
        {
            lock (Trava)
            {
                if (appConfigMantido)
                    return;

                new HttpCookie("configuracao");
                var campo = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.NonPublic | BindingFlags.Static);
                var cliente = typeof(ConfigurationManager).Assembly.GetType("System.Configuration.ClientConfigurationSystem");
                if (campo != null && cliente != null)
                    campo.SetValue(null, Activator.CreateInstance(cliente, true));

                var web = typeof(WebConfigurationManager);
                ((Hashtable)web.GetField("configPaths", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null))["/"] = Activator.CreateInstance(
                    web.GetNestedType("ConfigPath", BindingFlags.NonPublic), BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance, null, new object[] { "/", false }, null);
                MachineKey.Protect(new byte[1]);
                appConfigMantido = true;
            }
        }

        public static HttpContext Novo(string url, Usuario usuarioLogado = null)
        {
            ManterAppConfig();

            var contexto = new HttpContext(new HttpRequest("", url, ""), new HttpResponse(new StringWriter()));
            var sessao = new HttpSessionStateContainer("teste", new SessionStateItemCollection(), new HttpStaticObjectsCollection(),
                20, true, HttpCookieMode.UseCookies, SessionStateMode.InProc, false);
            SessionStateUtility.AddHttpSessionStateToContext(contexto, sessao);

            if (usuarioLogado != null)
                contexto.Request.Cookies.Add(new HttpCookie("nomeUsuarioLogado", Criptography.Encode(JsonConvert.SerializeObject(usuarioLogado))));

            return contexto;
        }

        public static T Preparar<T>(T controller, HttpContext contexto) where T : Controller
        {
            controller.ControllerContext = new ControllerContext(new HttpContextWrapper(contexto), new RouteData(), controller);
            return controller;
        }

        /// <summary>
        /// Roda, como o MVC antes da ação, os filtros de autorização do controller e da ação (RecAuthorize,
        /// ValidateAntiForgeryToken) numa requisição do usuário; null quando a ação fica liberada.
        /// </summary>
        public static ActionResult Autorizar(Type controller, string acao, Usuario usuarioLogado)
        {
            var contexto = Novo("http://localhost/", usuarioLogado);
            var autorizacao = new AuthorizationContext { HttpContext = new HttpContextWrapper(contexto), Controller = (ControllerBase)Activator.CreateInstance(controller) };
            HttpContext.Current = contexto;
            try
            {
                foreach (var filtro in controller.GetCustomAttributes(true).Concat(controller.GetMethod(acao).GetCustomAttributes(true)).OfType<IAuthorizationFilter>())
                    if (autorizacao.Result == null)
                        filtro.OnAuthorization(autorizacao);
            }
            finally
            {
                HttpContext.Current = null;
            }
            return autorizacao.Result;
        }
    }
}
