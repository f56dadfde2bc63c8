/*
 * Exercises the administration screens end to end through their controllers and business classes:
 * company parameters with an uploaded logo, general client configuration, system configurations
 * with replication between clients, the news content and the 3040 report configuration. Each test
 * keys its data by a value unique per run, either a CNPJ cut from the tick count or an Admin.Unico
 * suffix, so repeated runs do not collide. Support screens are opened by a user with UserSat set,
 * and each of those tests also checks that the plain administrator is turned away. Except in the
 * system configuration test, every step prepares a fresh controller, so no state passes between
 * steps through a controller.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using ALROREN.Model;
using ALROREN.Portal.Controllers;
using ALROREN.Tests.Portal;
using ALROREN.Portal.Models;
using EvraTix;
using EvraTix.Cadastros;
using Xunit;

namespace ALROREN.Tests.Administracao
{
    public class ConfiguracoesTests
    {
        public ConfiguracoesTests()
        {
            ContextoWeb.ManterAppConfig();
        }

        /// <summary>
        /// Minimal posted file for the upload: the bytes sit in a memory stream, ContentLength is
        /// that stream's length and the name is always logo.png.
        /// </summary>
        private sealed class Arquivo : HttpPostedFileBase
        {
            private readonly MemoryStream _conteudo;
            public Arquivo(byte[] conteudo) { _conteudo = new MemoryStream(conteudo); }
            public override Stream InputStream => _conteudo;
            public override int ContentLength => (int)_conteudo.Length;
            public override string FileName => "logo.png";
        }

        [Fact]
        public void Parametros_da_empresa_gravam_o_logo_enviado_e_a_edicao_sem_arquivo_mantem_o_logo()
        {
            // Fourteen digits taken from the tick count starting at position 4 give a CNPJ that
            // differs per run; Substring needs the tick string to be at least 18 characters long.
            var cnpj = DateTime.Now.Ticks.ToString().Substring(4, 14);
            var logo = new byte[] { 0x89, 0x50, 0x4E, 0x47, 1, 2, 3 };
            var admin = Admin.Administrador();

            var criacao = Admin.Controller(new ConfiguracoesController(), admin).CriarDadosParametros(new DadosParametrosVM { RazaoSocial = "Empresa " + cnpj, Cnpj = cnpj, Logo = new Arquivo(logo), PercentualAlerta = 12.5m, PrazoVencimentoSenha = 3 });
            Assert.Equal("DadosParametros", Assert.IsType<RedirectToRouteResult>(criacao).RouteValues["action"]);

            var lista = (List<DadosParametrosVM>)Assert.IsType<ViewResult>(Admin.Controller(new ConfiguracoesController(), admin).DadosParametros()).Model;
            var gravado = lista.Single(x => x.Cnpj == cnpj);
            // The list model shows the stored logo as a data URI, which is the prefix followed by
            // the Base64 of exactly the uploaded bytes.
            Assert.Equal("data:image/png;base64," + Convert.ToBase64String(logo), gravado.LogoDisplay);
            // The test expects prazo code 3 to be described as 60 dias.
            Assert.Equal("60 dias", gravado.PrazoVencimentoSenhaDescricao);

            var edicao = (DadosParametrosVM)Assert.IsType<ViewResult>(Admin.Controller(new ConfiguracoesController(), admin).EditarDadosParametros(cnpj)).Model;
            edicao.RazaoSocial = "Empresa alterada " + cnpj;
            // The edited model carries no Logo file, and the check below requires the stored bytes
            // to be unchanged, so an edit without an upload must keep the existing logo.
            Admin.Controller(new ConfiguracoesController(), admin).EditarDadosParametros(edicao);
            using (var negocio = new DadosParametrosNegocio())
            {
                var alterado = negocio.GetDadosParametrosByCnpj(cnpj);
                Assert.Equal("Empresa alterada " + cnpj, alterado.RazaoSocial);
                Assert.Equal(logo, alterado.Logo);
            }

            // Deletion is checked as well: afterwards the lookup by CNPJ must return null.
            Admin.Controller(new ConfiguracoesController(), admin).DeletarDadosParametros(cnpj);
            using (var negocio = new DadosParametrosNegocio())
                Assert.Null(negocio.GetDadosParametrosByCnpj(cnpj));
        }

        [Fact]
        public void Parametros_gravados_sem_logo_aparecem_na_lista_e_abrem_para_edicao()
        {
            var cnpj = DateTime.Now.Ticks.ToString().Substring(4, 14);
            var admin = Admin.Administrador();

            Admin.Controller(new ConfiguracoesController(), admin).CriarDadosParametros(new DadosParametrosVM { RazaoSocial = "Sem logo " + cnpj, Cnpj = cnpj, PercentualAlerta = 10m, PrazoVencimentoSenha = 1 });

            var lista = (List<DadosParametrosVM>)Assert.IsType<ViewResult>(Admin.Controller(new ConfiguracoesController(), admin).DadosParametros()).Model;
            // With no logo saved, LogoDisplay must be null both in the list and in the edit model.
            Assert.Null(lista.Single(x => x.Cnpj == cnpj).LogoDisplay);
            var edicao = (DadosParametrosVM)Assert.IsType<ViewResult>(Admin.Controller(new ConfiguracoesController(), admin).EditarDadosParametros(cnpj)).Model;
            Assert.Null(edicao.LogoDisplay);

            Admin.Controller(new ConfiguracoesController(), admin).DeletarDadosParametros(cnpj);
            using (var negocio = new DadosParametrosNegocio())
                Assert.Null(negocio.GetDadosParametrosByCnpj(cnpj));
        }

        [Fact]
        public void Configuracao_geral_do_cliente_e_criada_alterada_e_excluida()
        {
            var suporte = Admin.Administrador(sat: true);
            var chave = Admin.Unico("Chave ");
            // The create form's model comes from the GET action, and only the key and the value
            // are filled in before posting.
            var nova = (Configuracao)Assert.IsType<ViewResult>(Admin.Controller(new ConfiguracaoGeralController(), suporte).CriarConfiguracao()).Model;
            nova.Chave = chave;
            nova.Valor = "S";

            // Create answers with JSON, so the new row is then located in the grid partial by its
            // unique key to learn its Guid and Id.
            Assert.True((bool)Admin.Json(Admin.Controller(new ConfiguracaoGeralController(), suporte).CriarConfiguracao(nova))["sucesso"]);
            var grade = (IEnumerable<Configuracao>)Assert.IsType<PartialViewResult>(Admin.Controller(new ConfiguracaoGeralController(), suporte).ConsultaConfiguracaos()).Model;
            var gravada = grade.Single(x => x.Chave == chave);

            // Editing is addressed by the Guid as a string, while the deletion below uses the
            // numeric Id.
            var edicao = (Configuracao)Assert.IsType<ViewResult>(Admin.Controller(new ConfiguracaoGeralController(), suporte).EditarConfiguracao(gravada.Guid.ToString())).Model;
            edicao.Valor = "N";
            Admin.Controller(new ConfiguracaoGeralController(), suporte).EditarConfiguracao(edicao);
            using (var negocio = new ConfiguracaoNegocio())
                Assert.Equal("N", negocio.ListarPorGuid(gravada.Guid.ToString()).Valor);

            Admin.Controller(new ConfiguracaoGeralController(), suporte).DeletarConfiguracao(gravada.Id);
            grade = (IEnumerable<Configuracao>)Assert.IsType<PartialViewResult>(Admin.Controller(new ConfiguracaoGeralController(), suporte).ConsultaConfiguracaos()).Model;
            Assert.DoesNotContain(grade, x => x.Chave == chave);

            // The same screen opened by the administrator without UserSat must redirect instead of
            // rendering the view.
            Assert.IsType<RedirectToRouteResult>(Admin.Controller(new ConfiguracaoGeralController(), Admin.Administrador()).Index());
        }

        [Fact]
        public void Configuracoes_do_sistema_sao_criadas_e_replicadas_para_um_cliente_novo_so_uma_vez()
        {
            var suporte = Admin.Administrador(sat: true);
            var origem = Admin.Unico("CLI").ToUpper();
            var destino = Admin.Unico("CLI").ToUpper();
            var tela = Admin.Controller(new ConfiguracaoSistemaController(), suporte);

            Assert.True((bool)Admin.Json(tela.Criar(origem, "Chave1", "V1", true))["sucesso"]);
            Assert.True((bool)Admin.Json(tela.Criar(origem, "Chave2", "V2", false))["sucesso"]);
            // Index lists the client's rows in the order Chave1, Chave2 and puts the client code
            // into ViewBag.Clientes.
            var configuracoes = (List<ConfiguracaoSistemaModel>)Assert.IsType<ViewResult>(tela.Index(origem)).Model;
            Assert.Equal(new[] { "Chave1", "Chave2" }, configuracoes.Select(x => x.Chave));
            Assert.Contains(origem, (IEnumerable<string>)tela.ViewBag.Clientes);

            // The destination is passed in lower case but the expected message shows it in upper
            // case, so the client code must be normalised; "2 de 2" counts both rows of the
            // origin.
            var replicacao = Admin.Json(tela.Replicar(origem, destino.ToLower()));
            Assert.True((bool)replicacao["sucesso"]);
            Assert.Equal($"Replicação concluída! 2 de 2 configurações copiadas de '{origem}' para '{destino}'.", (string)replicacao["mensagem"]);
            // A second replication to the same client is refused because it already holds the 2
            // copied rows.
            var repetida = Admin.Json(tela.Replicar(origem, destino));
            Assert.False((bool)repetida["sucesso"]);
            Assert.Equal($"O cliente '{destino}' já possui 2 configuração(ões). Exclua-as antes de replicar.", (string)repetida["mensagem"]);

            // First is Chave1, by the order checked above; it is updated, read back and deleted by
            // its Id through the JSON actions.
            var primeira = configuracoes.First();
            Assert.True((bool)Admin.Json(tela.Atualizar(primeira.Id, origem, "Chave1", "alterado", true))["sucesso"]);
            Assert.Equal("alterado", (string)Admin.Json(tela.Obter(primeira.Id))["dados"]["Valor"]);
            Assert.True((bool)Admin.Json(tela.Excluir(primeira.Id))["sucesso"]);
            Assert.False((bool)Admin.Json(tela.Obter(primeira.Id))["sucesso"]);

            // Creating as the administrator without UserSat returns the access-denied message.
            Assert.Equal("Acesso negado.", (string)Admin.Json(Admin.Controller(new ConfiguracaoSistemaController(), Admin.Administrador()).Criar(origem, "X", "Y", true))["mensagem"]);
        }

        [Fact]
        public void Novidade_salva_pelo_suporte_e_a_que_o_portal_mostra()
        {
            var suporte = Admin.Administrador(sat: true);
            var html = "<p>" + Admin.Unico("Novidade ") + "</p>";

            Assert.True((bool)Admin.Json(Admin.Controller(new ConfiguracaoNovidadesController(), suporte).SalvarNovidade(html))["sucesso"]);

            var atual = Admin.Json(Admin.Controller(new ConfiguracaoNovidadesController(), suporte).ObterConteudoAtual());
            Assert.Equal(html, (string)atual["htmlConteudo"]);
            // The stored author is the login of the saving user, which is admin for the seed user.
            Assert.Equal("admin", (string)atual["usuarioAtualizacao"]);
            // The home controller, opened by the plain administrator, must return the same HTML,
            // so the portal shows what the support screen saved.
            Assert.Equal(html, (string)Admin.Json(Admin.Controller(new HomeController(), Admin.Administrador()).ObterNovidades())["HtmlConteudo"]);

            // Saving as the administrator without UserSat is refused with a message naming the
            // only user allowed to save.
            var recusa = Admin.Json(Admin.Controller(new ConfiguracaoNovidadesController(), Admin.Administrador()).SalvarNovidade("<p>outra</p>"));
            Assert.False((bool)recusa["sucesso"]);
            Assert.Equal("Acesso negado. Apenas o usuário suporte@sistema pode salvar novidades.", (string)recusa["mensagem"]);
        }

        [Fact]
        public void Configuracao_do_informe_3040_e_gravada_e_volta_na_tela()
        {
            var admin = Admin.Administrador();
            // GET Index renders the EditarConfiguracao view with the current configuration, so the
            // test edits that model rather than building a new one.
            var tela = Assert.IsType<ViewResult>(Admin.Controller(new ConfiguracaoInforme3040Controller(), admin).Index());
            Assert.Equal("EditarConfiguracao", tela.ViewName);
            var configuracao = (ConfiguracaoInforme3040)tela.Model;
            configuracao.Cnpj = "11222333000181";
            configuracao.Nome = Admin.Unico("Responsável ");
            configuracao.Email = "bacen@teste.local";
            configuracao.Telefone = "1133334444";
            configuracao.AutorizacaoConsulta = "S";
            configuracao.PorteCliente = "3";
            configuracao.TipoControle = "01";
            configuracao.FaturamentoAnual = "1000000";
            configuracao.Cosif = "1.6.1.10.00-5";
            configuracao.OrigemRecurso = "0199";
            configuracao.Indexador = "031";
            configuracao.PercentualIndex = "100";
            configuracao.VariacaoCambial = "790";
            configuracao.NaturezaOperacao = "03";
            // TipoEmissor keeps its current value and is set to 1 only when it is null.
            configuracao.TipoEmissor = configuracao.TipoEmissor ?? 1;

            // This action reports the outcome under the key Success, not sucesso as the other
            // screens do.
            Assert.True((bool)Admin.Json(Admin.Controller(new ConfiguracaoInforme3040Controller(), admin).EditarConfiguracao(configuracao))["Success"]);

            var gravada = (ConfiguracaoInforme3040)Assert.IsType<ViewResult>(Admin.Controller(new ConfiguracaoInforme3040Controller(), admin).Index()).Model;
            Assert.Equal(configuracao.Nome, gravada.Nome);
            Assert.Equal("031", gravada.Indexador);
        }
    }
}
