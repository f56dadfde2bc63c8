/*
 * Tests the PAS export and import screens against the PAS database. Each test inserts its own
 * Carteira, Cotista, PosicaoCotista or OperacaoCotista rows under random ids, and then calls
 * GravarConfiguracaoPas so that the screens can read the PAS connection from the configuration
 * file. Only after that does it call an export controller or EvraTix.Importacao. The controllers
 * receive a session user name before each call. The tests cover a missing start date, an agent
 * with no cotistas, exports of positions and movements, and cotista import with an existing and a
 * missing source cotista.
 */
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
            // The AtlasPAS connection string from the test configuration is encrypted and passed
            // as both connection arguments. The three path arguments are written as they stand.
            var pas = Criptografia.Encrypt(ConfigurationManager.ConnectionStrings["AtlasPAS"].ConnectionString);
            new Util().AtualizarConfig(pas, pas, "/tmp/cotistas.txt", "/tmp/posicao", "/tmp/bradesco");
        }

        [Fact]
        public void Exportacao_sem_a_data_inicial_volta_a_tela_com_a_mensagem_e_as_listas_do_PAS()
        {
            var fundo = DadosExportacao.Unico("Fundo PAS ");
            // Random.Next's upper bound is exclusive. The wide range keeps ids from repeated runs
            // against the same database from colliding often.
            var codigo = new System.Random().Next(1000000, 2000000000);
            DadosExportacao.ExecutarPas("INSERT INTO Carteira (IdCarteira, Nome, Apelido) VALUES (@c, @n, @n)", ("@c", codigo), ("@n", fundo));
            GravarConfiguracaoPas();
            var controller = DadosExportacao.Tela(new ExportacaoController(), "Exportacao/Index");
            controller.Session["nomeUsuarioLogado"] = "Administrador";

            // The first date argument is null, so the screen is rendered again with an error
            // message instead of producing a file.
            var tela = Assert.IsType<ViewResult>(controller.Index(null, new System.DateTime(2026, 1, 31), 0, 0, "consulta", 0));

            Assert.Equal("Data De não definida", tela.ViewData["MsgErro"]);
            var fundos = (IEnumerable<Fundo>)controller.ViewBag.Fundos;
            Assert.Equal("Todos", fundos.First().Nome);
            Assert.Contains(fundos, x => x.IdCarteira == codigo && x.Nome == fundo);
        }

        [Fact]
        public void Cadastro_de_cotistas_com_todos_de_um_agente_sem_cotistas_volta_a_tela_com_a_mensagem()
        {
            GravarConfiguracaoPas();
            var controller = DadosExportacao.Tela(new ExportacaoCadastroCotistaController(), "ExportacaoCadastroCotista/Index");
            controller.Session["nomeUsuarioLogado"] = "Administrador";
            // A random agent id that no cotista row refers to.
            var agenteSemCotistas = new System.Random().Next(1000000, 2000000000);

            var tela = Assert.IsType<ViewResult>(controller.Index(null, null, "0", agenteSemCotistas, "consulta", 0));

            Assert.Equal("Nenhum cotista encontrado!", tela.ViewData["MsgErro"]);
        }

        [Fact]
        public void Exportacao_com_todos_os_fundos_e_cotistas_lista_a_posicao_e_a_movimentacao_de_cada_cotista()
        {
            var data = new System.DateTime(2031, 7, 15);
            var codigo = new System.Random().Next(1000000, 2000000000);
            var cotistas = new[] { DadosExportacao.Unico("Cotista "), DadosExportacao.Unico("Cotista ") };
            DadosExportacao.ExecutarPas("INSERT INTO Carteira (IdCarteira, Nome, Apelido) VALUES (@c, @n, @n)", ("@c", codigo), ("@n", DadosExportacao.Unico("Fundo PAS ")));
            // Each cotista gets id codigo + i, plus one position and one operation in the new
            // portfolio on the same date.
            for (var i = 0; i < cotistas.Length; i++)
            {
                DadosExportacao.ExecutarPas("INSERT INTO Cotista (IdCotista, Nome, Cpfcnpj) VALUES (@i, @n, '12345678909')", ("@i", codigo + i), ("@n", cotistas[i]));
                DadosExportacao.ExecutarPas("INSERT INTO PosicaoCotista (DataPosicao, IdCotista, IdCarteira, IdNota, DataAplicacao, ValorAplicacao, Quantidade, DataUltimoResgateIR, DataInicioPerformance) " +
                    "VALUES (@d, @i, @c, 1, @d, 1000, 1000, @d, @d)", ("@d", data), ("@i", codigo + i), ("@c", codigo));
                DadosExportacao.ExecutarPas("INSERT INTO OperacaoCotista (DataOperacao, IdCotista, IdCarteira, IdNota, TipoOperacao, DataLiquidacaoFisica, DataLiquidacaoFinanceira, ValorBruto, DataInicioPerformance) " +
                    "VALUES (@d, @i, @c, 1, 1, @d, @d, 1000, @d)", ("@d", data), ("@i", codigo + i), ("@c", codigo));
            }
            GravarConfiguracaoPas();
            var controller = DadosExportacao.Tela(new ExportacaoController(), "Exportacao/Index");
            controller.Session["nomeUsuarioLogado"] = "Administrador";

            // Both export types, 0 and 1, are run. Each must return a text stream that names every
            // inserted cotista.
            foreach (var tipo in new[] { 0, 1 })
            {
                var arquivo = Assert.IsType<FileStreamResult>(controller.Index(data, data, 0, 0, "consulta", tipo));
                var texto = new System.IO.StreamReader(arquivo.FileStream).ReadToEnd();
                Assert.All(cotistas, x => Assert.Contains(x, texto));
            }
        }

        [Fact]
        public void Importacao_de_cotistas_cria_o_cotista_de_cada_linha_a_partir_do_cotista_de_origem()
        {
            var origem = new System.Random().Next(1000000, 1000000000);
            // origem lies in 1,000,000..999,999,999, so novo lies in 1,001,000,000..1,999,999,999.
            // The two ranges never overlap, and the largest value stays below int.MaxValue
            // (2,147,483,647).
            var novo = origem + 1000000000;
            DadosExportacao.ExecutarPas("INSERT INTO Cotista (IdCotista, Nome, Cpfcnpj) VALUES (@i, @n, '12345678909')", ("@i", origem), ("@n", DadosExportacao.Unico("Cotista ")));
            GravarConfiguracaoPas();
            // The import file is a single semicolon-separated line: source cotista id, then the id
            // of the cotista to create.
            var arquivo = new System.IO.StreamReader(new System.IO.MemoryStream(System.Text.Encoding.UTF8.GetBytes(origem + ";" + novo + "\n")));

            var importados = new EvraTix.Importacao().ImportarCotista(arquivo);

            // One line in, one result out, with the creation message for the new id.
            Assert.Equal("Cotista " + novo + " criado com sucesso", Assert.Single(importados).Status);
        }

        [Fact]
        public void Importacao_de_cotistas_com_cotista_de_origem_inexistente_nao_cria_o_cotista()
        {
            var origem = new System.Random().Next(1000000, 1000000000);
            GravarConfiguracaoPas();
            // The source id is never inserted, so the importer has nothing to copy from.
            var arquivo = new System.IO.StreamReader(new System.IO.MemoryStream(System.Text.Encoding.UTF8.GetBytes(origem + ";" + (origem + 1000000000) + "\n")));

            var importados = new EvraTix.Importacao().ImportarCotista(arquivo);

            Assert.Equal("Cotista não criado", Assert.Single(importados).Status);
        }
    }
}
