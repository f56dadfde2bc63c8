/*
 * Exercises three portal reports end to end against the database, each test seeding a fresh
 * CarteiraProcessada on its own date. Every report is driven through the same three calls. The
 * guid returned by ChamarExportar is the only link between them, because each call gets a newly
 * built controller. The tests then open the produced file and check values that follow from the
 * three seeded titles. They read it as extracted text, as a page count or as a ClosedXML workbook.
 * They also check a request refused with 403 and a second download of the same file that fails.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using ClosedXML.Excel;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using ALROREN.Model;
using ALROREN.Portal.Controllers;
using ALROREN.Tests.Portal;
using EvraTix.Repositorio;
using Xunit;

namespace ALROREN.Tests.Dashboards
{
    // Os três relatórios seguem ChamarExportar (guid) → GerarArquivo → DownloadArquivo.
    public class RelatoriosTests
    {
        public RelatoriosTests()
        {
            ContextoWeb.ManterAppConfig();
        }

        /// <summary>
        /// Wraps the action's anonymous JSON object so its properties can be looked up by name.
        /// RouteValueDictionary ignores key case, yet the tests still use each report's own
        /// spelling, such as "resultado" or "guid" and "Sucesso" or "sucesso".
        /// </summary>
        private static RouteValueDictionary Dados(JsonResult json) => new RouteValueDictionary(json.Data);

        /// <summary>
        /// Derives the route from the controller type and prepares it for the default SAT internal
        /// user. For example, RelatorioLiquidacaoFuturaController gives
        /// "RelatorioLiquidacaoFutura/Index".
        /// </summary>
        private static T Controller<T>(T controller) where T : Controller => CarteiraProcessada.Controller(controller, typeof(T).Name.Replace("Controller", "") + "/Index");

        [Fact]
        public void Liquidacao_financeira_traz_os_reembolsos_do_periodo_em_excel_e_pdf()
        {
            var posicao = new CarteiraProcessada(new DateTime(2026, 10, 15));
            // A single reimbursement dated on the position date, inside the five-days-either-side
            // window requested below, is what the report must list.
            using (var repositorio = new Repositorio<ReembolsoConsultor>())
            {
                repositorio.Adicionar(new ReembolsoConsultor { Guid = Guid.NewGuid(), IdCarteira = posicao.Carteira.Id, DataReembolso = posicao.Data, Valor = 123.45m, TipoArquivo = "REMESSA", DataInclusao = DateTime.Now });
                repositorio.Commit();
            }

            // Runs export, generation and download for one output kind. The argument 1 produces
            // the file whose texts are read below, and 0 produces the file whose pages are
            // counted.
            byte[] Gerar(int excel)
            {
                var guid = Dados(Controller(new RelatorioLiquidacaoFinanceiraController()).ChamarExportar(posicao.Carteira.Id, posicao.Data.AddDays(-5), posicao.Data.AddDays(5), excel))["resultado"].ToString();
                // Generation must answer Sucesso true before the same guid can be downloaded.
                Assert.Equal(true, Dados(Controller(new RelatorioLiquidacaoFinanceiraController()).GerarArquivo(guid))["Sucesso"]);
                return Assert.IsType<FileContentResult>(Controller(new RelatorioLiquidacaoFinanceiraController()).DownloadArquivo(guid)).FileContents;
            }

            // The output for 1 must carry the reimbursement and a header line naming the portfolio
            // created for this test.
            var textos = DashBoardTests.Textos(Gerar(1));
            Assert.Contains("Reembolso", textos);
            Assert.Contains("Carteira: " + posicao.Carteira.Nome, textos);
            Assert.True(DashBoardTests.Paginas(new System.IO.MemoryStream(Gerar(0))) > 0);
        }

        [Fact]
        public void Liquidacao_financeira_de_carteira_nao_liberada_ao_usuario_e_negada()
        {
            var posicao = new CarteiraProcessada(new DateTime(2026, 10, 16));
            // Built without the Index helper so that sat can be false. This user has no released
            // portfolios, so the new one is outside its reach.
            var controller = CarteiraProcessada.Controller(new RelatorioLiquidacaoFinanceiraController(), "RelatorioLiquidacaoFinanceira/Index", sat: false);

            // The refusal surfaces as an HttpException thrown by ChamarExportar itself, before
            // generation or download are reached.
            var erro = Assert.Throws<HttpException>(() => controller.ChamarExportar(posicao.Carteira.Id, posicao.Data, posicao.Data));

            Assert.Equal(403, erro.GetHttpCode());
        }

        [Fact]
        public void Liquidacao_futura_traz_os_titulos_a_vencer_dentro_do_numero_de_dias()
        {
            var posicao = new CarteiraProcessada(new DateTime(2026, 11, 16));

            // numeroDias is the horizon in days counted from the position date, and the trailing 1
            // is passed unchanged on every call.
            System.Collections.Generic.List<string> Gerar(int numeroDias)
            {
                var guid = Dados(Controller(new RelatorioLiquidacaoFuturaController()).ChamarExportar(posicao.Carteira.Id, numeroDias, 1))["resultado"].ToString();
                Assert.Equal(true, Dados(Controller(new RelatorioLiquidacaoFuturaController()).GerarArquivo(guid))["Sucesso"]);
                return DashBoardTests.Textos(Assert.IsType<FileContentResult>(Controller(new RelatorioLiquidacaoFuturaController()).DownloadArquivo(guid)).FileContents);
            }

            // Titles fall due 20, 75 and -10 days from the position date. A 30-day horizon takes
            // only Sacado X and leaves the overdue Sacado Z out. The 90-day call below adds Sacado
            // Y.
            var trintaDias = Gerar(30);
            Assert.Contains("Sacado X", trintaDias);
            Assert.DoesNotContain("Sacado Y", trintaDias);
            Assert.DoesNotContain("Sacado Z", trintaDias);
            Assert.Contains("Sacado Y", Gerar(90));
        }

        [Fact]
        public void Movimentacao_de_estoque_resume_a_posicao_e_o_arquivo_so_e_baixado_uma_vez()
        {
            var posicao = new CarteiraProcessada(new DateTime(2026, 12, 15));
            // This report returns its key as "guid" and its flag as "sucesso", unlike the
            // settlement reports above.
            var guid = Dados(Controller(new RelatorioMovimentacaoEstoqueController()).ChamarExportar(posicao.Carteira.Id, posicao.Data, 1))["guid"].ToString();
            Assert.Equal(true, Dados(Controller(new RelatorioMovimentacaoEstoqueController()).GerarArquivo(guid))["sucesso"]);

            var arquivo = Assert.IsType<FileContentResult>(Controller(new RelatorioMovimentacaoEstoqueController()).DownloadArquivo(guid));

            // Aba de cada quadro: Tipo na primeira coluna, Valor na segunda.
            using (var pasta = new XLWorkbook(new MemoryStream(arquivo.FileContents)))
            {
                // Returns, as text, the second cell of the first used row whose first cell equals
                // the type. First throws if the tab has no such row.
                string Valor(string aba, string tipo) => pasta.Worksheet(aba).RowsUsed().First(l => l.Cell(1).GetString() == tipo).Cell(2).GetString();
                Assert.Equal("2", Valor("Vencer", "Número de Recebíveis"));
                // Titles 1 and 2 are still to mature, giving count 2 and 1000 + 3000 = 4000. The
                // cell is parsed with pt-BR separators.
                Assert.Equal(CarteiraProcessada.AVencer1 + CarteiraProcessada.AVencer2, decimal.Parse(Valor("Vencer", "Valor Presente Atualizado"), new CultureInfo("pt-BR")));
                // Title 3, ten days overdue, is the single overdue unpaid receivable.
                Assert.Equal("1", Valor("VencidosNaoPagos", "Número de Recebíveis"));
            }
            // The first download consumes the generated file, so a second request with the same
            // guid throws with this message.
            var erro = Assert.Throws<Exception>(() => Controller(new RelatorioMovimentacaoEstoqueController()).DownloadArquivo(guid));
            Assert.Equal("Arquivo não encontrado ou já baixado.", erro.Message);
        }

        [Fact]
        public void Movimentacao_de_estoque_traz_o_rendimento_do_dia_e_o_titulo_vencido_saindo_de_DC_para_VNP()
        {
            // Véspera: a posição da CarteiraProcessada. No dia, o título 1 (vencimento na véspera + 20) já venceu
            // e o título 2 rendeu 140,43.
            var vespera = new CarteiraProcessada(new DateTime(2026, 12, 1));
            // Day 21 is one day past title 1's maturity at the eve plus 20. In this position title
            // 1 therefore moves from to-mature to overdue unpaid.
            var dia = vespera.Data.AddDays(21);
            using (var repositorio = new Repositorio<DadosRecCalculadoModel>())
            {
                // Copies the eve's rows into the day. Id is reset so each row is added as a new
                // record, and DataPos moves to the day. Only title 2 earns 140.43, which is also
                // added to its updated present value.
                foreach (var titulo in new EvraTix.DadosRecCalculadoNegocio().ListarPorCarteiraEData(vespera.Carteira.Id, vespera.Data, vespera.Data))
                {
                    titulo.Id = 0;
                    titulo.DataPos = dia;
                    titulo.ValorDiaDcAtualizado = titulo.NumeroDocumento == "2" ? 140.43m : 0m;
                    titulo.ValorPresenteAtualizado += titulo.ValorDiaDcAtualizado;
                    repositorio.Adicionar(titulo);
                }
                repositorio.Commit();
            }

            var guid = Dados(Controller(new RelatorioMovimentacaoEstoqueController()).ChamarExportar(vespera.Carteira.Id, dia, 1))["guid"].ToString();
            Assert.Equal(true, Dados(Controller(new RelatorioMovimentacaoEstoqueController()).GerarArquivo(guid))["sucesso"]);
            var arquivo = Assert.IsType<FileContentResult>(Controller(new RelatorioMovimentacaoEstoqueController()).DownloadArquivo(guid));

            using (var pasta = new XLWorkbook(new MemoryStream(arquivo.FileContents)))
            {
                string Texto(string aba, string tipo) => pasta.Worksheet(aba).RowsUsed().First(l => l.Cell(1).GetString() == tipo).Cell(2).GetString();
                decimal Valor(string aba, string tipo) => decimal.Parse(Texto(aba, tipo), new CultureInfo("pt-BR"));
                // The day's 140.43 yield shows in both the header and the to-mature tab. Title 1's
                // 1000 leaves to-mature as non-payment and enters overdue unpaid as a deposit,
                // leaving counts of 1 and 2.
                Assert.Equal(140.43m, Valor("Header", "Total de rendimento apurado no dia"));
                Assert.Equal(140.43m, Valor("Vencer", "Total de rendimento apurado no dia"));
                Assert.Equal(CarteiraProcessada.AVencer1, Valor("Vencer", "Retirada por não pagamento"));
                Assert.Equal(CarteiraProcessada.AVencer1, Valor("VencidosNaoPagos", "Depósito por não pagamento na data"));
                Assert.Equal("1", Texto("Vencer", "Número de Recebíveis"));
                Assert.Equal("2", Texto("VencidosNaoPagos", "Número de Recebíveis"));
            }
        }
    }
}
