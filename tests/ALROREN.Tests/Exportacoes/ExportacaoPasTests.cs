using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Web.Mvc;
using ALROREN.Model;
using ALROREN.Portal;
using ALROREN.Portal.Controllers;
using EvraTix;
using Xunit;

namespace ALROREN.Tests.Exportacoes
{
    [Collection("Exportacoes")]
    public class ExportacaoPasTests
    {
        /// <summary>As telas legadas leem a conexão do PAS do arquivo que a tela Config grava.</summary>
        private static void GravarConfiguracaoPas()
        {
            var pas = Criptografia.Encrypt(ConfigurationManager.ConnectionStrings["AtlasPAS"].ConnectionString);
            new Util().AtualizarConfig(pas, pas, "/tmp/cotistas.txt", "/tmp/posicao", "/tmp/bradesco");
        }

        [Fact]
        public void Exportacao_sem_a_data_inicial_volta_a_tela_com_a_mensagem_e_as_listas_do_PAS()
        {
            var fundo = DadosExportacao.Unico("Fundo PAS ");
            var codigo = new System.Random().Next(1000000, 2000000000);
            DadosExportacao.ExecutarPas("INSERT INTO Carteira (IdCarteira, Nome, Apelido) VALUES (@c, @n, @n)", ("@c", codigo), ("@n", fundo));
            GravarConfiguracaoPas();
            var controller = DadosExportacao.Tela(new ExportacaoController(), "Exportacao/Index");
            controller.Session["nomeUsuarioLogado"] = "Administrador";

            var tela = Assert.IsType<ViewResult>(controller.Index(null, new System.DateTime(2026, 1, 31), 0, 0, "consulta", 0));

            Assert.Equal("Data De não definida", tela.ViewData["MsgErro"]);
            var fundos = (IEnumerable<Fundo>)controller.ViewBag.Fundos;
            Assert.Equal("Todos", fundos.First().Nome);
            Assert.Contains(fundos, x => x.IdCarteira == codigo && x.Nome == fundo);
        }
    }
}
