/*
 * Tests the CVM 489 monthly report. Each test creates a portfolio, adds positions through
 * DadosExportacao and inserts ClasseCota, Carteira and PosicaoCarteira rows in PAS. It then drives
 * either the controller (asynchronous XML export, XML download, PDF generation and download) or
 * ProcessamentoCvmNegocio directly. Amounts in the XML are compared as two-decimal strings with a
 * dot separator, whatever the thread culture. The static constructor writes an index series file
 * before any test runs, and the profitability lookup reads it. The last test checks that
 * processing a base date again replaces the stored report lines.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Web.Mvc;
using System.Xml.Linq;
using ALROREN.Portal.Controllers;
using EvraTix;
using Xunit;

namespace ALROREN.Tests.Exportacoes
{
    [Collection("Exportacoes")]
    public class InformeCvm489Tests
    {
        /// <summary>
        /// A month-end base date. The XML competence field carries its month and year.
        /// </summary>
        private static readonly DateTime DataBase = new DateTime(2026, 4, 30);

        // A série do índice 90 no stand-in do PAS, que lê o arquivo na primeira consulta de rentabilidade.
        static InformeCvm489Tests() => File.WriteAllText(Path.Combine(Path.GetDirectoryName(Environment.GetEnvironmentVariable("ALROREN_MAIL_DIR")), "pas-indices.json"),
            "[{\"IdIndice\":90,\"NomeIndice\":\"Índice 90\",\"Data\":\"2026-03-31\",\"Valor\":100},{\"IdIndice\":90,\"NomeIndice\":\"Índice 90\",\"Data\":\"2026-04-30\",\"Valor\":101}]");

        [Fact]
        public void Exportar_o_informe_CVM_489_pela_tela_baixa_o_XML_e_o_PDF_da_carteira()
        {
            var carteira = DadosExportacao.NovaCarteira();
            // One title of 1234.5, which the XML must show as VL_CARTEIRA "1234.50".
            DadosExportacao.NovaPosicao(carteira.Id, DataBase, DadosExportacao.NovoCnpj(), "Duplicata", 1234.5m, DataBase.AddDays(10));
            // A carteira no PAS, com a sua classe de cota, e o usuário de integração com os serviços do PAS.
            DadosExportacao.ExecutarPas("INSERT INTO ClasseCota (IdClasseCota, IdCliente, Nome, TipoClasse) VALUES (@c, @c, 'Sênior', 'Senior')", ("@c", carteira.CodigoPas));
            // The PAS portfolio row is keyed by the portfolio's CodigoPas and points to the class
            // inserted above.
            DadosExportacao.ExecutarPas("INSERT INTO Carteira (IdCarteira, Nome, IdIndiceBenchmark, IdClasseCota) VALUES (@c, @n, 1, @c)", ("@c", carteira.CodigoPas), ("@n", carteira.Nome));
            DadosExportacao.GarantirUsuarioIntegracao();
            var tela = DadosExportacao.Tela(new ExportarInformeCvm489Controller(), "ExportarInformeCvm489/Index");

            // The multiple export runs in the background. Aguardar polls the export control
            // records until this portfolio's record leaves the "Iniciado" status.
            tela.ChamarExportarMultiplo(new[] { carteira.Id }, DataBase);
            var exportacao = DadosExportacao.Aguardar(() => new ControleExportacaoInformeCvmNegocio().ConsultaTodos()
                .FirstOrDefault(x => x.IdCarteira == carteira.Id && x.Status != "Iniciado"));
            // The XML is downloaded by the Guid of the finished export record.
            var xml = Assert.IsType<FileContentResult>(tela.DownloadArquivoXml(exportacao.Guid.ToString()));

            Assert.Equal("Finalizado", exportacao.Status);
            // File name pattern: Informe-CVM_{portfolio id}_{base date as yyyy-MM-dd}.xml.
            Assert.Equal($"Informe-CVM_{carteira.Id}_2026-04-30.xml", xml.FileDownloadName);
            var informe = XDocument.Parse(Encoding.UTF8.GetString(xml.FileContents)).Root;
            Assert.Equal(carteira.Cnpj, (string)informe.Element("CAB_INFORM").Element("NR_CNPJ_FUNDO"));
            Assert.Equal("1234.50", (string)informe.Element("LISTA_INFORM").Element("APLIC_ATIVO").Element("VL_CARTEIRA"));

            // The PDF path is separate: ChamarExportar returns a Guid, GerarArquivo builds the
            // file for it, and DownloadArquivo serves the bytes.
            var guid = DadosExportacao.Campo(tela.ChamarExportar(carteira.Id, DataBase), "Guid").ToString();
            var gerado = tela.GerarArquivo(guid);
            // If Retorno is false, the generator's Message becomes the assertion text.
            Assert.True((bool)DadosExportacao.Campo(gerado, "Retorno"), (string)DadosExportacao.Campo(gerado, "Message"));
            var pdf = Assert.IsType<FileContentResult>(tela.DownloadArquivo(guid));
            Assert.Equal("application/pdf", pdf.ContentType);
            // Every PDF starts with the "%PDF" signature, so the first four bytes are checked.
            Assert.StartsWith("%PDF", Encoding.ASCII.GetString(pdf.FileContents, 0, 4));
        }

        [Fact]
        public void O_PDF_do_informe_CVM_489_sai_com_um_fundo_cotista_sem_rentabilidade_no_PAS()
        {
            var carteira = DadosExportacao.NovaCarteira();
            // The cotista fund's PAS id is CodigoPas + 1. Its benchmark is index 90, whose series
            // the static constructor wrote.
            var cotista = carteira.CodigoPas + 1;
            DadosExportacao.ExecutarPas("INSERT INTO ClasseCota (IdClasseCota, IdCliente, Nome, TipoClasse) VALUES (@c, @c, 'Sênior', 'Senior'), (@f, @f, 'Subordinada', 'Subordinada')", ("@c", carteira.CodigoPas), ("@f", cotista));
            DadosExportacao.ExecutarPas("INSERT INTO Carteira (IdCarteira, Nome, IdIndiceBenchmark, IdClasseCota) VALUES (@c, 'Fundo', 1, @c), (@f, 'Cotista', 90, @f)", ("@c", carteira.CodigoPas), ("@f", cotista));
            // The cotista fund is linked to the portfolio as a related portfolio with 100%
            // expected.
            new DemaisCarteiraNegocio().Criar(new ALROREN.Model.DemaisCarteiraModel { CarteiraId = carteira.Id, CodigoPas = cotista, Nome = "Cotista", Cnpj = DadosExportacao.NovoCnpj(), PercentualEsperado = 100, Ativo = true });
            DadosExportacao.GarantirUsuarioIntegracao();
            var tela = DadosExportacao.Tela(new ExportarInformeCvm489Controller(), "ExportarInformeCvm489/Index");

            // Generation must succeed even though PAS has no profitability data for the cotista
            // fund.
            var gerado = tela.GerarArquivo(DadosExportacao.Campo(tela.ChamarExportar(carteira.Id, DataBase), "Guid").ToString());

            Assert.True((bool)DadosExportacao.Campo(gerado, "Retorno"), (string)DadosExportacao.Campo(gerado, "Message"));
        }

        [Fact]
        public void Informe_CVM_489_da_carteira_processada_e_um_XML_com_a_carteira_o_comportamento_e_o_patrimonio()
        {
            var carteira = DadosExportacao.NovaCarteira();
            // Worked example: 1000 due in 10 days, 2500 due in 200 days and 400 overdue by 45
            // days. VL_CARTEIRA = 1000 + 2500 + 400 = 3900. Not-yet-due credit = 1000 + 2500 =
            // 3500. Overdue = 400, in the 31–60 day bucket. The last arguments, 20 and 100, add up
            // to the -120 provision.
            DadosExportacao.NovaPosicao(carteira.Id, DataBase, DadosExportacao.NovoCnpj(), "Duplicata", 1000m, DataBase.AddDays(10), 20m);
            DadosExportacao.NovaPosicao(carteira.Id, DataBase, DadosExportacao.NovoCnpj(), "Duplicata", 2500m, DataBase.AddDays(200));
            DadosExportacao.NovaPosicao(carteira.Id, DataBase, DadosExportacao.NovoCnpj(), "Duplicata", 400m, DataBase.AddDays(-45), 100m);
            // The PAS row supplies the 300 shown as availability and the 4200 net equity.
            DadosExportacao.ExecutarPas("INSERT INTO PosicaoCarteira (IdCarteira, Data, Patrimonio, ValorCota, ValorCotaLiquida, QuantidadeCotas, SaldoCC, CPR12Meses, Captacao, Resgate, DespesasUlt30Dias, DespesasUlt12Meses, AtivosLiquidos) " +
                "VALUES (@c, @d, 4200, 1.5, 1.5, 2800, 300, 0, 0, 0, 0, 0, 300)", ("@c", carteira.CodigoPas), ("@d", DataBase));

            string mensagemErro;
            var bytes = new ProcessamentoCvmNegocio().Processamento(carteira.Id, DataBase, out mensagemErro);

            var xml = XDocument.Parse(System.Text.Encoding.UTF8.GetString(bytes));
            // On success the out parameter is an empty string.
            Assert.Equal("", mensagemErro);
            Assert.Equal("DOC_ARQ", xml.Root.Name.LocalName);
            Assert.Equal("04/2026", (string)xml.Root.Element("CAB_INFORM").Element("DT_COMPT"));
            var lista = xml.Root.Element("LISTA_INFORM");
            var ativo = lista.Element("APLIC_ATIVO");
            Assert.Equal("3900.00", (string)ativo.Element("VL_CARTEIRA"));
            Assert.Equal("300.00", (string)ativo.Element("VL_DISPONIB"));
            Assert.Equal("3500.00", (string)ativo.Element("CRED_EXISTE").Element("VL_CRED_EXISTE_VENC_ADIMPL"));
            Assert.Equal("400.00", (string)ativo.Element("CRED_EXISTE").Element("VL_CRED_EXISTE_VENC_INAD"));
            Assert.Equal("-120.00", (string)ativo.Element("CRED_EXISTE").Element("VL_PROVIS_REDUC_RECUP"));
            var comportamento = lista.Element("COMPMT_DICRED_AQUIS");
            Assert.Equal("1000.00", (string)comportamento.Element("VL_PRAZO_VENC_30"));
            Assert.Equal("2500.00", (string)comportamento.Element("VL_PRAZO_VENC_181_360"));
            Assert.Equal("400.00", (string)comportamento.Element("VL_INAD_VENC_31_60"));
            Assert.Equal("4200.00", (string)lista.Element("PATRLIQ").Element("VL_PATRIM_LIQ"));
        }

        [Fact]
        public void Informe_CVM_489_leva_ao_XML_as_cotas_e_a_rentabilidade_do_mes_de_cada_classe_da_carteira_no_PAS()
        {
            var carteira = DadosExportacao.NovaCarteira();
            DadosExportacao.ExecutarPas("INSERT INTO ClasseCota (IdClasseCota, IdCliente, Nome, TipoClasse) VALUES (@c, @c, 'Sênior 1', 'Senior')", ("@c", carteira.CodigoPas));
            // Quotas 1.2 and 1.26 at consecutive month-ends: 1.26 / 1.2 − 1 = 0.05, reported as
            // PR_APURADA "5.00". QT_COTAS comes from QuantidadeCotas (2800).
            foreach (var (data, cota) in new[] { (new DateTime(2026, 3, 31), 1.2m), (DataBase, 1.26m) })
                DadosExportacao.ExecutarPas("INSERT INTO PosicaoCarteira (IdCarteira, Data, Patrimonio, ValorCota, ValorCotaLiquida, QuantidadeCotas, SaldoCC, CPR12Meses, Captacao, Resgate, DespesasUlt30Dias, DespesasUlt12Meses, AtivosLiquidos) " +
                    "VALUES (@c, @d, 3528, @v, @v, 2800, 0, 0, 0, 0, 0, 0, 0)", ("@c", carteira.CodigoPas), ("@d", data), ("@v", cota));

            string mensagemErro;
            var bytes = new ProcessamentoCvmNegocio().Processamento(carteira.Id, DataBase, out mensagemErro);

            var outras = XDocument.Parse(System.Text.Encoding.UTF8.GetString(bytes)).Root.Element("LISTA_INFORM").Element("OUTRAS_INFORM");
            Assert.Equal("", mensagemErro);
            var classe = outras.Element("DESC_SERIE_CLASSE").Element("DESC_SERIE_CLASSE_SENIOR");
            Assert.Equal(new[] { "Sênior 1", "2800.00", "1.26" }, new[] { (string)classe.Element("SERIE"), (string)classe.Element("QT_COTAS"), (string)classe.Element("VL_COTAS") });
            var rentabilidade = outras.Element("RENT_MES").Element("RENT_CLASSE_SENIOR");
            Assert.Equal(new[] { "Sênior 1", "5.00" }, new[] { (string)rentabilidade.Element("SERIE"), (string)rentabilidade.Element("PR_APURADA") });
        }

        [Fact]
        public void Reprocessar_a_data_base_substitui_as_linhas_gravadas_do_informe()
        {
            var carteira = DadosExportacao.NovaCarteira();
            DadosExportacao.NovaPosicao(carteira.Id, DataBase, DadosExportacao.NovoCnpj(), "Duplicata", 1000m, DataBase.AddDays(10));
            var negocio = new ProcessamentoCvmNegocio();
            // The first run stores lines built from the 1000 title. A 500 title is then added, and
            // the same date is processed again.
            negocio.ProcessamentoBases(carteira.Id, DataBase);
            DadosExportacao.NovaPosicao(carteira.Id, DataBase, DadosExportacao.NovoCnpj(), "Duplicata", 500m, DataBase.AddDays(10));

            negocio.ProcessamentoBases(carteira.Id, DataBase);

            var linhas = negocio.ConsultaDados(carteira.Id, DataBase);
            // 1500 and not 2500 or duplicate rows, so the second run replaced the first run's
            // lines instead of adding to them.
            Assert.Equal(1500m, linhas.Single(x => x.TagXML == "VL_CARTEIRA").Valor);
            // After reprocessing, Ordem runs 1..n with no gaps or repeats.
            Assert.Equal(Enumerable.Range(1, linhas.Count), linhas.Select(x => x.Ordem).OrderBy(x => x));
        }
    }
}
