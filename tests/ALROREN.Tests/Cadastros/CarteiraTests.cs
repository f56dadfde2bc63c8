/*
 * Drives the carteira registration screens of CadastroController against the database: the
 * carteira with its attached files, and the records tied to a carteira, namely checking accounts,
 * other carteiras, monitoring periods, eligibility exceptions and eligibility algorithms. Each
 * test gets a controller from Tela.Controller with the URL the screen would be called from, runs
 * an action, and reads the result back through another action or the matching Negocio class, so
 * each save is checked against what was stored. Validation tests pass an incomplete model through
 * Tela.Validar and expect the form view again, with the messages in ModelState.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web.Mvc;
using ALROREN.Model;
using ALROREN.Portal.Controllers;
using EvraTix;
using Xunit;

namespace ALROREN.Tests.Cadastros
{
    public class CarteiraTests
    {
        /// <summary>
        /// A new controller is built for each action call; the url defaults to the carteira list,
        /// and tests that expect a form back pass that form's own URL.
        /// </summary>
        private static CadastroController Cadastro(string url = "Cadastro/Carteira")
        {
            return Tela.Controller(new CadastroController(), url);
        }

        [Fact]
        public void Carteira_criada_com_os_anexos_editada_e_excluida_pela_tela()
        {
            // The policy bytes are kept so the later download can be compared byte for byte.
            var politica = Encoding.UTF8.GetBytes("política de investimento");
            // Two attachments go in on creation, a .pdf policy and a .txt regulation; the download
            // below expects application/pdf for the policy.
            var nova = new CarteiraModel
            {
                CodigoPas = 424242, Nome = Tela.Nome("Carteira"), Cnpj = "11222333000181", Ativo = true, TipoCarteira = 1,
                DataInicio = DateTime.Today, DataTransferencia = DateTime.Today,
                ArquivoPoliticaPost = new ArquivoEnviado("politica.pdf", politica),
                ArquivoRegulamentoPost = new ArquivoEnviado("regulamento.txt", Encoding.UTF8.GetBytes("regulamento"))
            };

            // Errors must be empty on success, and the new carteira's Guid comes back as text in
            // the JSON.
            var criada = Tela.Json(Cadastro().CriarCarteira(nova));
            Assert.Empty(criada["Errors"]);
            var guid = (string)criada["Guid"];
            var lista = (List<CarteiraModel>)Assert.IsType<ViewResult>(Cadastro().Carteira()).Model;
            Assert.Contains(lista, x => x.Guid.ToString() == guid && x.Nome == nova.Nome);

            // The edit starts from the full stored record, then nulls the policy content and name,
            // as a form with no new policy file would post.
            var editada = new CarteiraNegocio().ConsultaCarteiraPorGuidCompleto(guid);
            editada.Nome = nova.Nome + " editada";
            editada.ArquivoPoliticaInvestimento = null;
            editada.NomeArquivoPoliticaInvestimento = null;
            // EditarCarteira answers with an error field that must be empty.
            Assert.Empty(Tela.Json(Cadastro().EditarCarteira(editada))["error"]);

            var gravada = new CarteiraNegocio().ConsultaCarteiraPorGuidCompleto(guid);
            Assert.Equal(nova.Nome + " editada", gravada.Nome);
            // sem arquivo novo, a edição mantém os anexos gravados
            var anexo = Assert.IsType<FileContentResult>(Cadastro().DownloadAnexoPolitica(guid));
            Assert.Equal(politica, anexo.FileContents);
            // The content type follows the .pdf name given at creation.
            Assert.Equal("application/pdf", anexo.ContentType);

            // Removing the regulation clears its stored name while the carteira itself stays.
            Cadastro().RemoverAnexoRegulamento(guid);
            Assert.Null(new CarteiraNegocio().ConsultaCarteiraPorGuidCompleto(guid).NomeArquivoRegulamento);

            // After DeletarCarteira, GetCarteiraByGuid returns null for the same GUID.
            Assert.Empty(Tela.Json(Cadastro().DeletarCarteira(guid))["error"]);
            Assert.Null(new CarteiraNegocio().GetCarteiraByGuid(guid));
        }

        [Fact]
        public void Carteira_sem_nome_e_cnpj_volta_ao_formulario_com_as_mensagens()
        {
            // The controller is kept in a variable because its ModelState is read after the call.
            var controller = Cadastro("Cadastro/CriarCarteira");
            // Nome and Cnpj are left out; after Tela.Validar, the controller's ModelState holds
            // one error each for them.
            var model = Tela.Validar(controller, new CarteiraModel { CodigoPas = 1, TipoCarteira = 1, DataInicio = DateTime.Today, DataTransferencia = DateTime.Today });

            var tela = Assert.IsType<ViewResult>(controller.CriarCarteira(model));

            // On failure the action returns the shared CarteiraForm view instead of JSON.
            Assert.Equal("CarteiraForm", tela.ViewName);
            Assert.Equal("O campo 'Nome' é obrigatório", controller.ModelState["Nome"].Errors.Single().ErrorMessage);
            Assert.Equal("O campo 'Cnpj' é obrigatório", controller.ModelState["Cnpj"].Errors.Single().ErrorMessage);
        }

        [Fact]
        public void Conta_corrente_da_carteira_criada_editada_e_excluida()
        {
            // Tela.NovaCarteira supplies a stored carteira whose Id the child records point to.
            var carteira = Tela.NovaCarteira();
            var conta = new ContaCorrente
            {
                IdCarteira = carteira.Id, CodigoBanco = "341", NomeBanco = "Itaú", CodigoAgencia = "0001", NomeAgencia = "Centro",
                Conta = "12345", DigitoConta = "6", ContaPrincipal = true
            };

            // CriarContaCorrente returns the new account's Guid as text under id.
            var guid = (string)Tela.Json(Cadastro().CriarContaCorrente(conta))["id"];

            // Single proves exactly one account exists for the new carteira.
            var gravada = new ContaCorrenteNegocio().ListarPorIdCarteira(carteira.Id).Single();
            Assert.Equal(guid, gravada.Guid.ToString());
            gravada.Conta = "99999";
            // Both a text field and the IntegracaoBaixa flag are changed, so the edit is shown to
            // store each kind.
            gravada.IntegracaoBaixa = true;
            Assert.Empty(Tela.Json(Cadastro().EditarContaCorrente(gravada))["error"]);
            // ListarPorId takes the Guid text, not the numeric id.
            var editada = new ContaCorrenteNegocio().ListarPorId(guid);
            Assert.Equal("99999", editada.Conta);
            Assert.True(editada.IntegracaoBaixa);

            // Deletion is by Guid, after which the carteira must have no accounts.
            Cadastro().DeletarContaCorrente(guid);
            Assert.Empty(new ContaCorrenteNegocio().ListarPorIdCarteira(carteira.Id));
        }

        [Fact]
        public void Conta_corrente_sem_banco_volta_ao_formulario_com_a_mensagem()
        {
            var carteira = Tela.NovaCarteira();
            var controller = Cadastro("Cadastro/CriarContaCorrente");
            // CodigoBanco is the one required field left empty.
            var conta = Tela.Validar(controller, new ContaCorrente { IdCarteira = carteira.Id, NomeBanco = "Itaú", CodigoAgencia = "1", NomeAgencia = "A", Conta = "1", DigitoConta = "1" });

            var tela = Assert.IsType<ViewResult>(controller.CriarContaCorrente(conta));

            Assert.Equal("ContaCorrenteForm", tela.ViewName);
            Assert.Equal("O campo Código Banco é obrigatório", controller.ModelState["CodigoBanco"].Errors.Single().ErrorMessage);
            // The refused creation must store nothing for the carteira.
            Assert.Empty(new ContaCorrenteNegocio().ListarPorIdCarteira(carteira.Id));
        }

        [Fact]
        public void Demais_carteiras_incluidas_editadas_e_excluidas_na_carteira()
        {
            var carteira = Tela.NovaCarteira();
            // PercentualEsperado starts at 100 and is changed to 110 below, to prove the edit is
            // stored.
            var demais = new DemaisCarteiraModel { CarteiraId = carteira.Id, CodigoPas = 777, Nome = Tela.Nome("CDI"), Cnpj = "11111111000111", PercentualEsperado = 100, DescricaoBenchmarck = "CDI", Ativo = true };

            var guid = (string)Tela.Json(Cadastro().CriarDemaisCarteira(demais))["Guid"];
            // EditarDemaisCarteira with a Guid string returns the form model; the overload taking
            // the model saves it.
            var editar = (DemaisCarteiraModel)Assert.IsType<ViewResult>(Cadastro().EditarDemaisCarteira(guid)).Model;
            editar.PercentualEsperado = 110;
            Cadastro().EditarDemaisCarteira(editar);

            var lista = new DemaisCarteiraNegocio().ListarCarteirasByIdCarteira(carteira.Id);
            Assert.Equal(110, lista.Single().PercentualEsperado);
            Cadastro().DeletarDemaisCarteira(guid);
            Assert.Empty(new DemaisCarteiraNegocio().ListarCarteirasByIdCarteira(carteira.Id));
        }

        [Fact]
        public void Periodo_de_monitoramento_incluido_alterado_e_excluido()
        {
            var carteira = Tela.NovaCarteira();
            // A one-month period with DC enabled and a minimum of 20.
            var periodo = new MonitoramentoPeriodoModel { IdCarteira = carteira.Id, DataInicio = DateTime.Today, DataFim = DateTime.Today.AddMonths(1), HabilitarDC = true, MinimoPercentualDc = 20 };

            // Inclusion answers Success true in the JSON.
            Assert.True((bool)Tela.Json(Cadastro().IncluirMonitoramentoCarteira(periodo))["Success"]);
            var grade = (IEnumerable<MonitoramentoPeriodoModel>)Assert.IsType<PartialViewResult>(Cadastro().ConsultaMonitoramentoCarteira(carteira.Id)).Model;
            var gravado = grade.Single();
            Assert.Equal(20, gravado.MinimoPercentualDc);

            // The call by Guid text returns the model in a partial view; passing the model back
            // saves the change from 20 to 25.
            var alterar = (MonitoramentoPeriodoModel)Assert.IsType<PartialViewResult>(Cadastro().AlterarMonitoramentoCarteira(gravado.Guid.ToString())).Model;
            alterar.MinimoPercentualDc = 25;
            Cadastro().AlterarMonitoramentoCarteira(alterar);
            Assert.Equal(25, new MonitoramentoPeriodoNegocio().ListarPorIdCarteira(carteira.Id).Single().MinimoPercentualDc);

            // This delete uses the numeric Id, unlike the Guid-based deletes above.
            Cadastro().DeletarMonitoramentoCarteira(gravado.Id);
            Assert.Empty(new MonitoramentoPeriodoNegocio().ListarPorIdCarteira(carteira.Id));
        }

        [Fact]
        public void Excecao_de_elegibilidade_do_cedente_criada_listada_e_excluida_e_a_repetida_volta_com_a_mensagem()
        {
            var carteira = Tela.NovaCarteira();
            // The cedente is written straight through the repository because the exception refers
            // to a stored cedente id.
            var cedente = new ALROREN.Model.Cedente.CedenteModel { Guid = Guid.NewGuid(), Nome = Tela.Nome("Cedente"), CpfCnpj = "22333444000155", TipoPessoa = 2, DataConstituicao = new DateTime(2020, 1, 1), Status = 1, DataCadastro = DateTime.Now };
            using (var repositorio = new EvraTix.Repositorio.Repositorio<ALROREN.Model.Cedente.CedenteModel>())
            {
                repositorio.Adicionar(cedente);
                repositorio.Commit();
            }
            // The factory builds an identical exception each time, so the second creation is a
            // duplicate for the same carteira and cedente.
            Func<CarteiraExcecaoElegibilidade> excecao = () => new CarteiraExcecaoElegibilidade { IdCarteira = carteira.Id, Tipo = "Cedente", IdCedente = cedente.Id, HabilitarElegibilidadeCedente = true, ElegibilidadeCedente = 15 };

            Tela.Json(Cadastro().CriarExcecao(excecao()));
            var grade = (IEnumerable<CarteiraExcecaoElegibilidade>)Assert.IsType<ViewResult>(Cadastro().ConsultaExcecao(carteira.Id)).Model;
            var gravada = grade.Single();
            // The grid shows the cedente's name and "Cedente" as TipoCadastro.
            Assert.Equal(cedente.Nome, gravada.Nome);
            Assert.Equal("Cedente", gravada.TipoCadastro);
            Assert.Equal(gravada.Id, ((CarteiraExcecaoElegibilidade)Assert.IsType<ViewResult>(Cadastro().EditarExcecao(gravada.Guid.ToString())).Model).Id);

            var controller = Cadastro("Cadastro/CriarExcecao");
            // The duplicate returns ExcecaoForm with a model-level error stored under the empty
            // key.
            var repetida = Assert.IsType<ViewResult>(controller.CriarExcecao(excecao()));
            Assert.Equal("ExcecaoForm", repetida.ViewName);
            Assert.Equal("Existe um registro para a mesma carteira", controller.ModelState[""].Errors.Single().ErrorMessage);

            // Deletes by numeric Id; the carteira's exception list must then be empty.
            Cadastro().DeletarExcecao(gravada.Id);
            Assert.Empty((IEnumerable<CarteiraExcecaoElegibilidade>)((ViewResult)Cadastro().ConsultaExcecao(carteira.Id)).Model);
        }

        [Fact]
        public void Algoritmo_de_elegibilidade_criado_aparece_com_a_consulta()
        {
            var carteira = Tela.NovaCarteira();
            // The query record is created first because the algorithm form lists the queries in
            // ViewBag.Querys.
            var consulta = new QueryRecModel { Descricao = Tela.Nome("Algoritmo"), TituloResumido = "Alg", Consulta = "select 1 as Retorno" };
            new QueryRecNegocio().Criar(consulta);

            // The form opened for the carteira must offer the new query among its choices.
            var formulario = Assert.IsType<PartialViewResult>(Cadastro().CriarAlgoritmos(carteira.Id));
            Assert.Contains((IEnumerable<QueryRecModel>)formulario.ViewBag.Querys, x => x.Id == consulta.Id);
            // Variavel1 and Variavel2 are saved as text.
            Tela.Json(Cadastro().CriarAlgoritmos(new CarteiraAlgoritmosElegibilidade { IdCarteira = carteira.Id, IdQuery = consulta.Id, Variavel1 = "10", Variavel2 = "abc" }));

            var grade = (IEnumerable<CarteiraAlgoritmosElegibilidade>)Assert.IsType<ViewResult>(Cadastro().ConsultaAlgoritmos(carteira.Id)).Model;
            var algoritmo = grade.Single();
            // The stored algorithm comes back with its Query loaded, so Descricao is reachable
            // through it.
            Assert.Equal(consulta.Descricao, algoritmo.Query.Descricao);
            Assert.Equal("10", algoritmo.Variavel1);
        }
    }
}
