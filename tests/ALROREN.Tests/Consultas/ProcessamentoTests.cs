/*
 * Drives portfolio processing through ProcessamentoController against the database. A cessão
 * spreadsheet is built with NPOI and imported by CargaArquivosNegocio, then processing is queued
 * for Lote to Fim. AguardarFila polls until the portfolio has no active queue entry, and only then
 * are the grids, the position and PDD history queries and the PAS integration files checked. Other
 * tests cover a refused period, a portfolio already queued, interruption and the SAT-only reset.
 * AbrirNoPas changes the shared integration user, so each call is paired with
 * RestaurarUsuarioIntegracao in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Web.Mvc;
using ALROREN.Model;
using ALROREN.Model.BaseConsultas;
using ALROREN.Model.Importacao;
using ALROREN.Model.ViewModel;
using ALROREN.Portal.Controllers;
using EvraTix;
using NPOI.XSSF.UserModel;
using Newtonsoft.Json.Linq;
using Xunit;

namespace ALROREN.Tests.Consultas
{
    /// <summary>
    /// Processamento pela tela (fila, processamento em segundo plano, grades) de uma carteira cuja
    /// remessa REC padrão foi importada pela CargaArquivosNegocio, e as consultas sobre o resultado.
    /// </summary>
    [Collection("Consultas")]
    public class ProcessamentoTests : IDisposable
    {
        /// <summary>
        /// Lote is the batch date and the first day processed; Fim is two days later. Processing
        /// therefore spans three days, matching the three log entries the first test expects.
        /// </summary>
        private static readonly DateTime Lote = new DateTime(2026, 3, 2), Fim = new DateTime(2026, 3, 4);
        /// <summary>
        /// Captured when the instance is built, so Dispose can restore whatever culture the thread
        /// had before.
        /// </summary>
        private readonly CultureInfo culturaAnterior = Thread.CurrentThread.CurrentCulture;

        public ProcessamentoTests()
        {
            // a planilha traz datas dd/MM/yyyy e valores com vírgula, lidos na cultura corrente
            Thread.CurrentThread.CurrentCulture = new CultureInfo("pt-BR");
        }

        /// <summary>
        /// xUnit builds one instance per test and disposes it afterwards, so the pt-BR culture
        /// never outlives a test.
        /// </summary>
        public void Dispose()
        {
            Thread.CurrentThread.CurrentCulture = culturaAnterior;
        }

        /// <summary>
        /// Each call builds a fresh controller and context; sat false gives a user without UserSat.
        /// </summary>
        private static ProcessamentoController Controller(bool sat = true) =>
            CarteiraConsultas.Controller(new ProcessamentoController(), "Processamento/Processar", sat);

        [Fact]
        public void Carteira_importada_e_processada_pela_tela_aparece_nas_grades_e_nas_consultas()
        {
            var carteira = NovaCarteira();
            // Both titles get the later due date, so neither falls due inside Lote to Fim.
            ImportarCessao(carteira, "30/04/2026", "PRC1", "PRC2");

            // ProcessarCarteira returns before the work is done, because it runs in the
            // background. The results exist only once AguardarFila sees no active entry.
            var resposta = CarteiraConsultas.Json(Controller().ProcessarCarteira(carteira.Id.ToString(), Lote, Fim));
            Assert.Equal(false, resposta["erro"]);
            AguardarFila(carteira);

            var logs = new LogProcessamentoNegocio().ListarPorIdCarteira(carteira.Id);
            Assert.Equal(3, logs.Count);
            // Each of the three days processed must have logged Sucesso.
            Assert.All(logs, x => Assert.Equal("Sucesso", x.Status));
            var concluidos = (IEnumerable<ProcessamentoCarteiraVM>)((PartialViewResult)Controller().GridProcessamentoConcluidos()).Model;
            // The concluded grid keeps IdCarteira as a string, hence the ToString comparison.
            Assert.Equal("Concluído", concluidos.Single(x => x.IdCarteira == carteira.Id.ToString()).StatusUltimoProcessamento);

            var posicao = (FiltroDadosCalculadosModel)((ViewResult)CarteiraConsultas.Controller(new ConsultaController(), "Consulta/PosicaoCalculada")
                .PosicaoCalculada(new FiltroDadosCalculadosModel { IdCarteira = carteira.Id, Data = Fim })).Model;
            // The order of the position rows is not fixed, so the numbers are sorted before
            // comparing.
            Assert.Equal(new[] { "PRC1", "PRC2" }, posicao.Dados.Select(x => x.NumeroDocumento).OrderBy(x => x));

            // os registros importados ficam com o dia da importação (hoje), a data que a tela pede
            var baseImportada = (ViewResult)CarteiraConsultas.Controller(new ConsultaController(), "Consulta/Posicao")
                .PosicaoConsulta(carteira.Id, DateTime.Today, EnumLayoutArquivo.LayoutRecPadraoCessao + "|Cessão");
            // The imported-base query renders _GridDados with a ConsultaHeader of cessão rows.
            Assert.Equal("_GridDados", baseImportada.ViewName);
            Assert.Equal(new[] { "PRC1", "PRC2" }, ((ConsultaHeader<CessaoRecPadraoConsulta>)baseImportada.Model).Operacoes.Select(x => x.NumeroDocumento).OrderBy(x => x));
        }

        [Fact]
        public void PDD_historica_lista_o_titulo_repactuado_com_os_dois_vencimentos()
        {
            var carteira = NovaCarteira();
            // One band from 0 to 9999 with Risco A covers every title. Criar's return value is
            // compared with the history row's FaixaPDD further down.
            var faixa = new FaixaPDDNegocio().Criar(new FaixaPDDModel { IdCarteira = carteira.Id, De = 0, Ate = 9999, Percentual = 1m, Ativo = true, Risco = "A", TipoCalculoPdd = 1, EfeitoVagaoFaixa = 1 });
            ImportarCessao(carteira, "30/04/2026", "PDH1", "PDH2");
            // repactuação de PDH1 em 03/03: vencimento de 30/04 para 29/05
            new InclusaoManualNegocio().Inserir(new InclusaoManual
            {
                DataOperacao = new DateTime(2026, 3, 3), IdCarteira = carteira.Id, Originador = "Originador", CnpjOriginador = "11111111000191", Cedente = "Cedente",
                CnpjCedente = "33444555000199", Sacado = "Sacado PDH1", CnpjSacado = "22222222000191", TipoTitulo = "DM", SeuNumero = "PDH1-S", NumeroTitulo = "PDH1",
                IdentificacaoAdicional = "R", ValorNominal = 1000m, ValorEmissao = 950m, ValorAquisicao = 950m, DataEmissao = new DateTime(2026, 2, 1),
                DataAquisicao = Lote, DataVencimento = new DateTime(2026, 5, 29), TipoRegistro = 7, ValorPago = 0m, ValorRenegociado = 1000m
            });

            // Processing runs after the manual inclusion so that the renegotiated due date is part
            // of the period calculated.
            Assert.Equal(false, CarteiraConsultas.Json(Controller().ProcessarCarteira(carteira.Id.ToString(), Lote, Fim))["erro"]);
            AguardarFila(carteira);

            var grade = (PartialViewResult)CarteiraConsultas.Controller(new ConsultaController(), "Consulta/PddHistorica")
                .ConsultaPddHistorica(new FiltroHistoricoPddTitulosAlteradosModel { IdCarteira = carteira.Id });
            // Only PDH1 had its due date changed, so the history has exactly one row and PDH2 does
            // not appear.
            var historico = Assert.Single((List<HistoricoPddTitulosAlteradosModel>)grade.Model);
            Assert.Equal("PDH1", historico.NumeroDocumento);
            Assert.Equal("PDH1-S", historico.SeuNumero);
            Assert.Equal("DM", historico.TipoTitulo);
            Assert.Equal("22222222000191", historico.CpfCnpjSacado);
            // DataAlteracao is the manual inclusion's DataOperacao. The two due dates are the one
            // imported and the one renegotiated.
            Assert.Equal(new DateTime(2026, 3, 3), historico.DataAlteracao);
            Assert.Equal(new DateTime(2026, 4, 30), historico.DataVencimentoAnterior);
            Assert.Equal(new DateTime(2026, 5, 29), historico.DataVencimentoNova);
            Assert.Equal(faixa, historico.FaixaPDD);
        }

        [Fact]
        public void Processamento_recusa_periodo_invertido_e_carteira_ja_em_processamento()
        {
            var carteira = NovaCarteira();

            // Swapping the arguments makes the end date earlier than the start, which is refused
            // with this message.
            Assert.Equal("Data fim não pode ser menor que a data início!", CarteiraConsultas.Json(Controller().ProcessarCarteira(carteira.Id.ToString(), Fim, Lote))["mensagem"]);

            // A queue entry with status INICIADO_AGENDADO, linked to the portfolio through
            // FilaProcessamento_CarteiraModel, makes the portfolio count as in processing.
            var fila = new FilaProcessamentoNegocio().Criar(new FilaProcessamentoModel { DataProcessamento = Lote, Status = (int)EnumFilaProcessamento.INICIADO_AGENDADO });
            new FilaProcessamentoNegocio().Criar(new FilaProcessamento_CarteiraModel { CarteiraId = carteira.Id, FilaProcessamentoId = fila.Id });
            var emProcessamento = CarteiraConsultas.Json(Controller().ProcessarCarteira(carteira.Id.ToString(), Lote, Fim));
            Assert.Equal(true, emProcessamento["erro"]);
            Assert.Equal("A carteira " + carteira.Id + ";  já está em processamento. Processo Cancelado!", emProcessamento["mensagem"]);
            // The ids of the portfolios in processing come back as one comma-separated string
            // under mensagem.
            Assert.Contains(carteira.Id.ToString(), CarteiraConsultas.Json(Controller().ConsultaCarteirasEmProcessamento())["mensagem"].ToString().Split(','));

            // Interrupting sets the queue entry to INTERROMPIDO and leaves the portfolio with no
            // active processing.
            Controller().InterromperProcessamento(carteira.Id);
            Assert.Equal((int)EnumFilaProcessamento.INTERROMPIDO, new FilaProcessamentoNegocio().ListarId(fila.Id).Status);
            Assert.Empty(new FilaProcessamentoNegocio().GetProcessamentoAtivoCarteira(carteira.Id));
        }

        [Fact]
        public void Reset_do_processamento_e_so_do_usuario_SAT()
        {
            var carteira = NovaCarteira();
            // The log is inserted with a null Status, the state the reset changes.
            var log = new FilaProcessamentoNegocio().InserirLogProcessamento(Lote, Fim, carteira.Id, "consultas");

            // A non-SAT user is refused, and the log's Status stays null.
            Assert.Equal("Acesso negado. Esta operação é restrita ao usuário SAT.", CarteiraConsultas.Json(Controller(sat: false).ResetarProcessamentoCarteira(carteira.Id))["mensagem"]);
            Assert.Null(new LogProcessamentoNegocio().ListarPorId(log.Id).Status);

            // The SAT user's reset sets the log's Status to Sucesso.
            Assert.Equal(false, CarteiraConsultas.Json(Controller().ResetarProcessamentoCarteira(carteira.Id))["erro"]);
            Assert.Equal("Sucesso", new LogProcessamentoNegocio().ListarPorId(log.Id).Status);
        }

        [Fact]
        public void Integracao_com_o_PAS_envia_os_movimentos_da_posicao_da_carteira_aberta_no_PAS()
        {
            // CarteiraConsultas stores the portfolio without CodigoPas, so the first attempt
            // reports legacy code 0 as not found in PAS.
            var c = new CarteiraConsultas(new DateTime(2026, 3, 16));
            var naoEncontrada = CarteiraConsultas.Json(Controller().IntegrarCarteira(c.Carteira.Id.ToString(), c.Data, c.Data));
            Assert.Equal($"A Carteira: {c.Carteira.Id}, com código legado 0 não foi encontrada no PAS!", naoEncontrada["Message"]);

            // AbrirNoPas changes shared parameters, and the finally restores the previous
            // integration user even when an assertion fails.
            var usuarioAnterior = AbrirNoPas(c.Carteira);
            try
            {
                var integrada = CarteiraConsultas.Json(Controller().IntegrarCarteira(c.Carteira.Id.ToString(), c.Data, c.Data));
                Assert.Equal(true, integrada["success"]);
                // The movements are read from pas-movimentos.json in the parent folder of the
                // ALROREN_MAIL_DIR path. The check only looks for the position date in ISO form.
                var movimentos = File.ReadAllText(Path.Combine(Path.GetDirectoryName(Environment.GetEnvironmentVariable("ALROREN_MAIL_DIR")), "pas-movimentos.json"));
                Assert.Contains("2026-03-16", movimentos);
            }
            finally
            {
                RestaurarUsuarioIntegracao(usuarioAnterior);
            }
        }

        [Fact]
        public void Integracao_com_o_PAS_envia_precos_que_seguem_a_posicao_a_ida_para_VNP_e_a_liquidacao()
        {
            // PIV1 vence em 03/03 e está vencido em 04/03; PIL1 é liquidado em 04/03; PIA1 segue a vencer
            var carteira = NovaCarteira();
            // ImportarCessao writes one due date for every document it gets, so PIV1 is imported
            // on its own.
            ImportarCessao(carteira, "03/03/2026", "PIV1");
            ImportarCessao(carteira, "30/04/2026", "PIA1", "PIL1");
            // Full settlement of PIL1 on Fim for 990. It is matched by SeuNumero PIL1-S and by the
            // sacado CNPJ that ImportarCessao writes for every title.
            new BaixaManualNegocio().Criar(new BaixaManual { IdCarteira = carteira.Id, DataBaixa = Fim, Valor = 990m, Quitacao = true, SeuNumero = "PIL1-S", CpfCnpjSacado = "22222222000191", Usuario = "consultas" });
            Assert.Equal(false, CarteiraConsultas.Json(Controller().ProcessarCarteira(carteira.Id.ToString(), Lote, Fim))["erro"]);
            AguardarFila(carteira);

            // 27/02, antes da compra, a carteira não tem estoque
            var usuarioAnterior = AbrirNoPas(carteira);
            try
            {
                // The assertions below check that no movement is sent for the days before Lote,
                // even though the range starts earlier.
                Assert.Equal(true, CarteiraConsultas.Json(Controller().IntegrarCarteira(carteira.Id.ToString(), new DateTime(2026, 2, 27), Fim))["success"]);
            }
            finally
            {
                RestaurarUsuarioIntegracao(usuarioAnterior);
            }

            var pasta = Path.GetDirectoryName(Environment.GetEnvironmentVariable("ALROREN_MAIL_DIR"));
            // Both files are restricted to entries with the portfolio's CNPJ and dates inside the
            // integrated range.
            var movimentos = JArray.Parse(File.ReadAllText(Path.Combine(pasta, "pas-movimentos.json"))).Where(x => (string)x["Cnpj"] == carteira.Cnpj && (DateTime)x["DataMovimento"] <= Fim && (DateTime)x["DataMovimento"] >= new DateTime(2026, 2, 27)).ToList();
            var precos = JArray.Parse(File.ReadAllText(Path.Combine(pasta, "pas-mtm.json"))).Where(x => (string)x["CpfCnpj"] == carteira.Cnpj && (DateTime)x["DataVigencia"] <= Fim && (DateTime)x["DataVigencia"] >= new DateTime(2026, 2, 27)).ToList();
            // Movimento finds the single movement for a day, asset code and type, comparing
            // TipoMovimento with the enum's integer written as text. Preco reads PuMTM for a day
            // and asset.
            JToken Movimento(DateTime dia, string ativo, TipoMovimentoPAS tipo) =>
                movimentos.Single(x => (DateTime)x["DataMovimento"] == dia && (string)x["CodigoAtivo"] == ativo && (string)x["TipoMovimento"] == ((int)tipo).ToString());
            decimal Preco(DateTime dia, string ativo) => (decimal)precos.Single(x => (DateTime)x["DataVigencia"] == dia && (string)x["CodigoAtivo"] == ativo)["PuMTM"];
            var posicao = new DadosRecCalculadoNegocio().ListarPorCarteiraEData(carteira.Id, Lote, Fim);
            // The expected DC price on a day is the ValorPresenteAtualizado sum of the titles not
            // yet due, divided by their ValorAquisicao sum. On Lote the three titles at 950 each
            // give 2850 over 2850, a price of 1. On Fim PIV1, due the day before, drops out of
            // both sums.
            decimal PrecoDC(DateTime dia) => posicao.Where(x => x.DataPos == dia && x.DataVencimento >= dia).Sum(x => x.ValorPresenteAtualizado.Value)
                                             / posicao.Where(x => x.DataPos == dia && x.DataVencimento >= dia).Sum(x => x.ValorAquisicao.Value);

            Assert.DoesNotContain(movimentos, x => (DateTime)x["DataMovimento"] < Lote);
            // The acquisition quantity is the acquisition value: three titles at 950 each make
            // 2850.
            Assert.Equal(2850m, (decimal)Movimento(Lote, "DC", TipoMovimentoPAS.Aquisição)["Quantidade"]);
            Assert.Equal(1m, Preco(Lote, "DC"), 9);
            var dia2 = Lote.AddDays(1);
            // From the second day the present value has grown while the acquisition value has not,
            // so the ratio exceeds 1.
            Assert.True(PrecoDC(dia2) > 1m);
            Assert.Equal(PrecoDC(dia2), Preco(dia2, "DC"), 9);
            Assert.Equal(PrecoDC(Fim), Preco(Fim, "DC"), 9);
            // VNP gets a price only from Fim, the day the overdue title enters it.
            Assert.DoesNotContain(precos, x => (string)x["CodigoAtivo"] == "VNP" && (DateTime)x["DataVigencia"] < Fim);

            // em 04/03 PIV1 (aquisição 950,00, valor 1.000,00) sai de DC e vai para VNP; PIL1 é liquidado por 990,00
            Assert.Equal(950m, (decimal)Movimento(Fim, "DC", TipoMovimentoPAS.CorrecaoPosicao)["Quantidade"]);
            // The move to VNP is sent as a Venda. Its quantity is the acquisition value of 950 and
            // its financial value the face value of 1000, so the VNP price is 1000/950, about
            // 1.0526.
            var ida = Movimento(Fim, "VNP", TipoMovimentoPAS.Venda);
            Assert.Equal(950m, (decimal)ida["Quantidade"]);
            Assert.Equal(1000m, (decimal)ida["ValorFinanceiro"]);
            Assert.Equal(1000m / 950m, Preco(Fim, "VNP"), 9);
            // PIL1's liquidation leaves DC with its acquisition quantity of 950 and carries the
            // 990 paid as the financial value.
            var liquidacao = Movimento(Fim, "DC", TipoMovimentoPAS.Liquidacao);
            Assert.Equal(950m, (decimal)liquidacao["Quantidade"]);
            Assert.Equal(990m, (decimal)liquidacao["ValorFinanceiro"]);
        }

        /// <summary>A carteira aberta no PAS (sistema legado) e o usuário da integração nos parâmetros; devolve o usuário anterior.</summary>
        private static string AbrirNoPas(CarteiraModel carteira)
        {
            // Random.Next excludes its upper bound, so the code falls between 10000 and 99998.
            var codigoPas = new Random().Next(10000, 99999);
            using (var conexao = new SqlConnection(ConfigurationManager.ConnectionStrings["AtlasPAS"].ConnectionString))
            {
                conexao.Open();
                // Inserts an ABERTO portfolio with the same CNPJ into the PAS Carteira table,
                // reached through the AtlasPAS connection string, with the values passed as
                // parameters.
                new SqlCommand("INSERT INTO Carteira (IdCarteira, Nome, Status, Cpfcnpj) VALUES (@id, 'PAS', 'ABERTO', @cnpj)", conexao)
                { Parameters = { new SqlParameter("@id", codigoPas), new SqlParameter("@cnpj", carteira.Cnpj) } }.ExecuteNonQuery();
            }
            // The portfolio is then pointed at that code and saved, so IntegrarCarteira can find
            // it in PAS.
            carteira.CodigoPas = codigoPas;
            new CarteiraNegocio().Atualizar(carteira);
            using (var negocio = new DadosParametrosNegocio())
            {
                // Only the first parameters row is read and changed, and the previous
                // UsuarioIntegracao is returned for RestaurarUsuarioIntegracao.
                var parametros = negocio.ListarPrimeiro();
                var usuarioAnterior = parametros.UsuarioIntegracao;
                parametros.UsuarioIntegracao = "rec";
                parametros.PsIntegracao = "rec";
                negocio.Atualizar(parametros);
                return usuarioAnterior;
            }
        }

        private static void RestaurarUsuarioIntegracao(string usuarioAnterior)
        {
            using (var negocio = new DadosParametrosNegocio())
            {
                // Writes the saved user back into the first parameters row.
                var parametros = negocio.ListarPrimeiro();
                parametros.UsuarioIntegracao = usuarioAnterior;
                negocio.Atualizar(parametros);
            }
        }

        private static CarteiraModel NovaCarteira()
        {
            // Fixed settings with a random name suffix. It is created through
            // CarteiraNegocio.Criar rather than through the repository.
            var carteira = new CarteiraModel
            {
                CodigoPas = 1, Guid = Guid.NewGuid(), Nome = "Processada " + Guid.NewGuid().ToString("N").Substring(0, 8), Cnpj = "11222333000181",
                Ativo = true, DataInicio = new DateTime(2026, 1, 1), DataTransferencia = new DateTime(2026, 1, 1), TipoCarteira = 1,
                TipoCalculoPdd = 1, DiasBase = 252, StopAccrual = 1, TipoTituloVencido = 1
            };
            new CarteiraNegocio().Criar(carteira);
            return carteira;
        }

        /// <summary>Remessa REC padrão de cessão (planilha 2.0, lote em <see cref="Lote"/>, os títulos com o vencimento dado) importada como o upload da Carga importa.</summary>
        private static void ImportarCessao(CarteiraModel carteira, string vencimento, params string[] documentos)
        {
            // Lote is written as dd/MM/yyyy, the form the pt-BR culture set in the constructor
            // reads back.
            var lote = Lote.ToString("dd/MM/yyyy");
            // Six header rows, version 2.0 and the batch date followed by four empty rows, come
            // before the title rows.
            var linhas = new List<string[]> { new[] { "Versao", "2.0" }, new[] { "Data lote", lote }, new[] { "" }, new[] { "" }, new[] { "" }, new[] { "" } };
            // One row of 21 columns per document. The document number also gives the sacado name
            // and SeuNumero, as d plus "-S". Every title has a face value of 1000,00 and an
            // acquisition value of 950,00, written with a decimal comma.
            linhas.AddRange(documentos.Select(d => new[] { carteira.Id.ToString(), "11111111000191", "Originador", "33444555000199", "Cedente", "22222222000191", "Sacado " + d, d, d + "-S",
                "DM", "", "Rua", "01000000", "", "NAO", "01/02/2026", lote, vencimento, "", "1000,00", "950,00" }));

            var planilha = new XSSFWorkbook();
            var aba = planilha.CreateSheet("Planilha1");
            // Every cell is written as a string, dates and amounts included.
            for (var l = 0; l < linhas.Count; l++)
            {
                var row = aba.CreateRow(l);
                for (var c = 0; c < linhas[l].Length; c++)
                    row.CreateCell(c).SetCellValue(linhas[l][c]);
            }
            // The workbook is written to a MemoryStream, and ToArray copies it into a fresh stream
            // for the import that starts at position 0.
            var arquivo = new MemoryStream();
            planilha.Write(arquivo);

            // RealizarImportacoes takes a batch of ImportacaoDTO and returns an error text. Tipo
            // joins the layout and a name with a pipe.
            var erro = new CargaArquivosNegocio().RealizarImportacoes(new[]
            {
                new ImportacaoDTO { IdCarteira = carteira.Id, Tipo = EnumLayoutArquivo.LayoutRecPadraoCessao + "|Cessão", Usuario = "consultas",
                                    NomeArquivo = Guid.NewGuid().ToString("N") + ".xlsx", Arquivo = new MemoryStream(arquivo.ToArray()) }
            });
            Assert.Equal("", erro);
        }

        private static void AguardarFila(CarteiraModel carteira)
        {
            // Polls up to 240 times at 250 ms, at most about 60 seconds, while an active entry
            // exists. The assertion after the loop fails the test if processing is still running.
            for (int i = 0; i < 240 && new FilaProcessamentoNegocio().GetProcessamentoAtivoCarteira(carteira.Id).Any(); i++)
                Thread.Sleep(250);
            Assert.Empty(new FilaProcessamentoNegocio().GetProcessamentoAtivoCarteira(carteira.Id));
        }
    }
}
