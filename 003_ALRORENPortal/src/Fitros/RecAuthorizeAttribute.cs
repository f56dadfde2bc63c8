using System;
using System.Web.Mvc;
using System.Web.Routing;
using ALROREN.Portal.Utils;
using Atlas.Rec.Utils;

namespace ALROREN.Portal.Fitros
{
    /// <summary>
    /// [RecAuthorize(tela, nível)]: sem o cookie do usuário logado vai para /Login; sem a permissão
    /// (VerificaAcesso) vai para Error/Unauthorized. Sem nível, qualquer acesso à tela basta.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
    public class RecAuthorizeAttribute : FilterAttribute, IAuthorizationFilter
    {
        public string ProgramaId { get; }
        public PermissionType? Permission { get; }

        public RecAuthorizeAttribute(string programaId)
        {
            ProgramaId = programaId;
        }

        public RecAuthorizeAttribute(string programaId, PermissionType permission)
        {
            ProgramaId = programaId;
            Permission = permission;
        }

        public void OnAuthorization(AuthorizationContext filterContext)
        {
            var usuario = VerificaAcesso.UsuarioLogado(filterContext.HttpContext);

            if (usuario == null)
            {
                filterContext.Result = new RedirectResult("~/Login");
                return;
            }

            if (!VerificaAcesso.AcessoLiberado(usuario, ProgramaId, (int?)Permission))
            {
                filterContext.Result = new RedirectToRouteResult(new RouteValueDictionary
                {
                    { "controller", "Error" },
                    { "action", "Unauthorized" }
                });
            }
        }
    }
}
