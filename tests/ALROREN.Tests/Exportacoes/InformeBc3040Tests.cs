/*
 * These tests cover the Bacen 3040 family of exports, both through the ExportacaoInforme3040
 * screen and by calling the business classes directly. Each test first ensures the 3040
 * configuration exists. It maps a unique title type to modality 0301 and creates a portfolio with
 * positions at DataBase. Through the screen, ChamarExportarMultiplo starts the export, Aguardar
 * polls the control table until this portfolio's row leaves "Iniciado", and DownloadArquivo
 * returns the file by that row's Guid. The last argument chooses the output: with 1 the tests get
 * the Doc3040 XML, with 2 the Doc3042, and with 3 the Remessa 3044 JSON.
 */
using System;
using System.Linq;
using System.Text;
using System.Web.Mvc;
using System.Xml.Linq;
using ALROREN.Portal.Controllers;
using EvraTix;
using Newtonsoft.Json.Linq;
using Xunit;

namespace ALROREN.Tests.Exportacoes
{
    [Collection("Exportacoes")]
    public class InformeBc3040Tests
    {
        /// <summary>
        /// Last day of the month; the file shows it as the month only, "2026-03".
        /// </summary>
        private static readonly DateTime DataBase = new DateTime(2026, 3, 31);

        [Fact]
        public void Exportar_o_informe_3040_da_carteira_processada_baixa_um_XML_com_o_cliente_e_a_operacao_da_posicao()
        {
            // Run in every test, since the export needs the 3040 configuration whatever order the
            // tests run in.
            DadosExportacao.GarantirConfiguracao3040();
            // A unique type name keeps this test's De Para entry from colliding with entries made
            // by other tests.
            var tipo = DadosExportacao.Unico("Duplicata-");
            DadosExportacao.NovoDeParaTipoTitulo(tipo, "0301");
            var carteira = DadosExportacao.NovaCarteira();
            var sacado = DadosExportacao.NovoCnpj();
            // Value 5000, due 45 days after the base date, with a provision of 150.
            var titulo = DadosExportacao.NovaPosicao(carteira.Id, DataBase, sacado, tipo, 5000m, DataBase.AddDays(45), 150m);
            var tela = DadosExportacao.Tela(new ExportacaoInforme3040Controller(), "ExportacaoInforme3040/Index");

            // The export runs in the background, which is why the result is polled instead of read
            // from the return value.
            tela.ChamarExportarMultiplo(new[] { carteira.Id }, DataBase, 1);
            var exportacao = DadosExportacao.Aguardar(() => new ControleExportacaoInforme3040Negocio().ConsultaTodos()
                .FirstOrDefault(x => x.IdCarteira == carteira.Id && x.Status != "Iniciado"));
            var arquivo = Assert.IsType<FileContentResult>(tela.DownloadArquivo(exportacao.Guid.ToString()));

            Assert.Equal("Finalizado", exportacao.Status);
            Assert.Equal("InformeBc3040.xml", arquivo.FileDownloadName);
            var raiz = XDocument.Parse(Encoding.UTF8.GetString(arquivo.FileContents)).Root;
            Assert.Equal("Doc3040", raiz.Name.LocalName);
            // Both the root CNPJ and the client code use only the first 8 digits of the CNPJ.
            Assert.Equal(carteira.Cnpj.Substring(0, 8), (string)raiz.Attribute("CNPJ"));
            Assert.Equal("2026-03", (string)raiz.Attribute("DtBase"));
            var cliente = Assert.Single(raiz.Elements("Cli"));
            Assert.Equal(sacado.Substring(0, 8), (string)cliente.Attribute("Cd"));
            var operacao = Assert.Single(cliente.Elements("Op"));
            Assert.Equal("0301", (string)operacao.Attribute("Mod"));
            Assert.Equal("150.00", (string)operacao.Attribute("ProvConsttd"));
            // The 5000 due in 45 days is reported in the v120 maturity bucket.
            Assert.Equal("5000.00", (string)operacao.Element("Venc").Attribute("v120"));
            // The contract ends with the title's SeuNumero followed by "2".
            Assert.EndsWith(titulo.SeuNumero + "2", (string)operacao.Attribute("Contrt"));
        }

