/*
 * Tests linking users to carteiras and to cedentes through UsuarioCarteiraController and
 * UsuarioCedenteController. Helpers insert a fresh user, carteira or cedente straight through
 * Repositorio, commit, and hand back the stored record or its id. The carteira test checks the
 * link from the user's side: Carteiras opens CadastroController.Carteira as that user and reads
 * the carteira ids in the view model, so an edit that replaces the list and a delete that clears
 * it show up in what the user sees. The cedente test runs the same create, edit and delete cycle
 * and checks it against UsuarioCedenteNegocio.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using ALROREN.Model;
using ALROREN.Model.Cedente;
using ALROREN.Model.ViewModel;
using ALROREN.Portal.Controllers;
using ALROREN.Tests.Portal;
using EvraTix;
using EvraTix.Repositorio;
using Xunit;

namespace ALROREN.Tests.Administracao
{
    public class UsuarioCarteiraTests
    {
        public UsuarioCarteiraTests()
        {
            // Runs before every test, since xUnit creates a new instance for each one.
            ContextoWeb.ManterAppConfig();
        }

        /// <summary>
        /// Adds an active user and reads it back by login, so the caller gets the stored Id that
        /// the link screens need.
        /// </summary>
        private static Usuario NovoUsuario()
        {
            var login = Admin.Unico("cart");
            using (var repositorio = new Repositorio<Usuario>())
            {
                // Only the login is used to find the user again, so it has to differ from logins
                // already in the database.
                repositorio.Adicionar(new Usuario { Guid = Guid.NewGuid(), Nome = "Usuário " + login, Login = login, Ativo = true, Status = 1, DataAlteracaoSenha = DateTime.Now }, false);
                repositorio.Commit();
            }
            // Reading back through UsuarioNegocio returns the record as the business layer gives
            // it, Id included, instead of the object that was added.
            using (var negocio = new UsuarioNegocio())
                return negocio.ListarPorLogin(login);
        }

        private static int NovaCarteira()
        {
            // Only Nome is made distinct; Cnpj and CodigoPas repeat on every call, so nothing here
            // relies on them being unique.
            var carteira = new CarteiraModel { Guid = Guid.NewGuid(), Nome = Admin.Unico("Carteira "), Cnpj = "11222333000181", CodigoPas = 1, Ativo = true, DataInicio = DateTime.Today, DataTransferencia = DateTime.Today };
            using (var repositorio = new Repositorio<CarteiraModel>())
            {
                repositorio.Adicionar(carteira, false);
                repositorio.Commit();
            }
            // The Id is read after Commit, and the tests use it as the stored key.
            return carteira.Id;
        }

        private static int NovoCedente()
        {
            var cedente = new CedenteModel { Guid = Guid.NewGuid(), Nome = Admin.Unico("Cedente "), CpfCnpj = "11222333000181", DataConstituicao = DateTime.Today, DataCadastro = DateTime.Today };
            using (var repositorio = new Repositorio<CedenteModel>())
            {
                repositorio.Adicionar(cedente, false);
                repositorio.Commit();
            }
            return cedente.Id;
        }

        /// <summary>
        /// Opens the carteira list as the given user, not as admin, so the ids returned are those
        /// that user can see.
        /// </summary>
        private static List<int> Carteiras(Usuario usuario)
        {
            var tela = Assert.IsType<ViewResult>(Admin.Controller(new CadastroController(), usuario).Carteira());
            return ((IEnumerable<CarteiraModel>)tela.Model).Select(x => x.Id).ToList();
        }

        [Fact]
        public void Editar_troca_as_carteiras_que_o_usuario_ve_e_Deletar_tira_todas()
        {
            var usuario = NovoUsuario();
            var primeira = NovaCarteira();
            var segunda = NovaCarteira();
            var admin = Admin.Administrador();
            // The user starts linked to the first carteira only; the creation result is not read,
            // and the grid and edit screen below confirm it.
            Admin.Controller(new UsuarioCarteiraController(), admin).CriarUsuario(new UsuarioCarteiraVM { IdUsuario = usuario.Id, IdCarteiras = new[] { primeira } });

            var grade = (IEnumerable<UsuarioCarteiraVM>)Assert.IsType<PartialViewResult>(Admin.Controller(new UsuarioCarteiraController(), admin).ConsultaUsuarios()).Model;
            Assert.Equal(usuario.Nome, grade.Single(x => x.IdUsuario == usuario.Id).NomeUsuario);
            // The edit screen must come back with exactly the one carteira saved at creation.
            var edicao = (UsuarioCarteiraVM)Assert.IsType<ViewResult>(Admin.Controller(new UsuarioCarteiraController(), admin).EditarUsuario(usuario.Id)).Model;
            Assert.Equal(new[] { primeira }, edicao.IdCarteiras);

            // Replacing the array with the second carteira alone means the save must drop the
            // first link, not just add the new one.
            edicao.IdCarteiras = new[] { segunda };
            Assert.True((bool)Admin.Json(Admin.Controller(new UsuarioCarteiraController(), admin).EditarUsuario(edicao))["result"]);
            var vistas = Carteiras(usuario);
            Assert.Contains(segunda, vistas);
            Assert.DoesNotContain(primeira, vistas);

            // Deletar by user id removes every link, so the user's carteira list becomes empty.
            Assert.True((bool)Admin.Json(Admin.Controller(new UsuarioCarteiraController(), admin).Deletar(usuario.Id))["result"]);
            Assert.Empty(Carteiras(usuario));
        }

        [Fact]
        public void Sem_usuario_escolhido_nada_e_vinculado()
        {
            var carteira = NovaCarteira();

            // IdUsuario is left unset, which the controller answers with "Nenhum usuário
            // informado!" and result false.
            var resposta = Admin.Json(Admin.Controller(new UsuarioCarteiraController(), Admin.Administrador()).CriarUsuario(new UsuarioCarteiraVM { IdCarteiras = new[] { carteira } }));

            Assert.False((bool)resposta["result"]);
            Assert.Equal("Nenhum usuário informado!", (string)resposta["message"]);
            // The stored links are searched to prove the carteira was not linked to anyone by the
            // refused call.
            using (var negocio = new UsuarioCarteiraNegocio())
                Assert.DoesNotContain(negocio.ListarTodos(), x => x.IdCarteira == carteira);
        }

        [Fact]
        public void Usuario_do_cedente_fica_vinculado_aos_cedentes_escolhidos()
        {
            var usuario = NovoUsuario();
            var primeiro = NovoCedente();
            var segundo = NovoCedente();
            var admin = Admin.Administrador();

            // Both cedentes are linked to the user in a single call.
            Assert.True((bool)Admin.Json(Admin.Controller(new UsuarioCedenteController(), admin).CriarUsuario(new UsuarioCedenteVM { IdUsuario = usuario.Id, IdCedentes = new[] { primeiro, segundo } }))["result"]);

            var grade = (IEnumerable<UsuarioCedenteVM>)Assert.IsType<PartialViewResult>(Admin.Controller(new UsuarioCedenteController(), admin).ConsultaUsuarios()).Model;
            Assert.Equal(usuario.Nome, grade.Single(x => x.IdUsuario == usuario.Id).NomeUsuario);
            var edicao = (UsuarioCedenteVM)Assert.IsType<ViewResult>(Admin.Controller(new UsuarioCedenteController(), admin).EditarUsuario(usuario.Id)).Model;
            // The ids are sorted before comparing, so the order the edit screen returns them in
            // does not matter; the expected array puts primeiro first, which assumes it got the
            // smaller id.
            Assert.Equal(new[] { primeiro, segundo }, edicao.IdCedentes.OrderBy(x => x));

            edicao.IdCedentes = new[] { segundo };
            // The edit result is not read; the stored links are checked straight from
            // UsuarioCedenteNegocio.
            Admin.Controller(new UsuarioCedenteController(), admin).EditarUsuario(edicao);
            using (var negocio = new UsuarioCedenteNegocio())
                Assert.Equal(new[] { segundo }, negocio.ListarPorIdUsuario(usuario.Id).Select(x => x.IdCedente));

            // Deleting by user id must leave no cedente links for that user.
            Admin.Controller(new UsuarioCedenteController(), admin).Deletar(usuario.Id);
            using (var negocio = new UsuarioCedenteNegocio())
                Assert.Empty(negocio.ListarPorIdUsuario(usuario.Id));
        }
    }
}
