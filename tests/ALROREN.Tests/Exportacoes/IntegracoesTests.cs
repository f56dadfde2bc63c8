using System;
using System.Linq;
using System.Web.Mvc;
using ALROREN.Model;
using ALROREN.Model.Importacao;
using Atlas.Rec.Utils.Enums;
using AtlasRec.Portal.Controllers;
using EvraTix;
using EvraTix.Repositorio;
using Xunit;

namespace ALROREN.Tests.Exportacoes
{
    [Collection("Exportacoes")]
    public class IntegracoesTests
    {
        private static int NovaRemessa(int idCarteira)
        {
            var cabecalho = new ArquivoHeaderRemessaRalrotro
            {
                Guid = Guid.NewGuid(), IdRegistro = 0, IdCarteira = idCarteira, IdArquivoRemessa = 1, DataGravacaoArquivo = DateTime.Today,
                NomeArquivo = DadosExportacao.Unico("remessa-") + ".txt", StatusAprovacaoGestor = "Aprovado"
            };
            using (var repositorio = new Repositorio<ArquivoHeaderRemessaRalrotro>())
            {
                repositorio.Adicionar(cabecalho);
                repositorio.Commit();
            }
            return cabecalho.Id;
        }

        private static IntegracoesController Tela() => DadosExportacao.Tela(new IntegracoesController(), "Integracoes/Index");

        [Fact]
        public void Remessa_enviada_a_certificadora_aparece_no_log_de_integracoes_com_a_resposta_dela()
        {
            var carteira = DadosExportacao.NovaCarteira();
            var outra = DadosExportacao.NovaCarteira();
            var remessa = NovaRemessa(carteira.Id);
            var integracao = new IntegracaoNegocioCertificadora();

            var retorno = integracao.EnviarIntegracao(new { NumeroRemessa = remessa, Titulos = new[] { "D1", "D2" } }, remessa.ToString(), Certificadora.QCertifica, "Ralrotro");
            integracao.EnviarIntegracao(new { NumeroRemessa = 1 }, NovaRemessa(outra.Id).ToString(), Certificadora.QCertifica, "Ralrotro");

            Assert.Equal("", retorno);
            var tela = Assert.IsType<ViewResult>(Tela().Index(new IntegracoesViewModel { IdCarteira = carteira.Id, DataDe = DateTime.Today, DataAte = DateTime.Today }));
            Assert.Equal("~/Views/Consulta/Integracoes.cshtml", tela.ViewName);
            var log = Assert.IsType<IntegracoesViewModel>(tela.Model).Resultados;
            Assert.Equal(2, log.Count);
            Assert.All(log, x => Assert.Equal(remessa, x.IdHeader));
            Assert.Contains("D2", log.Single(x => x.Metodo == "EnviarCertificadora - Início envio").Dados);
            var resposta = log.Single(x => x.Metodo == "EnviarCertificadora - Resposta");
            Assert.Contains("QCertifica success", resposta.Dados);
            Assert.True(resposta.NrRemessa > 0);
        }

        [Fact]
        public void Consulta_do_log_sem_todos_os_filtros_volta_com_a_mensagem()
        {
            var controller = Tela();

            var tela = Assert.IsType<ViewResult>(controller.Index(new IntegracoesViewModel { DataDe = DateTime.Today, DataAte = DateTime.Today }));

            Assert.Null(((IntegracoesViewModel)tela.Model).Resultados);
            Assert.Equal("Todos os filtros são obrigatórios.", controller.ModelState[string.Empty].Errors.Single().ErrorMessage);
        }

        [Fact]
        public void Status_pedido_para_o_termo_de_cessao_e_gravado_no_cabecalho_da_remessa()
        {
            var carteira = DadosExportacao.NovaCarteira();
            var termo = DadosExportacao.Unico("TC-");
            var cabecalho = new ArquivoHeaderCnab900Remessa { Guid = Guid.NewGuid(), IdCarteira = carteira.Id, DataImportacao = DateTime.Today, DataGravacaoArquivo = DateTime.Today };
            using (var repositorio = new Repositorio<ArquivoHeaderCnab900Remessa>())
            {
                repositorio.Adicionar(cabecalho);
                repositorio.Commit();
            }
            using (var repositorio = new Repositorio<ArquivoCnab900Remessa>())
            {
                repositorio.Adicionar(new ArquivoCnab900Remessa
                {
                    Guid = Guid.NewGuid(), IdHeader = cabecalho.Id, IdCarteira = carteira.Id, NumeroTermoCessao = termo, DataCarencia = DateTime.Today,
                    DataLiquidacao = DateTime.Today, DataVencimentoTitulo = DateTime.Today, DataEmissaoTitulo = DateTime.Today
                });
                repositorio.Commit();
            }

            Assert.True(new IntegracaoNegocio().AtualizarStatus(carteira.Id.ToString(), termo, "Parcialmente Assinado", DateTime.Today));

            using (var repositorio = new Repositorio<ArquivoHeaderCnab900Remessa>())
                Assert.Equal("Parcialmente Assinado", repositorio.Get(x => x.Id == cabecalho.Id).Single().StatusIntegracao);
        }
    }
}
