/*
 * Drives the permission catalog, profiles and direct user grants through their MVC controllers as
 * the seeded administrator from the Admin helper. It then checks the outcome with
 * VerificaAcesso.AcessoLiberado, the controllers' grids or the Negocio classes. Tests that create
 * data build their own screen names, profile names and users with Admin.Unico, so a lookup by name
 * with Single finds exactly the row that test made. A user gets a permission either through the
 * profile in PerfilId or directly through UsuarioPermissao. The tests check that removing the
 * link, the profile or the catalog entry takes that access away again.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using ALROREN.Model;
using ALROREN.Portal.Controllers;
using ALROREN.Portal.Utils;
using ALROREN.Tests.Portal;
using Atlas.Rec.Utils;
using EvraTix;
using EvraTix.Repositorio;
using Xunit;

namespace ALROREN.Tests.Administracao
{
    public class PerfilPermissaoTests
    {
        public PerfilPermissaoTests()
        {
            // xUnit builds a new instance for every test, so this runs before each one.
            ContextoWeb.ManterAppConfig();
        }

        /// <summary>
        /// Inserts the user straight through the repository rather than a controller, so no
        /// password rule or e-mail is involved; the generated Id is only known after Commit, hence
        /// the reload by the unique login.
        /// </summary>
        private static int NovoUsuario(int? perfilId = null)
        {
            var login = Admin.Unico("perm");
            using (var repositorio = new Repositorio<Usuario>())
            {
                repositorio.Adicionar(new Usuario { Guid = System.Guid.NewGuid(), Nome = login, Login = login, Ativo = true, Status = 1, PerfilId = perfilId, DataAlteracaoSenha = System.DateTime.Now }, false);
                repositorio.Commit();
            }
            using (var negocio = new UsuarioNegocio())
                return negocio.ListarPorLogin(login).Id;
        }

        /// <summary>
        /// Creates the permission through PermissaoController as the screen does, then finds the
        /// row by its screen name; Single throws if the name matched none or several rows, which
        /// the unique name from Admin.Unico avoids.
        /// </summary>
        private static ALROREN.Model.Permissao NovaPermissao(string tela, PermissionType acesso)
        {
            var controller = Admin.Controller(new PermissaoController(), Admin.Administrador());
            Admin.Json(controller.CriarPermissao(new ALROREN.Model.Permissao { Nome = tela + " - teste", Tela = tela, Acesso = (int)acesso }));
            using (var negocio = new PermissaoNegocio())
                return negocio.ListarTodasPermissoes().Single(x => x.Tela == tela);
        }

        /// <summary>
        /// Builds a user with just Id and PerfilId; passing a null PerfilId checks access that
        /// comes from direct grants alone.
        /// </summary>
        private static bool Liberado(int usuarioId, int? perfilId, string tela, PermissionType acesso)
        {
            return VerificaAcesso.AcessoLiberado(new Usuario { Id = usuarioId, PerfilId = perfilId }, tela, (int)acesso);
        }

        [Fact]
        public void Permissao_criada_no_catalogo_entra_no_perfil_e_libera_so_a_sua_tela_e_o_seu_nivel()
        {
            var tela = Admin.Unico("Tela");
            // The blank creation form lists the access levels in ViewData["Acessos"], keyed by the
            // numeric level.
            var acessos = (Dictionary<int, string>)Assert.IsType<ViewResult>(Admin.Controller(new PermissaoController(), Admin.Administrador()).CriarPermissao()).ViewData["Acessos"];
            // Levels 1 to 4 must read Consulta, Inclusão, Alteração and Exclusão, in that order.
            Assert.Equal(new[] { "Consulta", "Inclusão", "Alteração", "Exclusão" }, new[] { 1, 2, 3, 4 }.Select(x => acessos[x]));
            var permissao = NovaPermissao(tela, PermissionType.Update);

            var nomePerfil = Admin.Unico("Perfil ");
            var perfis = Admin.Controller(new PerfilController(), Admin.Administrador());
            // CriarPerfil takes the linked permission ids as a string, here one id, and the JSON
            // answer reports success under result.
            Assert.True((bool)Admin.Json(perfis.CriarPerfil(new Perfil { Nome = nomePerfil, Descricao = "teste" }, permissao.Id.ToString()))["result"]);
            int perfilId;
            using (var negocio = new PerfilNegocio())
                perfilId = negocio.Listar().Single(x => x.Nome == nomePerfil).Id;
            var usuario = NovoUsuario(perfilId);

            // The test expects the grant created as Update to answer for Alterar, while Excluir on
            // the same screen and any other screen stay closed.
            Assert.True(Liberado(usuario, perfilId, tela, PermissionType.Alterar));
            Assert.False(Liberado(usuario, perfilId, tela, PermissionType.Excluir));
            Assert.False(Liberado(usuario, perfilId, "CadastroUsuario", PermissionType.Read));

            var edicao = (Perfil)Assert.IsType<ViewResult>(Admin.Controller(new PerfilController(), Admin.Administrador()).EditarPerfil(perfilId)).Model;
            Assert.Contains(edicao.PerfilPermissao, x => x.PermissaoId == permissao.Id);
            edicao.PerfilPermissao = null; // o formulário não devolve os vínculos
            // Saving with an empty permission list replaces the profile's links, so the same user
            // loses Alterar at once.
            Admin.Controller(new PerfilController(), Admin.Administrador()).EditarPerfil(edicao, "");
            Assert.False(Liberado(usuario, perfilId, tela, PermissionType.Alterar));
        }

        [Fact]
        public void Perfil_de_um_usuario_nao_e_excluido_e_sem_usuarios_e()
        {
            var nomePerfil = Admin.Unico("Perfil ");
            Admin.Controller(new PerfilController(), Admin.Administrador()).CriarPerfil(new Perfil { Nome = nomePerfil, Descricao = "teste" }, "");
            int perfilId;
            using (var negocio = new PerfilNegocio())
                perfilId = negocio.Listar().Single(x => x.Nome == nomePerfil).Id;
            var usuario = NovoUsuario(perfilId);

            // On PerfilController, DeletarPermissao removes the profile itself; it is refused with
            // this message while a user still points at the profile.
            var recusado = Admin.Json(Admin.Controller(new PerfilController(), Admin.Administrador()).DeletarPermissao(perfilId));
            Assert.False((bool)recusado["result"]);
            Assert.Equal("Existe um usuário com o Perfil informado!", (string)recusado["message"]);

            // After the only user is removed, the same call succeeds and the ConsultaPerfil grid
            // no longer lists the profile.
            Admin.Controller(new UsuarioController(), Admin.Administrador()).DeletarUsuario(usuario);
            Assert.True((bool)Admin.Json(Admin.Controller(new PerfilController(), Admin.Administrador()).DeletarPermissao(perfilId))["result"]);
            var grade = (IEnumerable<Perfil>)Assert.IsType<PartialViewResult>(Admin.Controller(new PerfilController(), Admin.Administrador()).ConsultaPerfil()).Model;
            Assert.DoesNotContain(grade, x => x.Id == perfilId);
        }

        [Fact]
        public void Permissao_dada_ao_usuario_libera_a_tela_sem_perfil_e_sai_com_a_exclusao()
        {
            var tela = Admin.Unico("Tela");
            var permissao = NovaPermissao(tela, PermissionType.Read);
            var usuario = NovoUsuario();
            // The direct-grant screen answers under Sucesso in its JSON, unlike the profile
            // screen.
            var controller = Admin.Controller(new UsuarioPermissaoController(), Admin.Administrador());

            Assert.True((bool)Admin.Json(controller.CriarPermissao(new UsuarioPermissao { UsuarioId = usuario, PermissoesId = new[] { permissao.Id } }))["Sucesso"]);
            // PerfilId is null here, so the access comes from the direct grant that was just made.
            Assert.True(Liberado(usuario, null, tela, PermissionType.Read));
            var grade = (IEnumerable<UsuarioPermissao>)Assert.IsType<PartialViewResult>(controller.ConsultaPermissoes()).Model;
            Assert.Contains(grade, x => x.UsuarioId == usuario);
            // The user's edit screen must list exactly the one permission that was granted.
            var edicao = (UsuarioPermissao)Assert.IsType<ViewResult>(controller.EditarPermissao(usuario)).Model;
            Assert.Equal(new[] { permissao.Id }, edicao.Permissoes.Select(x => x.Id));

            // DeletarPermissao takes the user id and clears that user's direct grants, so access
            // is closed afterwards.
            Assert.True((bool)Admin.Json(controller.DeletarPermissao(usuario))["Sucesso"]);
            Assert.False(Liberado(usuario, null, tela, PermissionType.Read));
        }

        [Fact]
        public void Permissoes_por_usuario_pedem_a_consulta_de_CadastroUsuarioPermissao()
        {
            // Id -1 matches no stored user, so this user has no profile and no grants.
            var semPermissoes = new Usuario { Id = -1, Login = "semperm", Nome = "Sem permissões" };

            foreach (var acao in new[] { "Index", "ConsultaPermissoes" })
            {
                // Both actions must redirect this user to the Unauthorized action, and must let
                // the administrator through with a null result.
                var negada = ContextoWeb.Autorizar(typeof(UsuarioPermissaoController), acao, semPermissoes);
                Assert.Equal("Unauthorized", Assert.IsType<RedirectToRouteResult>(negada).RouteValues["action"]);
                Assert.Null(ContextoWeb.Autorizar(typeof(UsuarioPermissaoController), acao, Admin.Administrador()));
            }
        }

        [Fact]
        public void Permissao_excluida_do_catalogo_sai_dos_usuarios()
        {
            var tela = Admin.Unico("Tela");
            var permissao = NovaPermissao(tela, PermissionType.Read);
            var usuario = NovoUsuario();
            Admin.Controller(new UsuarioPermissaoController(), Admin.Administrador()).CriarPermissao(new UsuarioPermissao { UsuarioId = usuario, PermissoesId = new[] { permissao.Id } });

            // Deleting from the catalog answers under the key sucess.
            Assert.True((bool)Admin.Json(Admin.Controller(new PermissaoController(), Admin.Administrador()).DeletarPermissao(permissao.Id))["sucess"]);

            // The user's grant goes away with the catalog entry: access is closed and the user's
            // permission link list is empty.
            Assert.False(Liberado(usuario, null, tela, PermissionType.Read));
            using (var negocio = new PermissaoNegocio())
                Assert.Empty(negocio.ListarUsuariosPermissaoPorUsuarioId(usuario));
        }
    }
}
