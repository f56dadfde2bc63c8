/*
 * Tests the query screens by calling their controllers against the database. Each test builds a
 * CarteiraConsultas for the fixed Data and adds any extra rows it needs through Repositorio and
 * Commit. It then calls controller actions and checks the grid model, JSON, Excel, CSV or PDF they
 * return. Exports take two steps in order: one action registers the filter and returns a guid in
 * JSON, and only then is the export or download action called with that guid. CSV exports run in
 * the background, so the test polls ControleExportacaoPosicao until the export leaves the Iniciado
 * status.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web.Mvc;
using ALROREN.Model;
using ALROREN.Model.ViewModel;
using ALROREN.Portal.Controllers;
using ClosedXML.Excel;
using EvraTix;
using EvraTix.Repositorio;
using Xunit;

namespace ALROREN.Tests.Consultas
{
    /// <summary>PDD histórica, base cruzada, movimentação, monitoramento e log de transações.</summary>
    [Collection("Consultas")]
    public class ConsultasTests
    {
        /// <summary>
        /// One position date is shared by every test, so the fixture's titles, the filters and the
        /// expected dates agree. The xUnit Collection attribute makes this class run serially with
        /// the other classes in the Consultas collection.
        /// </summary>
        private static readonly DateTime Data = new DateTime(2026, 3, 16);

        [Fact]
        public void PddHistorica_lista_as_alteracoes_de_pdd_da_carteira_pelo_filtro()
        {
            // Two history rows are added, one per title. The NumeroDocumento filter below must
            // drop the AVencer row for Assert.Single to pass.
            var c = new CarteiraConsultas(Data);
            using (var repositorio = new Repositorio<HistoricoPddTitulosAlteradosModel>())
            {
                foreach (var numero in new[] { c.AVencer.NumeroDocumento, c.Vencido.NumeroDocumento })
                    repositorio.Adicionar(new HistoricoPddTitulosAlteradosModel
                    {
                        IdCarteira = c.Carteira.Id, DataAlteracao = Data, TipoTitulo = "DM", NumeroDocumento = numero, SeuNumero = numero,
                        DataVencimentoAnterior = Data.AddDays(-10), DataVencimentoNova = Data.AddDays(30), FaixaPDD = 1
                    });
                repositorio.Commit();
            }

            var controller = CarteiraConsultas.Controller(new ConsultaController(), "Consulta/PddHistorica");
            var grade = (PartialViewResult)controller.ConsultaPddHistorica(new FiltroHistoricoPddTitulosAlteradosModel { IdCarteira = c.Carteira.Id, NumeroDocumento = c.Vencido.NumeroDocumento });

            var alteracao = Assert.Single((List<HistoricoPddTitulosAlteradosModel>)grade.Model);
            Assert.Equal(Data.AddDays(30), alteracao.DataVencimentoNova);
        }

        [Fact]
        public void BaseCruzada_consulta_por_cedente_e_periodo_e_exporta_o_mesmo_resultado()
        {
            var c = new CarteiraConsultas(Data);
            var controller = CarteiraConsultas.Controller(new ConsultaPosicaoController(), "ConsultaPosicao/Index");

            var filtro = (ViewResult)controller.CarregarFiltroCedente(CarteiraConsultas.CnpjCedenteB);
            // CarregarFiltroCedente fills the ViewBag dictionaries of titles and sacados for the
            // chosen cedente. Sacados are keyed by their CNPJ and map to their names.
            Assert.Contains(c.Vencido.NumeroDocumento, ((Dictionary<string, string>)filtro.ViewBag.Titulos).Keys);
            Assert.Equal("Sacado Z", ((Dictionary<string, string>)filtro.ViewBag.Sacados)["55555555000191"]);

            // "-1" stands for every filter field left open. The cedente, the carteira and the
            // one-day period together narrow the grid to the vencido title.
            var grade = (ViewResult)controller.ConsultaPosicaoPorFiltros("-1", CarteiraConsultas.CnpjCedenteB, "-1", "-1", c.Carteira.Id.ToString(), Data, Data);
            Assert.Equal("_Grid", grade.ViewName);
            Assert.Equal(new[] { c.Vencido.NumeroDocumento }, ((List<DadosRecCalculadoModel>)grade.Model).Select(x => x.NumeroDocumento));
            // A window that starts the day after Data must return nothing, which shows the period
            // bounds are applied.
            Assert.Empty((List<DadosRecCalculadoModel>)((ViewResult)controller.ConsultaPosicaoPorFiltros("-1", CarteiraConsultas.CnpjCedenteB, "-1", "-1", c.Carteira.Id.ToString(), Data.AddDays(1), Data.AddDays(5))).Model);

            // Exportar takes the same arguments as the grid. Column 12 holds the Número Documento
            // header, row 2 holds the single title, and an empty row 3 proves no extra row was
            // written.
            var excel = (FileContentResult)controller.Exportar("-1", CarteiraConsultas.CnpjCedenteB, "-1", "-1", c.Carteira.Id.ToString(), Data, Data);
            using (var pasta = new XLWorkbook(new MemoryStream(excel.FileContents)))
            {
                var aba = pasta.Worksheet(1);
                Assert.Equal("Número Documento", aba.Cell(1, 12).GetString());
                Assert.Equal(c.Vencido.NumeroDocumento, aba.Cell(2, 12).GetString());
                Assert.True(aba.Cell(3, 12).IsEmpty());
            }
        }

        [Fact]
        public void Movimentacao_lista_os_baixados_do_periodo_e_grava_o_motivo_de_perda()
        {
            var c = new CarteiraConsultas(Data);
            var controller = CarteiraConsultas.Controller(new MovimentacaoController(), "Movimentacao/Index");
            // The period runs from five days before Data up to Data, and the baixado title is
            // expected to fall inside it.
            var filtro = new FiltroDadosCalculadosModel { IdCarteira = c.Carteira.Id, Data = Data, DataInicio = Data.AddDays(-5), DataFim = Data };

            var grade = (PartialViewResult)controller.ConsultaDadosPosicaoBaixados(filtro);
            Assert.Equal(c.Baixado.NumeroDocumento, Assert.Single((List<DadosPosicaoCalculadaBaixadaVM>)grade.Model).NumeroDocumento);

            // The motive is sent as the enum's integer in string form. It is then read back from
            // the baixados table together with its justification.
            controller.AtualizarMotivo(c.Baixado.Id, ((int)MotivoPerdaBancoCentral.B).ToString(), "Juros remensurados");
            var baixado = new DadosRecCalculadoBaixadosNegocio().ListarPorId(c.Baixado.Id);
            Assert.Equal((int)MotivoPerdaBancoCentral.B, baixado.MotivoPerdaBC);
            Assert.Equal("Juros remensurados", baixado.Justificativa);

            // ChamarExportacao stores the filter and returns its key under Guid.
            // ExportMovimentacoes needs that key, so this call must come first.
            var guid = CarteiraConsultas.Json(controller.ChamarExportacao(filtro))["Guid"].ToString();
            var excel = (FileContentResult)controller.ExportMovimentacoes(guid);
            using (var pasta = new XLWorkbook(new MemoryStream(excel.FileContents)))
                Assert.Equal(c.Baixado.NumeroDocumento, pasta.Worksheet(1).Cell(2, 12).GetString());
        }

        [Fact]
        public void Movimentacao_exporta_em_csv_so_os_vencidos_quando_o_filtro_pede_os_vencidos()
        {
            var c = new CarteiraConsultas(Data);
            var controller = CarteiraConsultas.Controller(new MovimentacaoController(), "Movimentacao/Index");

            var guid = CarteiraConsultas.Json(controller.ChamarExportacao(new FiltroDadosCalculadosModel { IdCarteira = c.Carteira.Id, Data = Data, Vencidos = true }))["Guid"].ToString();
            // The CSV is produced in the background. The control row is polled every 250 ms, up to
            // 120 times (about 30 seconds at most), while it is missing or still Iniciado. The row
            // is chosen by the carteira's Id.
            controller.ExportPosicaoCalculadaCsv(guid);
            ControleExportacaoPosicaoVM exportacao = null;
            for (int i = 0; i < 120 && (exportacao == null || exportacao.Status == "Iniciado"); i++)
            {
                System.Threading.Thread.Sleep(250);
                exportacao = new ControleExportacaoPosicaoNegocio().ConsultaTodos().FirstOrDefault(x => x.IdCarteira == c.Carteira.Id);
            }

            // If the export did not reach Finalizado, the export's Observacao becomes the
            // assertion message.
            Assert.True(exportacao.Status == "Finalizado", exportacao.Observacao);
            var csv = System.Text.Encoding.UTF8.GetString(((FileContentResult)controller.DownloadCsv(exportacao.Guid.ToString())).FileContents);
            Assert.Contains(c.Vencido.NumeroDocumento, csv);
            Assert.DoesNotContain(c.AVencer.NumeroDocumento, csv);
        }

        [Fact]
        public void Movimentacao_procura_o_cedente_pelo_nome_com_apostrofo()
        {
            var c = new CarteiraConsultas(Data);
            // The apostrophe is the case under test. Appending c.Sufixo to the name lets
            // Assert.Single expect exactly this one cedente.
            var nome = "D'Avila " + c.Sufixo;
            using (var repositorio = new Repositorio<DadosRecCalculadoModel>())
            {
                var titulo = repositorio.Find(c.AVencer.Id);
                titulo.NomeCedente = nome;
                repositorio.Atualizar(titulo);
                repositorio.Commit();
            }
            var controller = CarteiraConsultas.Controller(new MovimentacaoController(), "Movimentacao/Index");

            var cedentes = (IEnumerable<object>)((JsonResult)controller.ProcurarCedente(nome)).Data;

            // RouteValueDictionary turns the public properties of each returned object into keys,
            // so text is the name shown for the cedente.
            Assert.Equal(nome, new System.Web.Routing.RouteValueDictionary(Assert.Single(cedentes))["text"]);
        }

        [Fact]
        public void Monitoramento_aponta_o_limite_de_pdd_estourado_e_gera_o_relatorio()
        {
            var c = new CarteiraConsultas(Data);
            using (var repositorio = new Repositorio<MonitoramentoPeriodoModel>())
            {
                // The monitoring period spans a month either side of Data, with PDD checking
                // enabled and a maximum of 10, so it covers the queried day.
                repositorio.Adicionar(new MonitoramentoPeriodoModel
                {
                    Guid = Guid.NewGuid(), IdCarteira = c.Carteira.Id, DataInicio = Data.AddMonths(-1), DataFim = Data.AddMonths(1),
                    HabilitarPdd = true, MaximoPercentualPdd = 10m
                });
                repositorio.Commit();
            }
            var controller = CarteiraConsultas.Controller(new MonitoramentoController(), "Monitoramento/Index");

            var grade = (PartialViewResult)controller.ConsultaMonitoramentoPeriodo(Data.AddDays(-1), Data, c.Carteira.Id);
            var dia = Assert.Single((IEnumerable<MonitoramentoVM>)grade.Model);
            // The test expects 18.75 apurado for the one day returned, which is above the
            // configured maximum of 10, so the status is Desenquadrado.
            Assert.Equal(18.75m, dia.ValorPddApurado);
            Assert.Equal("Desenquadrado", dia.StatusPdd);

            // The report uses the same guid handshake: ChamarGeracaoRelatorio returns a
            // GuidResult, and GerarRelatorio takes its Guid.
            var guid = ((GuidResult<Guid>)((JsonResult)controller.ChamarGeracaoRelatorio(Data.AddDays(-1), Data, c.Carteira.Id)).Data).Guid;
            var pdf = (FileStreamResult)controller.GerarRelatorio(guid.ToString());
            Assert.Equal("application/pdf", pdf.ContentType);
            // %PDF is the signature that every PDF file starts with.
            Assert.Equal("%PDF", new StreamReader(pdf.FileStream).ReadToEnd().Substring(0, 4));
        }

        [Fact]
        public void LogTransacao_mostra_as_gravacoes_do_periodo()
        {
            var c = new CarteiraConsultas(Data);
            var controller = CarteiraConsultas.Controller(new LogTransacaoController(), "LogTransacao/Index");

            // Today's range must include the log rows written while the fixture was saved.
            // Concatenating the two snapshots finds the name in either the before or the after
            // image, and a null snapshot concatenates as an empty string.
            var grade = (PartialViewResult)controller.Consulta(DateTime.Today, DateTime.Today);
            var logs = ((IEnumerable<LogTransacao>)grade.Model).ToList();
            Assert.Contains(logs, x => (x.ObjectBefore + x.ObjectAfter).Contains(c.Carteira.Nome));
            // A day thirty years back has no logs, so the date filter must return an empty list.
            Assert.Empty((IEnumerable<LogTransacao>)((PartialViewResult)controller.Consulta(DateTime.Today.AddYears(-30), DateTime.Today.AddYears(-30))).Model);
        }
    }
}
