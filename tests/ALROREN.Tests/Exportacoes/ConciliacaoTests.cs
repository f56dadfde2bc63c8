/*
 * Tests the reconciliation screen of the dashboard controller from start to finish. Each test
 * seeds internal positions for a new portfolio, uploads a generated REC-layout spreadsheet through
 * CargaArquivos, and reads back the grid model that ConsultaConciliacao returns.
 * CarteiraComArquivo builds the shared scenario: one title that matches, one whose external value
 * differs, and one that exists only in the file. The tests then check the status of each title,
 * the value-margin tolerance, accepting external values, a load that fails partway, a file from
 * the wrong portfolio, and the Excel export built from the same query.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Web;
using System.Web.Mvc;
using ALROREN.Model;
using ALROREN.Model.ViewModel;
using ALROREN.Portal.Controllers;
using ALROREN.Portal.Models;
using ClosedXML.Excel;
using EvraTix.Repositorio;
using Xunit;

namespace ALROREN.Tests.Exportacoes
{
    /// <summary>
    /// Classes in the "Exportacoes" collection share one xUnit collection, so xUnit runs them one
    /// after another and not in parallel with each other.
    /// </summary>
    [Collection("Exportacoes")]
    public class ConciliacaoTests
    {
        /// <summary>
        /// The same position date is used for seeding, uploading and querying, so the uploaded rows
        /// and the seeded positions fall on one date.
        /// </summary>
        private static readonly DateTime Data = new DateTime(2026, 5, 29);

        /// <summary>Planilha no modelo "REC" (o do template ConciliacaoREC): uma linha por título.</summary>
        private static DadosExportacao.ArquivoEnviado PlanilhaRec(int idCarteira, params (string Documento, string ValorPresente)[] titulos)
        {
            using (var livro = new XLWorkbook())
            {
                var folha = livro.AddWorksheet("Conciliacao");
                // The header has sixteen columns. Valor Presente is the fifteenth, and it is the
                // only amount that varies from title to title.
                var cabecalho = new[] { "Data Posição", "IdCarteira", "Tipo Título", "Número Documento", "Seu Número", "Documento Cedente", "Nome Cedente", "Documento Sacado", "Nome Sacado", "Data Emissão", "Data Aquisição", "Data Vencimento", "Taxa AA", "Valor Nominal", "Valor Presente", "Valor PDD" };
                // ClosedXML cells are 1-based, hence c + 1. The header goes on row 1.
                for (var c = 0; c < cabecalho.Length; c++) folha.Cell(1, c + 1).Value = cabecalho[c];
                for (var i = 0; i < titulos.Length; i++)
                {
                    // Title i is written to row i + 2. Every value is text in pt-BR form
                    // (dd/MM/yyyy dates, comma decimals). The IdCarteira column is what the loader
                    // compares with the selected portfolio, as the wrong-portfolio test shows.
                    var linha = new[] { Data.ToString("dd/MM/yyyy"), idCarteira.ToString(), "Duplicata", titulos[i].Documento, "", "11771001000165", "Cedente", "85544111000599", "Sacado",
                        "01/04/2026", "02/04/2026", "30/06/2026", "24,5", "1500,00", titulos[i].ValorPresente, "0,00" };
                    for (var c = 0; c < linha.Length; c++) folha.Cell(i + 2, c + 1).Value = linha[c];
                }
                using (var memoria = new MemoryStream())
                {
                    // The workbook is saved to memory and the bytes are wrapped as an uploaded
                    // .xlsx file, with the OpenXML spreadsheet MIME type.
                    livro.SaveAs(memoria);
                    return new DadosExportacao.ArquivoEnviado(memoria.ToArray(), "conciliacao.xlsx", "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet");
                }
            }
        }

        /// <summary>
        /// Each call creates a fresh controller, prepared by DadosExportacao.Tela for the
        /// reconciliation route.
        /// </summary>
        private static DashBoardController Tela() => DadosExportacao.Tela(new DashBoardController(), "DashBoard/Conciliacao");

        /// <summary>
        /// The margin is a string so that pt-BR decimals such as "49,99" can be passed. The test
        /// fails unless the result is the _GridConciliacao partial view holding a
        /// List&lt;ConciliacaoVM&gt;. The other query arguments stay fixed.
        /// </summary>
        private static List<ConciliacaoVM> Consultar(int idCarteira, string margemVl = "0")
        {
            var grade = Assert.IsType<PartialViewResult>(Tela().ConsultaConciliacao(idCarteira, Data, margemVl, "0", "NumeroDocumento", 1));
            Assert.Equal("_GridConciliacao", grade.ViewName);
            return Assert.IsType<List<ConciliacaoVM>>(grade.Model);
        }

        /// <summary>
        /// Seeds positions of 1000 and 500 and uploads a file with 1000,00 for the first, 450,00
        /// for the second, and 80,00 for a document prefixed "EXT-" that has no position. The
        /// success message is asserted here, so every test that uses this helper starts from a
        /// completed load.
        /// </summary>
        private static (CarteiraModel Carteira, string Batido, string Divergente) CarteiraComArquivo()
        {
            var carteira = DadosExportacao.NovaCarteira();
            var batido = DadosExportacao.NovaPosicao(carteira.Id, Data, DadosExportacao.NovoCnpj(), "Duplicata", 1000m, Data.AddDays(30)).NumeroDocumento;
            var divergente = DadosExportacao.NovaPosicao(carteira.Id, Data, DadosExportacao.NovoCnpj(), "Duplicata", 500m, Data.AddDays(30)).NumeroDocumento;
            var carga = Tela().CargaArquivos(new CargaVM { Modelo = "Rec", IdCarteira = carteira.Id, Data = Data, Arquivo = PlanilhaRec(carteira.Id, (batido, "1000,00"), (divergente, "450,00"), ("EXT-" + divergente, "80,00")) });
            Assert.Equal("Importação concluída com sucesso.", DadosExportacao.Campo(carga, "text"));
            return (carteira, batido, divergente);
        }

        public ConciliacaoTests()
        {
            // xUnit creates a new instance for each test, so the pt-BR culture is set on the test
            // thread before every test.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("pt-BR");
        }

        [Fact]
        public void Conciliar_a_posicao_com_o_arquivo_externo_mostra_as_diferencas_titulo_a_titulo()
        {
            var (carteira, batido, divergente) = CarteiraComArquivo();

            var linhas = Consultar(carteira.Id);

            // Three rows: the two seeded positions plus the external-only document.
            Assert.Equal(3, linhas.Count);
            Assert.Equal("Batido", linhas.Single(x => x.NumeroDocumento == batido).StatusGlobal);
            var diferenca = linhas.Single(x => x.NumeroDocumento == divergente);
            Assert.Equal("Divergente", diferenca.StatusGlobal);
            Assert.Equal(500m, diferenca.ValorPresenteREC);
            Assert.Equal(450m, diferenca.ValorPresenteExterno);
            // Difference = REC 500 − external 450 = 50.
            Assert.Equal(50m, diferenca.ValorPresenteDiferenca);
            var externo = linhas.Single(x => x.NumeroDocumento == "EXT-" + divergente);
            Assert.Equal("Apenas Externo", externo.StatusGlobal);
            Assert.Equal(80m, externo.ValorPresenteExterno);
        }

        [Fact]
        public void Diferenca_dentro_da_margem_de_valor_conta_como_batida()
        {
            var (carteira, _, divergente) = CarteiraComArquivo();

            // A margin of 50 equals the difference exactly, so the title counts as matched and the
            // margin is inclusive. At 49,99 the 50 difference exceeds it.
            Assert.Equal("Batido", Consultar(carteira.Id, "50").Single(x => x.NumeroDocumento == divergente).StatusGlobal);
            Assert.Equal("Divergente", Consultar(carteira.Id, "49,99").Single(x => x.NumeroDocumento == divergente).StatusGlobal);
        }

        [Fact]
        public void Acatar_os_valores_externos_grava_o_valor_do_arquivo_na_posicao()
        {
            var (carteira, _, divergente) = CarteiraComArquivo();

            // Accepting the external values for the divergent title replaces its recalculated
            // present value with the file's 450, so the next query finds both sides equal.
            Tela().AcatarValoresExternos(carteira.Id, Data, "0", "0", divergente);

            Assert.Equal("Batido", Consultar(carteira.Id).Single(x => x.NumeroDocumento == divergente).StatusGlobal);
            using (var repositorio = new Repositorio<DadosRecCalculadoModel>())
                Assert.Equal(450m, repositorio.GetTodos().Single(x => x.IdCarteira == carteira.Id && x.NumeroDocumento == divergente).ValorPresenteAtualizado);
        }

        [Fact]
        public void Arquivo_que_falha_ao_gravar_mantem_as_linhas_ja_carregadas_da_data()
        {
            var (carteira, _, divergente) = CarteiraComArquivo();

            // Valor presente acima do que a coluna decimal(18,2) guarda: a gravação das linhas falha.
            var carga = Tela().CargaArquivos(new CargaVM { Modelo = "Rec", IdCarteira = carteira.Id, Data = Data, Arquivo = PlanilhaRec(carteira.Id, (divergente, "99999999999999999,00")) });

            // A type of false marks the load as failed.
            Assert.False((bool)DadosExportacao.Campo(carga, "type"));
            // The value from the earlier successful load (450) is still there, so the failed load
            // did not remove the rows already stored for the date.
            Assert.Equal(450m, Consultar(carteira.Id).Single(x => x.NumeroDocumento == divergente).ValorPresenteExterno);
        }

        [Fact]
        public void Arquivo_de_outra_carteira_e_recusado_sem_gravar_nenhuma_linha()
        {
            var carteira = DadosExportacao.NovaCarteira();
            var outra = DadosExportacao.NovaCarteira();

            // The file carries the other portfolio's id while the selected portfolio is carteira.
            var carga = Tela().CargaArquivos(new CargaVM { Modelo = "Rec", IdCarteira = carteira.Id, Data = Data, Arquivo = PlanilhaRec(outra.Id, ("D1", "10,00")) });

            Assert.False((bool)DadosExportacao.Campo(carga, "type"));
            // The message names the offending data row, counted from 1 (the first title row).
            Assert.Contains("Id carteira diferente da carteira selecionada. Linha: 1", (string)DadosExportacao.Campo(carga, "text"));
            // Nothing was stored for the selected portfolio, so the query returns an empty list.
            Assert.Empty(Consultar(carteira.Id));
        }

        [Fact]
        public void Exportar_a_conciliacao_baixa_a_planilha_com_as_linhas_da_consulta()
        {
            var (carteira, _, divergente) = CarteiraComArquivo();

            // With these arguments the export is a file result and not a view.
            var arquivo = Assert.IsType<FileContentResult>(Tela().ExportarConciliacao(carteira.Id, Data, "0", "0", "NumeroDocumento", 2, false));

            using (var livro = new XLWorkbook(new MemoryStream(arquivo.FileContents)))
            {
                var folha = livro.Worksheet(1);
                // Two used rows: the header plus one title, the divergent one. The document number
                // is in column 3 and the status in column 21.
                Assert.Equal(2, folha.RowsUsed().Count());
                Assert.Equal(divergente, folha.Cell(2, 3).GetString());
                Assert.Equal("Divergente", folha.Cell(2, 21).GetString());
            }
        }
    }
}
