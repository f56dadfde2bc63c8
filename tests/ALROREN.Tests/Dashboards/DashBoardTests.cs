/*
 * Exercises the dashboard controller and the business classes behind it against the real
 * repositories. Most tests build a processed portfolio with the CarteiraProcessada fixture or seed
 * rows directly, then call controller actions and read the results back through small helpers.
 * JSON actions are read by property name with Dados, and partial views are unwrapped with Modelo.
 * PDF output is counted with Paginas or scanned for text with TextosPdf, and Excel output is
 * flattened to cell strings with Textos. Order matters: Processar or ProcessarDadosRisco runs
 * before the queries that read what they produce, and seeded rows are committed before any action
 * reads them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web.Mvc;
using System.Web.Routing;
using ALROREN.Model;
using ALROREN.Model.Dashboards;
using ALROREN.Model.ViewModel;
using ALROREN.Portal.Controllers;
using ALROREN.Tests.Portal;
using ClosedXML.Excel;
using EvraTix;
using EvraTix.Repositorio;
using PdfSharp.Pdf.Content;
using PdfSharp.Pdf.Content.Objects;
using PdfSharp.Pdf.IO;
using Xunit;

namespace ALROREN.Tests.Dashboards
{
    public class DashBoardTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so the application configuration is reapplied
        /// before every test runs.
        /// </summary>
        public DashBoardTests()
        {
            ContextoWeb.ManterAppConfig();
        }

        /// <summary>
        /// Every call builds a new controller, so no state held by one controller instance carries
        /// over into the next assertion.
        /// </summary>
        private static DashBoardController Controller() => CarteiraProcessada.Controller(new DashBoardController(), "DashBoard/ResumoPorftolio");

        /// <summary>
        /// Reads the anonymous object in JsonResult.Data by property name, so fields such as
        /// "success" or "retorno" can be looked up by key. The values stay boxed, so
        /// Assert.Equal(true, …) also checks that the field is a bool.
        /// </summary>
        private static RouteValueDictionary Dados(JsonResult json) => new RouteValueDictionary(json.Data);

        /// <summary>
        /// Fails the test unless the action returned a partial view. A model of another type throws
        /// InvalidCastException on the cast.
        /// </summary>
        private static T Modelo<T>(ActionResult resultado) => (T)Assert.IsType<PartialViewResult>(resultado).Model;

        internal static int Paginas(Stream pdf)
        {
            // Rewinds first, so the page count does not depend on where the code that produced the
            // stream left its position.
            pdf.Position = 0;
            return PdfReader.Open(pdf, PdfDocumentOpenMode.Import).PageCount;
        }

        private static List<string> TextosPdf(Stream pdf)
        {
            pdf.Position = 0;
            var textos = new List<string>();
            // Walks the content tree recursively. String literals are collected, operators are
            // followed into their operands, and sequences are visited item by item. Only page
            // content streams are read, so text held in other PDF objects is not returned.
            void Ler(CObject objeto)
            {
                if (objeto is CString texto) textos.Add(texto.Value);
                else if (objeto is COperator operador) Ler(operador.Operands);
                else if (objeto is CSequence sequencia) foreach (var item in sequencia) Ler(item);
            }
            foreach (var pagina in PdfReader.Open(pdf, PdfDocumentOpenMode.Import).Pages) Ler(ContentReader.ReadContent(pagina));
            return textos;
        }

        /// <summary>
        /// Returns the formatted text of every used cell, worksheet by worksheet, so assertions can
        /// look for a name without knowing which cell holds it.
        /// </summary>
        internal static List<string> Textos(byte[] xlsx)
        {
            using (var pasta = new XLWorkbook(new MemoryStream(xlsx)))
                return pasta.Worksheets.SelectMany(a => a.CellsUsed()).Select(c => c.GetFormattedString()).ToList();
        }

        [Fact]
        public void Processar_monta_os_quadros_do_portfolio_com_os_valores_da_posicao()
        {
            var posicao = new CarteiraProcessada(new DateTime(2026, 3, 16));
            var guid = posicao.Carteira.Guid.ToString();

            // Processar must succeed before the boards can be queried, because QuadrosIniciais
            // reads what it stores.
            Assert.Equal(true, Dados(Controller().Processar(posicao.Carteira.Id, posicao.Data))["success"]);

            var quadros = Dados(Controller().QuadrosIniciais(guid, posicao.Data));
            // Both sides are formatted with "N2" under the same current culture, so the comparison
            // does not depend on the decimal separator.
            Assert.Equal(posicao.Total.ToString("N2"), quadros["direitosCreditorios"]);
            Assert.Equal(CarteiraProcessada.Vencido.ToString("N2"), quadros["vencidosNaoPagos"]);
            Assert.Equal(CarteiraProcessada.PddVencido.ToString("N2"), quadros["pdd"]);

            var liquidez = Modelo<List<DadosLiquidezFuturo>>(Controller().ConsultaLiquidezFuturo(guid, posicao.Data));
            // Sorting by Ordem gives the liquidity buckets in the order the fixture's two amounts
            // are listed.
            Assert.Equal(new[] { CarteiraProcessada.AVencer1, CarteiraProcessada.AVencer2 }, liquidez.OrderBy(x => x.Ordem).Select(x => x.Valor));

            var cedentes = Modelo<IEnumerable<QuadroCedentesDTO>>(Controller().ConsultaQuadroCedente(guid, posicao.Data)).ToList();
            Assert.Equal(new[] { "Cedente A", "Cedente B" }, cedentes.OrderBy(x => x.Id).Select(x => x.Nome));
            // Cedente A holds both to-fall-due amounts. The concentration test below shows Cedente
            // B holding the overdue one.
            Assert.Equal(CarteiraProcessada.AVencer1 + CarteiraProcessada.AVencer2, cedentes.First(x => x.Nome == "Cedente A").Valor);
        }

        [Fact]
        public void Resumo_geral_reparte_o_total_da_data_entre_as_carteiras_e_gera_o_pdf()
        {
            var data = new DateTime(2025, 11, 14);
            var primeira = new CarteiraProcessada(data);
            // Both portfolios come from the same fixture on the same date, so their totals are
            // equal.
            var segunda = new CarteiraProcessada(data);

            var portfolios = Modelo<IEnumerable<QuadroPortfoliosDTO>>(Controller().ConsultaQuadroPortfolio(data)).ToList();

            Assert.Equal(new[] { primeira.Carteira.Nome, segunda.Carteira.Nome }.OrderBy(x => x), portfolios.Select(x => x.Nome).OrderBy(x => x));
            // Equal totals give each portfolio 50% of the day's sum, for example 1000 and 1000 out
            // of 2000. Any other portfolio with a position on this date would lower both shares.
            Assert.All(portfolios, p => Assert.Equal(50m, Math.Round(p.PcTotal, 2)));
            var pdf = Assert.IsType<FileStreamResult>(Controller().RelatorioGeralReport(data));
            Assert.Equal("application/pdf", pdf.ContentType);
            Assert.True(Paginas(pdf.FileStream) > 0);
        }

        [Fact]
        public void Consulta_da_posicao_processa_os_quadros_que_faltam_ou_avisa_que_nao_ha_posicao()
        {
            var posicao = new CarteiraProcessada(new DateTime(2026, 5, 15));
            var guid = posicao.Carteira.Guid.ToString();

            // Three days after the fixture's date there is no position, so the check fails with a
            // fixed message.
            var semPosicao = Dados(Controller().ConsultaExistePosicao(guid, posicao.Data.AddDays(3)));
            Assert.Equal(false, semPosicao["retorno"]);
            Assert.Equal("Não existe posição para esse dia e carteira informados.", semPosicao["mensagem"]);

            Assert.Equal(true, Dados(Controller().ConsultaExistePosicao(guid, posicao.Data))["retorno"]);
            // Processar is never called in this test, so these values only appear if the queries
            // build the missing boards themselves.
            var evolucaoPdd = (IEnumerable<GraficoLinhaDTO>)Controller().ConsultaGraficoPDD(guid, posicao.Data).Data;
            Assert.Equal(CarteiraProcessada.PddVencido, evolucaoPdd.Single().Valor);
            var faixas = Modelo<IEnumerable<FaixaPDDPorFaixaDTO>>(Controller().CarregarModalPDD(guid, posicao.Data)).ToList();
            Assert.Equal(CarteiraProcessada.Vencido, faixas.Single(x => x.Risco == "B").ValorVencidos);
        }

        // A posição do fim do mês anterior (um título vencido, 200 com PDD de 50) e a da data: cada
        // ponto da evolução vem com a data da sua posição.
        [Fact]
        public void Evolucao_da_inadimplencia_e_da_pdd_traz_cada_ponto_com_a_data_da_sua_posicao()
        {
            var posicao = new CarteiraProcessada(new DateTime(2027, 2, 15));
            var guid = posicao.Carteira.Guid.ToString();
            var anterior = new DateTime(2027, 1, 29);
            // The earlier position is committed before Processar runs, so it is present when the
            // evolution queries read the positions.
            using (var repositorio = new Repositorio<DadosRecCalculadoModel>())
            {
                repositorio.Adicionar(new DadosRecCalculadoModel { DataPos = anterior, IdCarteira = posicao.Carteira.Id, NumeroDocumento = "9", DataVencimento = anterior.AddDays(-5), ValorNominal = 200m, ValorPresenteAtualizado = 200m, ValorPDD = 50m });
                repositorio.Commit();
            }

            Assert.Equal(true, Dados(Controller().Processar(posicao.Carteira.Id, posicao.Data))["success"]);

            var inadimplencia = ((IEnumerable<GraficoLinhaDTO>)Controller().ConsultaInadimplencia(guid, posicao.Data).Data).ToList();
            // The sequence is compared without sorting, so the query must return the points in
            // chronological order: the earlier position first.
            Assert.Equal(new[] { anterior, posicao.Data }, inadimplencia.Select(x => x.DataPosicao));
            Assert.Equal(new[] { 200m, CarteiraProcessada.Vencido }, inadimplencia.Select(x => x.Valor));
            var pdd = (IEnumerable<GraficoLinhaDTO>)Controller().ConsultaGraficoPDD(guid, posicao.Data).Data;
            Assert.Equal(new[] { anterior, posicao.Data }, pdd.Select(x => x.DataPosicao));
        }

        [Fact]
        public void Comentario_do_gestor_e_gravado_uma_vez_por_data_e_vai_para_o_relatorio_do_portfolio()
        {
            var posicao = new CarteiraProcessada(new DateTime(2026, 6, 15));
            var guid = posicao.Carteira.Guid.ToString();
            Controller().Processar(posicao.Carteira.Id, posicao.Data);

            Assert.Equal(true, Dados(Controller().InserirComentario(guid, posicao.Data, "Primeira leitura"))["success"]);
            // A second comment on the same date also succeeds. The next two assertions show that
            // it replaces the first comment rather than adding a row.
            Assert.Equal(true, Dados(Controller().InserirComentario(guid, posicao.Data, "Carteira sem eventos"))["success"]);

            Assert.Equal("Carteira sem eventos", Dados(Controller().ConsultaDadosPortfolio(guid, posicao.Data))["Texto"]);
            // PortFolio holds the portfolio id as text, so it is compared against Id.ToString().
            using (var repositorio = new Repositorio<ResumoPortfolio>())
                Assert.Single(repositorio.Get(x => x.PortFolio == posicao.Carteira.Id.ToString()));
            var pdf = Assert.IsType<FileStreamResult>(Controller().RelatorioPortfolioReport(posicao.Data, guid));
            Assert.True(Paginas(pdf.FileStream) > 0);
        }

        [Fact]
        public void Concentracao_mostra_os_quadros_e_exporta_pdf_e_excel_pelo_guid_do_pedido()
        {
            var posicao = new CarteiraProcessada(new DateTime(2026, 7, 15));
            var id = posicao.Carteira.Id;

            // This action takes the numeric portfolio id, while most other actions take the Guid
            // as a string.
            var inadimplentes = Modelo<IEnumerable<QuadroConcentracaoCedentesDTO>>(Controller().ConsultaQuadroConcentracaoInadimplenciaCedente(id, posicao.Data)).ToList();
            Assert.Equal("Cedente B", inadimplentes.Single().Nome);
            Assert.Equal(CarteiraProcessada.Vencido, inadimplentes.Single().Valor);

            // The export is a two-step request: this call returns a request Guid, and the Excel
            // and PDF actions are fetched with that Guid.
            var guid = Dados(Controller().ChamarExportacaoResumoConcentracao(posicao.Data, id))["Guid"].ToString();
            var textos = Textos(Assert.IsType<FileContentResult>(Controller().RelatorioResumoConcentracaoExcel(guid)).FileContents);
            Assert.Contains("Cedente A", textos);
            Assert.Contains("Sacado Z", textos);
            var pdf = Assert.IsType<FileStreamResult>(Controller().RelatorioResumoConcentracaoReport(guid));
            Assert.True(Paginas(pdf.FileStream) > 0);

            // Assert.Throws matches the exact type, so the action must throw a plain Exception,
            // not a subclass, when the Guid is unknown.
            var erro = Assert.Throws<Exception>(() => Controller().RelatorioResumoConcentracaoReport(Guid.NewGuid().ToString()));
            Assert.Equal("Erro ao exportar, tente novamente", erro.Message);
        }

        [Fact]
        public void Concentracao_de_carteira_de_consolidacao_sem_carteiras_vinculadas_fica_vazia()
        {
            var data = new DateTime(2026, 7, 16);
            // TipoCarteira 2 is the consolidation type used in this file, and no
            // CarteiraVinculadas rows are created for it. The Guid suffix keeps the name unique
            // between runs.
            var consolidacao = new CarteiraModel
            {
                Guid = Guid.NewGuid(), Nome = "Consolidação " + Guid.NewGuid().ToString("N").Substring(0, 10), Cnpj = "11222333000181", Ativo = true,
                TipoCarteira = 2, DataInicio = data.AddYears(-1), DataTransferencia = data.AddYears(-1), DataPosicao = data
            };
            using (var repositorio = new Repositorio<CarteiraModel>())
            {
                repositorio.Adicionar(consolidacao);
                repositorio.Commit();
            }
            var negocio = new RelatorioConcentracaoNegocio();

            // Processing a consolidation with no linked portfolios must still complete without
            // error, and it leaves the concentration query empty.
            negocio.ProcessarTodos(consolidacao.Id, data);

            Assert.Empty(negocio.ConsultaConcentracaoCedentes(consolidacao.Id, data));
        }

        [Fact]
        public void Risco_processado_aparece_na_consulta_e_no_relatorio()
        {
            var posicao = new CarteiraProcessada(new DateTime(2026, 8, 14));
            var guid = posicao.Carteira.Guid.ToString();

            Assert.Equal(true, Dados(Controller().ProcessarDadosRisco(guid, posicao.Data))["success"]);

            // Here the date is passed as a "yyyy-MM-dd" string, not as a DateTime.
            var consulta = Dados(Controller().ConsultaDadosRisco(guid, posicao.Data.ToString("yyyy-MM-dd")));
            var risco = Assert.IsType<RiscoVM>(consulta["data"]);
            // Prazo médio dos títulos a vencer ponderado pelo valor: (1000 × 20 + 3000 × 75) / 4000 dias.
            Assert.Equal(61.25m, risco.PrazoMedio.PrazoMedioPonderado);
            // The expected order puts the largest exposure first: Y, then X, then Z.
            Assert.Equal(new[] { "Sacado Y", "Sacado X", "Sacado Z" }, risco.DevedoresPrincipais.OrderByDescending(x => x.ValorExposicao).Select(x => x.NomeDevedor));
            Assert.Equal(posicao.Data.ToString("yyyy-MM-dd"), Dados(Controller().ConsultaUltimaDataRisco(guid))["dataBase"]);
            Assert.True(Paginas(Controller().MontarRiscoReport(guid, posicao.Data)) > 0);
        }

        [Fact]
        public void Relatorio_de_risco_com_prazo_medio_leva_so_as_faixas_da_segunda_tabela_de_concentracao_com_o_nome_dela()
        {
            var posicao = new CarteiraProcessada(new DateTime(2026, 8, 20));
            var guid = posicao.Carteira.Guid.ToString();
            Controller().ProcessarDadosRisco(guid, posicao.Data);

            // Only text fragments starting with this table name are kept. The report writes the
            // table name followed by its row count.
            var tabelas = TextosPdf(Controller().MontarRiscoReport(guid, posicao.Data)).Where(x => x.StartsWith("ConcentracaoVencimentos2 "));

            // Exactly one such fragment must appear, reporting 4 rows. A repeated table or a
            // different row count fails the assertion.
            Assert.Equal(new[] { "ConcentracaoVencimentos2 (4 linhas)" }, tabelas);
        }

        [Fact]
        public void Historico_de_risco_de_credito_de_carteira_sem_historico_nao_traz_o_de_outra_carteira()
        {
            var data = new DateTime(2026, 9, 15);
            var comHistorico = new CarteiraProcessada(data);
            var semHistorico = new CarteiraProcessada(data);
            // The credit-risk row belongs only to the first portfolio. Its history row links to it
            // through the risk row's Guid, not through the portfolio id.
            var risco = new RiscoCredito { Guid = Guid.NewGuid(), IdCarteira = comHistorico.Carteira.Id, DataBase = data, DataCriacao = DateTime.Now };
            using (var repositorio = new Repositorio<RiscoCredito>())
            {
                repositorio.Adicionar(risco);
                repositorio.Commit();
            }
            using (var repositorio = new Repositorio<RiscoCreditoHistorico>())
            {
                repositorio.Adicionar(new RiscoCreditoHistorico { IdRiscoCredito = risco.Guid, DataReferencia = data.AddMonths(-1), Periodo = "08/2026", TaxaInadimplencia = 5, ProbabilidadeDefault = 2, DataCriacao = DateTime.Now });
                repositorio.Commit();
            }

            Assert.Single(new RiscoCreditoNegocio().ObterHistorico(comHistorico.Carteira.Id, data));
            // The second portfolio has no history, so any row returned here would belong to the
            // other portfolio.
            Assert.Empty(new RiscoCreditoNegocio().ObterHistorico(semHistorico.Carteira.Id, data));
        }

        [Fact]
        public void Historico_de_prazo_medio_de_um_risco_nao_mistura_o_de_outro_risco()
        {
            var data = new DateTime(2026, 9, 16);
            var guidRisco = Guid.NewGuid();
            using (var repositorio = new Repositorio<RiscoPrazoMedioHistorico>())
            {
                repositorio.Adicionar(new RiscoPrazoMedioHistorico { IdRiscoPrazoMedio = guidRisco, DataReferencia = data, Periodo = "09/2026", PrazoMedio = 30, Duration = 20, DataCriacao = DateTime.Now });
                // A second history row with the same date but another risk Guid must not be
                // returned for guidRisco.
                repositorio.Adicionar(new RiscoPrazoMedioHistorico { IdRiscoPrazoMedio = Guid.NewGuid(), DataReferencia = data, Periodo = "09/2026", PrazoMedio = 90, Duration = 60, DataCriacao = DateTime.Now });
                repositorio.Commit();
            }

            var historico = Assert.Single(new RiscoPrazoMedioNegocio().ObterHistorico(guidRisco, data));

            Assert.Equal(30m, historico.PrazoMedio);
            Assert.Equal(20m, historico.Duration);
        }

        [Fact]
        public void Risco_por_periodo_nao_passa_da_ultima_posicao_da_carteira()
        {
            var posicao = new CarteiraProcessada(new DateTime(2026, 8, 17));

            // The end date is one day past the fixture's only position, so the request is refused.
            var resposta = Dados(Controller().ProcessarDadosRiscoPeriodo(posicao.Carteira.Guid.ToString(), posicao.Data, posicao.Data.AddDays(1)));

            Assert.Equal(false, resposta["success"]);
            Assert.Equal("A data fim do período não pode ser maior que a data da última posição disponível da carteira.", resposta["message"]);
        }

        [Fact]
        public void Risco_por_periodo_ate_a_ultima_posicao_responde_success()
        {
            var posicao = new CarteiraProcessada(new DateTime(2026, 8, 19));

            // An end date equal to the last position is accepted, so the limit is inclusive.
            var resposta = Dados(Controller().ProcessarDadosRiscoPeriodo(posicao.Carteira.Guid.ToString(), posicao.Data, posicao.Data));

            Assert.Equal(true, resposta["success"]);
        }

        [Fact]
        public void Book_sem_nenhuma_secao_escolhida_responde_400()
        {
            var posicao = new CarteiraProcessada(new DateTime(2026, 8, 18));

            // Both section flags are false, so there is nothing to build and the action answers
            // 400.
            var resposta = Assert.IsType<HttpStatusCodeResult>(Controller().GerarRelatorioBook(posicao.Carteira.Guid.ToString(), posicao.Data, false, false));

            Assert.Equal(400, resposta.StatusCode);
        }

        [Fact]
        public void Evolucao_patrimonial_mostra_e_exporta_a_posicao_do_periodo()
        {
            var posicao = new CarteiraProcessada(new DateTime(2026, 9, 15));
            var guid = posicao.Carteira.Guid.ToString();
            Controller().Processar(posicao.Carteira.Id, posicao.Data);

            // The ten-day window contains only the fixture's date, so exactly one day comes back.
            var consulta = Dados(Controller().ConsultarEvolucaoPatrimonial(guid, posicao.Data.AddDays(-10), posicao.Data));
            var dia = Assert.Single((IEnumerable<EvolucaoPatrimonialVM>)consulta["data"]);
            Assert.Equal(posicao.Total, dia.TotalDireitosCreditorios);
            Assert.Equal(CarteiraProcessada.Vencido, dia.TotalVencidosNaoPagos);
            Assert.Equal(CarteiraProcessada.PddVencido, dia.ProvisaoParaPerdas);

            // The Excel action takes the dates as "yyyy-MM-dd" strings, while the query above
            // takes DateTime values.
            var excel = Assert.IsType<FileContentResult>(Controller().ExportarEvolucaoPatrimonialExcel(guid, posicao.Data.AddDays(-10).ToString("yyyy-MM-dd"), posicao.Data.ToString("yyyy-MM-dd")));
            Assert.Contains(posicao.Carteira.Nome, string.Join(" ", Textos(excel.FileContents)));

            // A random Guid matches no portfolio, so the query answers with a message instead of
            // data.
            var semCarteira = Dados(Controller().ConsultarEvolucaoPatrimonial(Guid.NewGuid().ToString(), posicao.Data, posicao.Data));
            Assert.Equal("Carteira não encontrada.", semCarteira["message"]);
        }

        [Fact]
        public void Indicador_de_pdd_maximo_num_mes_ainda_sem_posicao_mostra_zero()
        {
            var posicao = new CarteiraProcessada(new DateTime(2026, 8, 14));

            // The month after the fixture has no position, so both indicator values fall back to
            // zero.
            var indicador = Dados(Controller().ConsultaMaximoPDD(posicao.Carteira.Guid.ToString(), posicao.Data.AddMonths(1)));

            // The values are compared as objects, so they must be boxed decimals; an int zero
            // would not be equal.
            Assert.Equal(0m, indicador["ValorAtual"]);
            Assert.Equal(0m, indicador["ValorMinimoTotal"]);
        }

        [Fact]
        public void Configuracao_nova_dos_quadros_e_gravada_com_os_quadros_marcados()
        {
            // Nineteen flags follow the order of the action's parameters, then 0 and a new Guid.
            // Flags are stored as 1 or 0, as the assertions below check.
            var resposta = Dados(Controller().AtualizarConfiguracao(true, false, true, false, true, false, true, false, true, false,
                true, false, true, false, true, false, true, false, true, 0, Guid.NewGuid().ToString()));

            Assert.Equal(true, resposta["success"]);
            using (var repositorio = new Repositorio<ConfiguracaoRelatorio>())
            {
                // Takes the row with the highest Id as the one just saved. A row inserted
                // concurrently by another test could be picked instead.
                var configuracao = repositorio.GetTodos().OrderByDescending(x => x.Id).First();
                Assert.Equal(1, configuracao.ExibirDireitosCreditorios);
                Assert.Equal(0, configuracao.ExibirDireitosCreditoriosVencer);
                Assert.Equal(1, configuracao.ExibirGraficoMaximoPdd);
            }
        }

        /// <summary>
        /// Carteira consolidada de duas vinculadas, cada uma com 800 de direitos creditórios, 80 vencidos (10%) e 40 de PDD
        /// nos quadros da data; <paramref name="vinculada"/> completa cada vinculada.
        /// </summary>
        private static CarteiraModel ConsolidadaDeDuasVinculadas(DateTime data, Action<CarteiraModel> vinculada = null)
        {
            var consolidada = new CarteiraModel
            {
                Guid = Guid.NewGuid(), Nome = Exportacoes.DadosExportacao.Unico("Consolidada "), Cnpj = "11222333000181", Ativo = true,
                TipoCarteira = 2, DataInicio = data.AddYears(-1), DataTransferencia = data.AddYears(-1)
            };
            // The consolidated portfolio is committed first, so its Id exists before the link rows
            // point to it.
            using (var repositorio = new Repositorio<CarteiraModel>())
            {
                repositorio.Adicionar(consolidada);
                repositorio.Commit();
            }
            foreach (var filha in new[] { Exportacoes.DadosExportacao.NovaCarteira(), Exportacoes.DadosExportacao.NovaCarteira() })
            {
                using (var repositorio = new Repositorio<CarteiraVinculadas>())
                {
                    repositorio.Adicionar(new CarteiraVinculadas { IdCarteiraOrigem = consolidada.Id, IdCarteiraDestino = filha.Id });
                    repositorio.Commit();
                }
                using (var repositorio = new Repositorio<ALROREN.Model.Dashboards.DashBoardQuadrosInicias>())
                {
                    // The board row is stored directly for each linked portfolio, so the
                    // consolidated query reads these figures without any processing.
                    repositorio.Adicionar(new ALROREN.Model.Dashboards.DashBoardQuadrosInicias
                    {
                        Guid = Guid.NewGuid(), IdCarteira = filha.Id, Data = data, DireitosCreditorios = 800m, PercentualDireitosCreditorios = 80m,
                        VencidosNaoPagos = 80m, PercentualVencidosNaoPagos = 10m, Pdd = 40m, PercentualPdd = 4m
                    });
                    repositorio.Commit();
                }
                // Runs after the link and board rows for that linked portfolio are committed, so
                // the callback can add more data for it.
                vinculada?.Invoke(filha);
            }
            return consolidada;
        }

        [Fact]
        public void Quadros_da_carteira_consolidada_tomam_os_percentuais_sobre_a_soma_das_vinculadas()
        {
            var data = new DateTime(2026, 3, 16);
            var consolidada = ConsolidadaDeDuasVinculadas(data);

            // The consolidated query combines the boards of the two linked portfolios.
            var quadros = new EvraTix.DashBoardQuadrosIniciasNegocio().ListarPorIdCarteiraData(consolidada.Id, data);

            // 800 + 800 = 1600. The percentages are recomputed over the sums rather than added:
            // vencidos 160 / 1600 = 10%, not 10 + 10. Without patrimony from the PAS, the direitos
            // creditórios percentage comes out as 100.
            Assert.Equal(1600m, quadros.DireitosCreditorios);
            Assert.Equal(100m, quadros.PercentualDireitosCreditorios);
            Assert.Equal(10m, quadros.PercentualVencidosNaoPagos);
        }

        [Fact]
        public void Quadros_da_carteira_consolidada_tomam_o_patrimonio_das_vinculadas_no_PAS()
        {
            var data = new DateTime(2026, 3, 17);
            // Cada vinculada: 1000 de patrimônio no PAS.
            var consolidada = ConsolidadaDeDuasVinculadas(data, filha =>
                Exportacoes.DadosExportacao.ExecutarPas("INSERT INTO PosicaoCarteira (IdCarteira, Data, Patrimonio, ValorCota, ValorCotaLiquida, QuantidadeCotas, SaldoCC, CPR12Meses, Captacao, Resgate, DespesasUlt30Dias, DespesasUlt12Meses, AtivosLiquidos) " +
                    "VALUES (@c, @d, 1000, 1, 1, 1000, 0, 0, 0, 0, 0, 0, 0)", ("@c", filha.CodigoPas), ("@d", data)));

            // The PAS rows are written inside the callback, keyed by each linked portfolio's
            // CodigoPas and the same date.
            var quadros = new EvraTix.DashBoardQuadrosIniciasNegocio().ListarPorIdCarteiraData(consolidada.Id, data);

            // 1000 + 1000 = 2000 of patrimony. Direitos creditórios 1600 / 2000 = 80%, and PDD 80
            // / 2000 = 4%.
            Assert.Equal(2000m, quadros.Patrimonio);
            Assert.Equal(80m, quadros.PercentualDireitosCreditorios);
            Assert.Equal(4m, quadros.PercentualPdd);
        }
    }
}
