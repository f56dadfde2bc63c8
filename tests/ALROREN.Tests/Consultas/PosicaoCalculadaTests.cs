/*
 * Tests the calculated-position screen of ConsultaController, and the business classes behind it,
 * on a CarteiraConsultas built for a fixed date. It covers listing with filters, the last
 * processed day, manual rate and write-off adjustments, exports, and the baixados totals of a
 * consolidated carteira. Each Controller() call builds a new controller with its own request
 * context. Exports start with ChamarExportacaoCalculada, whose JSON Model holds the guid that the
 * Excel, PDF and CSV actions take. Csv wraps the background CSV run, the polling and the download.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Web.Mvc;
using ALROREN.Model;
using ALROREN.Model.ViewModel;
using ALROREN.Portal.Controllers;
using ClosedXML.Excel;
using EvraTix;
using Xunit;

namespace ALROREN.Tests.Consultas
{
    [Collection("Consultas")]
    public class PosicaoCalculadaTests
    {
        private static readonly DateTime Data = new DateTime(2026, 3, 16);

        /// <summary>
        /// A new controller is built on every call, so no ModelState or ViewData carries over from
        /// one action to the next.
        /// </summary>
        private static ConsultaController Controller() => CarteiraConsultas.Controller(new ConsultaController(), "Consulta/PosicaoCalculada");

        /// <summary>O CSV que a exportação em segundo plano do filtro gravou, depois que ela termina.</summary>
        private static string Csv(CarteiraConsultas c, string guid, string colunas)
        {
            // The export is started with the guid and column list. Its control row, found by
            // carteira, is then polled every 250 ms for up to 120 tries while it is missing or
            // still Iniciado.
            Controller().ExportPosicaoCalculadaCsv(guid, colunas);
            ControleExportacaoPosicaoVM exportacao = null;
            for (int i = 0; i < 120 && (exportacao == null || exportacao.Status == "Iniciado"); i++)
            {
                Thread.Sleep(250);
                exportacao = new ControleExportacaoPosicaoNegocio().ConsultaTodos().FirstOrDefault(x => x.IdCarteira == c.Carteira.Id);
            }
            // The check fails with the export's Observacao unless the export reached Finalizado.
            // The file is then downloaded by the control row's own Guid and decoded as UTF-8.
            Assert.True(exportacao.Status == "Finalizado", exportacao.Observacao);
            return System.Text.Encoding.UTF8.GetString(((FileContentResult)Controller().DownloadCsv(exportacao.Guid.ToString())).FileContents);
        }

        [Fact]
        public void PosicaoCalculada_lista_os_titulos_da_carteira_na_data_e_aplica_os_filtros()
        {
            var c = new CarteiraConsultas(Data);

            // With only carteira and date set, the list holds the AVencer and Vencido titles but
            // not the baixado one. Document numbers are sorted before comparing, because the test
            // does not fix the query order. The returned model also echoes back the requested
            // Data.
            var todos = (FiltroDadosCalculadosModel)((ViewResult)Controller().PosicaoCalculada(new FiltroDadosCalculadosModel { IdCarteira = c.Carteira.Id, Data = Data })).Model;
            Assert.Equal(new[] { c.AVencer.NumeroDocumento, c.Vencido.NumeroDocumento }, todos.Dados.Select(x => x.NumeroDocumento).OrderBy(x => x));
            Assert.Equal(Data, todos.Data);

            // Cedentes takes a CNPJ, and cedente B owns only the vencido title.
            var porCedente = (FiltroDadosCalculadosModel)((ViewResult)Controller().PosicaoCalculada(new FiltroDadosCalculadosModel { IdCarteira = c.Carteira.Id, Data = Data, Cedentes = CarteiraConsultas.CnpjCedenteB })).Model;
            Assert.Equal(new[] { c.Vencido.NumeroDocumento }, porCedente.Dados.Select(x => x.NumeroDocumento));

            // The partial grid honours Vencidos = true and leaves only the overdue title.
            var grade = (PartialViewResult)Controller().ConsultaDadosPosicaoCalculada(new FiltroDadosCalculadosModel { IdCarteira = c.Carteira.Id, Data = Data, Vencidos = true });
            Assert.Equal(new[] { c.Vencido.NumeroDocumento }, ((System.Collections.Generic.List<DadosPosicaoCalculadaVM>)grade.Model).Select(x => x.NumeroDocumento));
        }

        [Fact]
        public void PosicaoCalculada_filtrada_pelo_seu_numero_mostra_so_esse_titulo()
        {
            var c = new CarteiraConsultas(Data);

            // SeuNumero on its own must narrow the result to one title.
            var filtrada = (FiltroDadosCalculadosModel)((ViewResult)Controller().PosicaoCalculada(new FiltroDadosCalculadosModel { IdCarteira = c.Carteira.Id, Data = Data, SeuNumero = c.Vencido.SeuNumero })).Model;

            Assert.Equal(new[] { c.Vencido.NumeroDocumento }, filtrada.Dados.Select(x => x.NumeroDocumento));
        }

        [Fact]
        public void Ultimo_dia_e_existencia_da_posicao_vem_do_que_foi_processado()
        {
            var c = new CarteiraConsultas(Data);

            // The last processed day comes back as year-month-day text equal to Data. Existence is
            // SIM on that day and NAO on the next day, when nothing was processed.
            Assert.Equal("2026-03-16", CarteiraConsultas.Json(Controller().ConsultaUltimoDiaPosicao(c.Carteira.Id))["data"]);
            Assert.Equal("SIM", CarteiraConsultas.Json(Controller().ConsultaExistePosicao(c.Carteira.Id, Data))["existePosicao"]);
            Assert.Equal("NAO", CarteiraConsultas.Json(Controller().ConsultaExistePosicao(c.Carteira.Id, Data.AddDays(1)))["existePosicao"]);
        }

        [Fact]
        public void Ajustes_manuais_alteram_as_taxas_do_titulo_e_gravam_a_baixa_manual()
        {
            var c = new CarteiraConsultas(Data);

            // AlterarTaxas takes the new values and a justification. The read-back checks the
            // updated present value of 990.5, the daily rate of 0.0007 and the justification text.
            Controller().AlterarTaxas(c.AVencer.Id, 1000m, 990.5m, 0.0007m, "Ajuste de teste");
            var titulo = new PosicaoNegocio().ConsultarPosicaoCalculadaPorid(c.AVencer.Id);
            Assert.Equal(990.5m, titulo.ValorPresenteAtualizado);
            Assert.Equal(0.0007m, titulo.TaxaDia);
            Assert.Equal("Ajuste de teste", titulo.Justificativa);

            // The amount is sent as the string "250.75" and stored as 250.75m, tied to the title's
            // document, sacado and seu número. Usuario is expected to be the consultas login
            // carried by the request.
            Controller().InserirBaixa(c.Carteira.Id, Data, "250.75", c.AVencer.NumeroDocumento, false, c.AVencer.CpfCnpjSacado, c.AVencer.SeuNumero);
            var baixa = new BaixaManualNegocio().ListarPorIdCarteiraData(c.Carteira.Id, Data).Single();
            Assert.Equal(250.75m, baixa.Valor);
            Assert.Equal(c.AVencer.NumeroDocumento, baixa.Boleto);
            Assert.Equal("consultas", baixa.Usuario);
        }

        [Fact]
        public void Exportacoes_da_posicao_saem_em_excel_pdf_e_csv_pelo_guid_do_filtro()
        {
            var c = new CarteiraConsultas(Data);
            var filtro = new FiltroDadosCalculadosModel { IdCarteira = c.Carteira.Id, Data = Data };

            // A fresh guid is requested before each format, so each export call gets the key from
            // its own ChamarExportacaoCalculada call.
            var guid = CarteiraConsultas.Json(Controller().ChamarExportacaoCalculada(filtro))["Model"].ToString();
            // Only the listed columns are written. Column 1 carries the NumeroDocumento header,
            // and rows 2 and 3 carry the two titles, which are sorted before comparing.
            var excel = (FileContentResult)Controller().ExportPosicaoCalculada(guid, "NumeroDocumento,ValorNominal");
            using (var pasta = new XLWorkbook(new MemoryStream(excel.FileContents)))
            {
                var aba = pasta.Worksheet(1);
                Assert.Equal("NumeroDocumento", aba.Cell(1, 1).GetString());
                Assert.Equal(new[] { c.AVencer.NumeroDocumento, c.Vencido.NumeroDocumento }, new[] { aba.Cell(2, 1).GetString(), aba.Cell(3, 1).GetString() }.OrderBy(x => x));
            }

            guid = CarteiraConsultas.Json(Controller().ChamarExportacaoCalculada(filtro))["Model"].ToString();
            var pdf = (FileStreamResult)Controller().ExportarRelatorioPosicaoCalculada(guid);
            // %PDF is the signature at the start of every PDF file.
            Assert.Equal("%PDF", new StreamReader(pdf.FileStream).ReadToEnd().Substring(0, 4));

            guid = CarteiraConsultas.Json(Controller().ChamarExportacaoCalculada(filtro))["Model"].ToString();
            var csv = Csv(c, guid, "NumeroDocumento,ValorNominal");
            Assert.Contains(c.Vencido.NumeroDocumento, csv);
        }

        [Fact]
        public void Csv_da_posicao_filtrada_pelos_vencidos_traz_so_os_vencidos()
        {
            var c = new CarteiraConsultas(Data);

            var guid = CarteiraConsultas.Json(Controller().ChamarExportacaoCalculada(new FiltroDadosCalculadosModel { IdCarteira = c.Carteira.Id, Data = Data, Vencidos = true }))["Model"].ToString();
            // An empty column list is passed here, because the check is on which titles appear,
            // not on which columns are written.
            var csv = Csv(c, guid, "");
            Assert.Contains(c.Vencido.NumeroDocumento, csv);
            Assert.DoesNotContain(c.AVencer.NumeroDocumento, csv);
        }

        [Fact]
        public void Baixados_do_periodo_saem_na_grade_de_baixados()
        {
            var c = new CarteiraConsultas(Data);

            // DataFim set to Data closes the period. The fixture's baixado title is expected
            // exactly once, with 500 paid.
            var grade = (PartialViewResult)Controller().ConsultaDadosPosicaoBaixados(new FiltroDadosCalculadosModel { IdCarteira = c.Carteira.Id, Data = Data, DataFim = Data });
            var baixado = Assert.Single((System.Collections.Generic.List<DadosPosicaoCalculadaBaixadaVM>)grade.Model);
            Assert.Equal(c.Baixado.NumeroDocumento, baixado.NumeroDocumento);
            Assert.Equal(500m, baixado.ValorPago);
        }

        [Fact]
        public void Total_de_baixados_da_carteira_consolidada_conta_os_das_vinculadas()
        {
            var c = new CarteiraConsultas(Data);
            // The consolidated carteira uses TipoCarteira 2 and gets no titles of its own in this
            // test. The link row below points from it as origem to the fixture carteira as
            // destino.
            var consolidada = new CarteiraModel
            {
                Guid = Guid.NewGuid(), Nome = "Consolidada " + c.Sufixo, Cnpj = "11222333000181", Ativo = true, TipoCarteira = 2,
                DataInicio = Data.AddYears(-1), DataTransferencia = Data.AddYears(-1)
            };
            using (var repositorio = new EvraTix.Repositorio.Repositorio<CarteiraModel>())
            {
                repositorio.Adicionar(consolidada);
                repositorio.Commit();
            }
            using (var repositorio = new EvraTix.Repositorio.Repositorio<CarteiraVinculadas>())
            {
                repositorio.Adicionar(new CarteiraVinculadas { IdCarteiraOrigem = consolidada.Id, IdCarteiraDestino = c.Carteira.Id });
                repositorio.Commit();
            }

            // Querying by the consolidated Id must still count the one baixado of the linked
            // carteira, giving a single total row of 1.
            var totais = new PosicaoNegocio().ConsultarPosicaoCalculadaBaixadosQtdTotal(new FiltroDadosCalculadosModel { IdCarteira = consolidada.Id, DataInicio = Data, DataFim = Data });

            Assert.Equal(1, Assert.Single(totais).TotalRegistros);
        }
    }
}
