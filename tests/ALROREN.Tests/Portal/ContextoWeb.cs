using System.IO;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using System.Web.SessionState;
using ALROREN.Model;
using Atlas.Rec.Utils.Utils;
using Newtonsoft.Json;

namespace ALROREN.Tests.Portal
{
    /// <summary>
    /// Requisição ao portal fora do servidor web, com sessão e, quando informado, o cookie do usuário
    /// logado como o login o grava. Fica fora de HttpContext.Current: com ele, o Mono lê a configuração
    /// como a de um site (Web.config), e não a do App.config dos testes.
    /// </summary>
    internal static class ContextoWeb
    {
        public static HttpContext Novo(string url, Usuario usuarioLogado = null)
        {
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
    }
}
