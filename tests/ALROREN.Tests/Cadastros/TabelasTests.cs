/*
 * Tests the register screens for title types, title-type de-paras, the CVM de-para, economic
 * groups and assignment terms. Each controller is built by Tela.Controller with the screen path.
 * Each test makes its records under names from Tela.Nome and reads them back through the grid or
 * Index action or the matching Negocio class. Most tests also edit the records through the edit
 * action and then delete them. Two validation cases pass the model through Tela.Validar before
 * calling the action, so the controller's ModelState holds the errors and the action returns its
 * form view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web.Mvc;
using ALROREN.Model;
using ALROREN.Portal.Controllers;
using ALROREN.Portal.Models;
using EvraTix;
using EvraTix.Repositorio;
using Xunit;

namespace ALROREN.Tests.Cadastros
{
    /// <summary>Tipos de título, de-paras, grupos econômicos e termos de cessão.</summary>
    public class TabelasTests
    {
        [Fact]
        public void Tipo_de_titulo_inserido_editado_e_excluido_e_o_pre_fixado_perde_o_indexador()
        {
            // With TipoCorrecao 1, the indexer values sent (1 and 100) must come back null from
            // the grid; the test name calls this the pre-fixed case.
            var descricao = Tela.Nome("Duplicata");
            var novo = new TipoTituloModel { Descricao = descricao, CodigoCnab = "01", Modalidade3040 = "0301", ModalidadeCvm = "C1", TipoCorrecao = 1, Indexador = 1, PercentualIndexador = 100 };

            // Inserir answers with Success in its JSON.
            Assert.True((bool)Tela.Json(Tela.Controller(new TipoTituloController(), "TipoTitulo/Inserir").Inserir(novo))["Success"]);
            var grade = (IEnumerable<TipoTituloModel>)Assert.IsType<PartialViewResult>(Tela.Controller(new TipoTituloController(), "TipoTitulo/ConsultaDados").ConsultaDados()).Model;
            var gravado = grade.Single(x => x.Descricao == descricao);
            Assert.Null(gravado.Indexador);
            Assert.Null(gravado.PercentualIndexador);

            // Editar takes the id as a string and returns the stored model.
            var editar = (TipoTituloModel)Assert.IsType<ViewResult>(Tela.Controller(new TipoTituloController(), "TipoTitulo/Editar").Editar(gravado.Id.ToString())).Model;
            // With TipoCorrecao 2 the same indexer fields are kept, and 1 and 110 are read back.
            editar.TipoCorrecao = 2;
            editar.Indexador = 1;
            editar.PercentualIndexador = 110;
            Tela.Controller(new TipoTituloController(), "TipoTitulo/Editar").Editar(editar);
            // Reads the edited row back by its Guid.
            var editado = new TipoTituloNegocio().ListarPorId(gravado.Guid.ToString());
            Assert.Equal(1, editado.Indexador);
            Assert.Equal(110, editado.PercentualIndexador);

            Assert.True((bool)Tela.Json(Tela.Controller(new TipoTituloController(), "TipoTitulo/Delete").Delete(gravado.Id))["Success"]);
            // After Delete, this lookup returns null.
            Assert.Null(new TipoTituloNegocio().ListarPorId(gravado.Id.ToString()));
        }

        [Fact]
        public void De_para_de_tipo_de_titulo_inserido_editado_e_excluido_e_sem_codigo_volta_com_a_mensagem()
        {
            var tipo = Tela.Nome("DM");
            // The test reads nothing from this Inserir; the row is found in the grid by its unique
            // title type.
            Tela.Controller(new DeParaTipoTituloController(), "DeParaTipoTitulo/Inserir").Inserir(new DeParaTipoTitulo { TipoTitulo = tipo, Codigo = "0301" });
            var grade = (IEnumerable<DeParaTipoTitulo>)((PartialViewResult)Tela.Controller(new DeParaTipoTituloController(), "DeParaTipoTitulo/ConsultaDados").ConsultaDados()).Model;
            var gravado = grade.Single(x => x.TipoTitulo == tipo);

            // This screen's Editar takes the Guid as a string.
            var editar = (DeParaTipoTitulo)((ViewResult)Tela.Controller(new DeParaTipoTituloController(), "DeParaTipoTitulo/Editar").Editar(gravado.Guid.ToString())).Model;
            editar.Codigo = "0302";
            Tela.Controller(new DeParaTipoTituloController(), "DeParaTipoTitulo/Editar").Editar(editar);
            Assert.Equal("0302", new DeParaTipoTituloNegocio().ListarPorId(gravado.Guid.ToString()).Codigo);

            var controller = Tela.Controller(new DeParaTipoTituloController(), "DeParaTipoTitulo/Inserir");
            // With Codigo missing, Inserir goes back to the DeParaForm view and ModelState carries
            // the required-field message under Codigo.
            var semCodigo = Assert.IsType<ViewResult>(controller.Inserir(Tela.Validar(controller, new DeParaTipoTitulo { TipoTitulo = tipo })));
            Assert.Equal("DeParaForm", semCodigo.ViewName);
            Assert.Equal("O campo Codigo é obrigatório", controller.ModelState["Codigo"].Errors.Single().ErrorMessage);

            // Once deleted by Id, the de-para no longer appears in ListarTodos.
            Tela.Controller(new DeParaTipoTituloController(), "DeParaTipoTitulo/Delete").Delete(gravado.Id);
            Assert.DoesNotContain(new DeParaTipoTituloNegocio().ListarTodos(), x => x.TipoTitulo == tipo);
        }

        [Fact]
        public void De_para_CVM_gravado_com_a_tag_do_xml_do_codigo_e_excluido()
        {
            // The CVM de-para belongs to a portfolio, so one is created first.
            var carteira = Tela.NovaCarteira();
            var tipo = Tela.Nome("CCB");

            Tela.Controller(new DeParaTipoTituloCvmController(), "DeParaTipoTituloCvm/Inserir").Inserir(new DeParaTipoTituloCvm { IdCarteira = carteira.Id, TipoTitulo = tipo, Codigo = "F3" });

            var gravado = new DeParaTipoTituloCvmNegocio().ListarTodos().Single(x => x.TipoTitulo == tipo);
            // Only the code F3 was sent, so the stored tag and description are filled in from that
            // code when the row is inserted.
            Assert.Equal("VL_FINANC_CRED_CORPOR", gravado.TagXml);
            Assert.Equal("Crédito Corporativo", gravado.CodigoDescricao);

            Assert.True((bool)Tela.Json(Tela.Controller(new DeParaTipoTituloCvmController(), "DeParaTipoTituloCvm/Delete").Delete(gravado.Id))["Success"]);
            Assert.DoesNotContain(new DeParaTipoTituloCvmNegocio().ListarTodos(), x => x.TipoTitulo == tipo);
        }

        [Fact]
        public void Titulos_da_carteira_no_de_para_CVM_sao_so_os_da_carteira_escolhida()
        {
            var carteira = Tela.NovaCarteira();
            var outra = Tela.NovaCarteira();
            var documento = Tela.Nome("Doc");
            // Two computed rows on the same day, one per portfolio, each with a different document
            // number.
            using (var repositorio = new Repositorio<DadosRecCalculadoModel>())
            {
                repositorio.Adicionar(new DadosRecCalculadoModel { IdCarteira = carteira.Id, DataPos = DateTime.Today, NumeroDocumento = documento });
                repositorio.Adicionar(new DadosRecCalculadoModel { IdCarteira = outra.Id, DataPos = DateTime.Today, NumeroDocumento = documento + " outra" });
                repositorio.Commit();
            }

            // The JSON data is a list of key and value pairs whose Key is the document number.
            var titulos = (IEnumerable<KeyValueModel<string, string>>)((JsonResult)Tela.Controller(new DeParaTipoTituloCvmController(), "DeParaTipoTituloCvm/BuscarTitulosPorCarteira").BuscarTitulosPorCarteira(carteira.Id)).Data;

            // Only the chosen portfolio's document comes back, and it comes back once.
            Assert.Equal(new[] { documento }, titulos.Select(x => x.Key));
        }

        [Fact]
        public void Grupo_economico_criado_editado_e_excluido_e_sem_nome_volta_com_a_mensagem()
        {
            var codigo = Tela.Nome("G");
            // CriarGrupo answers with the new group's guid, which must match the row in the Index
            // list.
            var guid = (string)Tela.Json(Tela.Controller(new GrupoEconomicoCedenteController(), "GrupoEconomicoCedente/CriarGrupo").CriarGrupo(new GrupoEconomicoCedente { Codigo = codigo, Nome = "Grupo " + codigo }))["guid"];
            var lista = (IEnumerable<GrupoEconomicoCedente>)((ViewResult)Tela.Controller(new GrupoEconomicoCedenteController(), "GrupoEconomicoCedente").Index()).Model;
            var gravado = lista.Single(x => x.Codigo == codigo);
            Assert.Equal(guid, gravado.Guid.ToString());

            var controller = Tela.Controller(new GrupoEconomicoCedenteController(), "GrupoEconomicoCedente/EditarGrupo");
            // Editing without Nome goes back to GrupoForm with the required message under Nome.
            var semNome = Assert.IsType<ViewResult>(controller.EditarGrupo(Tela.Validar(controller, new GrupoEconomicoCedente { Id = gravado.Id, Guid = gravado.Guid, Codigo = codigo })));
            Assert.Equal("GrupoForm", semNome.ViewName);
            Assert.Equal("O campo 'Nome' é obrigatório", controller.ModelState["Nome"].Errors.Single().ErrorMessage);

            gravado.Nome = "Grupo editado";
            // Posting the stored model with a new name updates the row found by guid.
            Tela.Controller(new GrupoEconomicoCedenteController(), "GrupoEconomicoCedente/EditarGrupo").EditarGrupo(gravado);
            Assert.Equal("Grupo editado", new GrupoEconomicoCedenteNegocio().ListarPorId(guid).Nome);

            // After DeletarGrupo, the code no longer appears in ListarTodos.
            Tela.Controller(new GrupoEconomicoCedenteController(), "GrupoEconomicoCedente/DeletarGrupo").DeletarGrupo(gravado.Id);
            Assert.DoesNotContain(new GrupoEconomicoCedenteNegocio().ListarTodos(), x => x.Codigo == codigo);
        }

        [Fact]
        public void Termo_de_cessao_pede_o_logo_e_o_nome_e_a_edicao_sem_logo_novo_mantem_o_gravado()
        {
            var nome = Tela.Nome("Termo");
            // Any bytes will do as the logo; they are only compared after the edit.
            var logo = Encoding.ASCII.GetBytes("PNG do logo");
            var controller = Tela.Controller(new TermoCessaoController(), "TermoCessao/CriarDadosTermoCessao");
            // Creating with a name but no logo returns TermoCessaoForm, with Informe um logo under
            // the empty key.
            Assert.Equal("TermoCessaoForm", Assert.IsType<ViewResult>(controller.CriarDadosTermoCessao(new DadosTermoCessaoVM { Nome = nome })).ViewName);
            Assert.Equal("Informe um logo", controller.ModelState[""].Errors.Single().ErrorMessage);

            // The logo arrives as an uploaded file with a file name and its bytes.
            Tela.Controller(new TermoCessaoController(), "TermoCessao/CriarDadosTermoCessao").CriarDadosTermoCessao(
                new DadosTermoCessaoVM { Nome = nome, Clausulas = "Cláusula 1", Padrao = true, SignatarioCedente = true, Logo = new ArquivoEnviado("logo.png", logo) });
            var lista = (IEnumerable<DadosTermoCessaoGrid>)((ViewResult)Tela.Controller(new TermoCessaoController(), "TermoCessao").Index()).Model;
            var gravado = lista.Single(x => x.Nome == nome);
            // The grid shows Padrao true as Sim.
            Assert.Equal("Sim", gravado.Padrao);

            var editar = (DadosTermoCessaoVM)((ViewResult)Tela.Controller(new TermoCessaoController(), "TermoCessao/EditarDadosTermoCessao").EditarDadosTermoCessao(gravado.Id)).Model;
            editar.Clausulas = "Cláusula 2";
            // A null LogoBytes means an edit with no new upload, so the stored logo must stay,
            // along with SignatarioCedente, which the edit did not touch.
            editar.LogoBytes = null;
            Tela.Controller(new TermoCessaoController(), "TermoCessao/EditarDadosTermoCessao").EditarDadosTermoCessao(editar);
            var editado = new DadosTermoCessaoNegocio().ListarPorId(gravado.Id);
            Assert.Equal("Cláusula 2", editado.Clausulas);
            Assert.Equal(logo, editado.Logo);
            Assert.True(editado.SignatarioCedente);

            // After removal, ListarPorId returns null.
            Tela.Controller(new TermoCessaoController(), "TermoCessao/RemoverDadosTermoCessao").RemoverDadosTermoCessao(gravado.Id);
            Assert.Null(new DadosTermoCessaoNegocio().ListarPorId(gravado.Id));
        }
    }
}
