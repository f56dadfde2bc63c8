/*
 * Checks RecAuthorizeAttribute with a new profile that has only the read permission for
 * CadastroCarteira. The user exists only in the request cookie. The filter's Result must stay null
 * when the permission is there, and must be a redirect to Error/Unauthorized when it is not.
 */
using System.Linq;
using System.Web;
using System.Web.Mvc;
using ALROREN.Model;
using ALROREN.Portal.Fitros;
using Atlas.Rec.Utils;
using EvraTix;
using EvraTix.Repositorio;
using Xunit;

namespace ALROREN.Tests.Portal
{
    public class RecAuthorizeTests
    {
        public RecAuthorizeTests()
        {
            // Runs before each test so that App.config connection strings stay visible once
            // System.Web is in use.
            ContextoWeb.ManterAppConfig();
        }

        // Usuário (só no cookie) cujo perfil tem apenas a consulta de CadastroCarteira.
        private static AuthorizationContext RequisicaoDeUsuarioComConsultaDeCarteira()
        {
            int permissaoId;
            using (var repositorio = new Repositorio<Permissao>())
                permissaoId = repositorio.Get(x => x.Tela == "CadastroCarteira" && x.Acesso == (int)PermissionType.Read).First().Id;

            int perfilId;
            using (var negocio = new PerfilNegocio())
            {
                negocio.Criar(new Perfil { Nome = "Só consulta de carteiras", Descricao = "teste" }, permissaoId.ToString());
                // The profile with the highest Id is taken to be the one just created.
                perfilId = negocio.Listar().OrderByDescending(x => x.Id).First().Id;
            }

            // Id -1 marks a user that is not in the database; only the cookie carries it.
            var usuario = new Usuario { Id = -1, Login = "perfilteste", Nome = "Perfil teste", PerfilId = perfilId };
            var contexto = ContextoWeb.Novo("http://localhost/Cadastro/Carteira", usuario);
            return new AuthorizationContext { HttpContext = new HttpContextWrapper(contexto) };
        }

        [Fact]
        public void Perfil_com_a_permissao_da_tela_e_do_nivel_entra()
        {
            var requisicao = RequisicaoDeUsuarioComConsultaDeCarteira();

            new RecAuthorizeAttribute("CadastroCarteira", PermissionType.Consultar).OnAuthorization(requisicao);

            // A null Result means the filter let the request through.
            Assert.Null(requisicao.Result);
        }

        [Fact]
        public void Perfil_sem_o_nivel_pedido_vai_para_nao_autorizado()
        {
            var requisicao = RequisicaoDeUsuarioComConsultaDeCarteira();

            new RecAuthorizeAttribute("CadastroCarteira", PermissionType.Delete).OnAuthorization(requisicao);

            // Asking for Delete on a read-only profile redirects to Error/Unauthorized.
            var destino = Assert.IsType<RedirectToRouteResult>(requisicao.Result);
            Assert.Equal("Error", destino.RouteValues["controller"]);
            Assert.Equal("Unauthorized", destino.RouteValues["action"]);
        }
    }
}