        [Fact]
        public void Remessa_3044_pela_tela_baixa_o_JSON_da_remessa()
        {
            DadosExportacao.GarantirConfiguracao3040();
            var tipo = DadosExportacao.Unico("Duplicata-");
            DadosExportacao.NovoDeParaTipoTitulo(tipo, "0301");
            var carteira = DadosExportacao.NovaCarteira();
            var titulo = DadosExportacao.NovaPosicao(carteira.Id, DataBase, DadosExportacao.NovoCnpj(), tipo, 700m, DataBase.AddDays(5));
            var tela = DadosExportacao.Tela(new ExportacaoInforme3040Controller(), "ExportacaoInforme3040/Index");

            // Type 3 through the screen produces the Remessa 3044 as a JSON file instead of XML.
            tela.ChamarExportarMultiplo(new[] { carteira.Id }, DataBase, 3);
            var exportacao = DadosExportacao.Aguardar(() => new ControleExportacaoInforme3040Negocio().ConsultaTodos()
                .FirstOrDefault(x => x.IdCarteira == carteira.Id && x.Status != "Iniciado"));
            var arquivo = Assert.IsType<FileContentResult>(tela.DownloadArquivo(exportacao.Guid.ToString()));

            Assert.Equal("Remessa3044.json", arquivo.FileDownloadName);
            var remessa = JObject.Parse(Encoding.UTF8.GetString(arquivo.FileContents));
            Assert.Equal(titulo.NumeroDocumento, (string)remessa["Operacoes"][0]["NumeroDocumento"]);
            // With a single 700 position, SaldoTotal equals that value.
            Assert.Equal(700m, (decimal)remessa["SaldoTotal"]);
        }

        [Fact]
        public void Emissao_de_alteracao_gera_o_Doc3042_com_a_acao_de_alteracao_e_sem_o_total_de_clientes()
        {
            DadosExportacao.GarantirConfiguracao3040();
            var tipo = DadosExportacao.Unico("Duplicata-");
            DadosExportacao.NovoDeParaTipoTitulo(tipo, "0301");
            var carteira = DadosExportacao.NovaCarteira();
            DadosExportacao.NovaPosicao(carteira.Id, DataBase, DadosExportacao.NovoCnpj(), tipo, 900m, DataBase.AddDays(10));

            // Type 2 called on the business class returns the XML bytes, decoded here as UTF-8.
            var raiz = XDocument.Parse(System.Text.Encoding.UTF8.GetString(new ExportarBc3040Negocio().ExportarArquivo(carteira.Id, DataBase, 2))).Root;

            Assert.Equal("Doc3042", raiz.Name.LocalName);
            // Unlike Doc3040, the Doc3042 root has no TotalCli attribute, and both the client and
            // the operation carry TipoAcao "A".
            Assert.Null(raiz.Attribute("TotalCli"));
            Assert.Equal("A", (string)raiz.Element("Cli").Attribute("TipoAcao"));
            Assert.Equal("A", (string)raiz.Element("Cli").Element("Op").Attribute("TipoAcao"));
        }

        [Fact]
        public void Titulo_sem_De_Para_3040_impede_a_geracao()
        {
            DadosExportacao.GarantirConfiguracao3040();
            var carteira = DadosExportacao.NovaCarteira();
            var tipo = DadosExportacao.Unico("SemDePara-");
            DadosExportacao.NovaPosicao(carteira.Id, DataBase, DadosExportacao.NovoCnpj(), tipo, 900m, DataBase.AddDays(10));

            // Assert.Throws passes only when the type is exactly Exception, not a subclass.
            var erro = Assert.Throws<Exception>(() => new ExportarBc3040Negocio().ExportarArquivo(carteira.Id, DataBase, 1));

            Assert.Contains("Títulos sem cadastro 'De Para 3040'", erro.Message);
            // The message names the title type that has no mapping, so the user can see what to
            // register.
            Assert.Contains(tipo, erro.Message);
        }

        [Fact]
        public void Remessa_3044_lista_as_operacoes_em_aberto_com_saldo_provisao_e_atraso()
        {
            DadosExportacao.GarantirConfiguracao3040();
            var tipo = DadosExportacao.Unico("Duplicata-");
            DadosExportacao.NovoDeParaTipoTitulo(tipo, "0301");
            var carteira = DadosExportacao.NovaCarteira();
            var sacado = DadosExportacao.NovoCnpj();
            // Due 20 days before the base date with a provision of 300, so DiasAtraso is 20;
            // together with the 800 title for the same client, the total is 1200 + 800 = 2000 over
            // two operations.
            var vencido = DadosExportacao.NovaPosicao(carteira.Id, DataBase, sacado, tipo, 1200m, DataBase.AddDays(-20), 300m);
            DadosExportacao.NovaPosicao(carteira.Id, DataBase, sacado, tipo, 800m, DataBase.AddDays(20));

            var remessa = new ExportarRemessa3044Negocio().GerarRemessa3044(carteira.Id, DataBase, 1);

            Assert.Equal(carteira.Cnpj.Substring(0, 8), remessa.Cnpj);
            Assert.Equal("2026-03", remessa.DataBase);
            Assert.Equal(2, remessa.QuantidadeOperacoes);
            Assert.Equal(2000m, remessa.SaldoTotal);
            var operacao = remessa.Operacoes.Single(x => x.NumeroDocumento == vencido.NumeroDocumento);
            Assert.Equal(sacado, operacao.Cliente);
            // The client is the full CNPJ, and TipoCliente is 2 for it.
            Assert.Equal(2, operacao.TipoCliente);
            Assert.Equal("0301", operacao.Modalidade);
            Assert.Equal(300m, operacao.Provisao);
            Assert.Equal(20, operacao.DiasAtraso);
        }
    }
}
