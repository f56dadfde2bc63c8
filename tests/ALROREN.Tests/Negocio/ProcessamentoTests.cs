/*
 * Integration tests for daily portfolio processing. Each test creates its own portfolio, then
 * loads assignments and settlements, either as generated xlsx sheets or as manual inclusions. It
 * runs processing one day at a time in date order. It then reads a day's stored position to check
 * present value, PDD band and amount, write-off status and settlement records. Every cell is
 * written as text, so dates and amounts are parsed in pt-BR, which the constructor sets and
 * Dispose restores.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using ALROREN.Model;
using ALROREN.Model.Importacao;
using ALROREN.Tests.Portal;
using EvraTix;
using NPOI.XSSF.UserModel;
using Xunit;

namespace ALROREN.Tests.Negocio
{
    /// <summary>
    /// Processamento de carteira (FilaProcessamentoNegocio.Processar) sobre remessas e baixas REC
    /// padrão importadas pela CargaArquivosNegocio, numa carteira nova de cada teste.
    /// </summary>
    public class ProcessamentoTests : IDisposable
    {
        /// <summary>
        /// Fixed client GUID passed to every Processar call.
        /// </summary>
        private const string Cliente = "6F9619FF-8B86-D011-B42D-00C04FC964FF";
        /// <summary>
        /// The field initializer runs before the constructor body, so this captures the culture in
        /// effect before pt-BR is set. xUnit builds one instance per test and disposes it
        /// afterwards, so every test ends with this culture restored.
        /// </summary>
        private readonly CultureInfo culturaAnterior = Thread.CurrentThread.CurrentCulture;

        public ProcessamentoTests()
        {
            // Runs before any database or System.Web use so the App.config connection strings stay
            // visible. Its internal flag makes the work happen once per process.
            ContextoWeb.ManterAppConfig();
            // as planilhas trazem datas dd/MM/yyyy e valores com vírgula, lidos na cultura corrente
            Thread.CurrentThread.CurrentCulture = new CultureInfo("pt-BR");
        }

        public void Dispose()
        {
            Thread.CurrentThread.CurrentCulture = culturaAnterior;
        }

        [Fact]
        public void ValorPresente_desconta_o_nominal_pela_taxa_do_dia_nos_dias_uteis_que_faltam()
        {
            // 20/04/2026 a 27/04/2026: 4 dias úteis (21/04 é feriado)
            var carteira = NovaCarteira();
            ImportarCessao(carteira, "20/04/2026", Titulo("PV1", "11111111111", "27/04/2026", "1100,00", "1000,00"));

            // 22/04 is processed from 20/04, the business day before it, because 21/04 is a
            // holiday.
            Processar(carteira, new DateTime(2026, 4, 20), new DateTime(2026, 4, 22));

            var entrada = Posicao(carteira, new DateTime(2026, 4, 20)).Single();
            // This is the daily rate that turns 1000.00 into 1100.00 over 4 business days:
            // 1.1^(1/4) - 1, about 0.0241.
            var taxaDia = Math.Pow(1100.0 / 1000.0, 1.0 / 4) - 1;
            // On the entry day the present value is the acquisition price itself, with nothing
            // accrued yet.
            Assert.Equal(1000.00m, entrada.ValorPresenteAtualizado);
            Assert.Equal(4, entrada.DiasUteis);
            Assert.Equal(taxaDia, (double)entrada.TaxaDia.Value, 9);

            var segundoDia = Posicao(carteira, new DateTime(2026, 4, 22)).Single();
            // 3 business days remain (23, 24 and 27/04): 1100.00 / 1.0241^3 = 1000 × 1.1^0.25 ≈
            // 1024.11, rounded to cents like the stored value.
            var esperado = Math.Round((decimal)(1100.0 / Math.Pow(1 + taxaDia, 3)), 2);
            Assert.Equal(3, segundoDia.DiasUteis);
            // Only 22/04 counts as an elapsed business day since acquisition, because 21/04 is a
            // holiday.
            Assert.Equal(1, segundoDia.DiasCalculados);
            Assert.Equal(esperado, segundoDia.ValorPresenteAtualizado);
            // The accrued amount is the present value minus the 1000.00 acquisition price, about
            // 24.11 here.
            Assert.Equal(esperado - 1000.00m, segundoDia.ValorDiaDcAtualizado);
            Assert.Equal("A vencer", segundoDia.StatusRecebivel);
        }

        [Fact]
        public void PDD_usa_a_faixa_dos_dias_de_atraso_e_o_percentual_dela_sobre_o_valor_presente()
        {
            var carteira = NovaCarteira();
            // Faixa returns the id of the band it creates, which is compared with FaixaPDD below.
            // Bands are picked by days overdue, and a title not yet due falls in the 0-0 band.
            var faixa0 = Faixa(carteira, 0, 0, 0m);
            var faixa30 = Faixa(carteira, 1, 30, 1m);
            var faixa60 = Faixa(carteira, 31, 60, 10m);
            ImportarCessao(carteira, "02/03/2026",
                Titulo("PDD1", "22222222222", "04/03/2026", "500,00", "490,00"),
                Titulo("PDD2", "33333333333", "30/04/2026", "800,00", "700,00"));

            // em 20/03: 16 dias de atraso; em 14/04: 41 dias
            Processar(carteira, new DateTime(2026, 3, 2), new DateTime(2026, 3, 20), new DateTime(2026, 4, 14));

            // Keyed by document number, since each title appears once in a day's position.
            var dia20 = Posicao(carteira, new DateTime(2026, 3, 20)).ToDictionary(x => x.NumeroDocumento);
            Assert.Equal(faixa30, dia20["PDD1"].FaixaPDD);
            // The overdue title is carried at its 500.00 nominal rather than its 490.00
            // acquisition value, and 1% of 500.00 gives the 5.00 PDD.
            Assert.Equal(500.00m, dia20["PDD1"].ValorPresenteAtualizado);
            Assert.Equal(5.00m, dia20["PDD1"].ValorPDD);
            Assert.Equal("Vencidos", dia20["PDD1"].StatusRecebivel);
            // PDD2 is not due until 30/04, so it has 0 days overdue, sits in the 0-0 band and has
            // no PDD.
            Assert.Equal(faixa0, dia20["PDD2"].FaixaPDD);
            Assert.Equal(0m, dia20["PDD2"].ValorPDD);

            var dia14 = Posicao(carteira, new DateTime(2026, 4, 14)).Single(x => x.NumeroDocumento == "PDD1");
            // At 41 days overdue PDD1 moves into the 31-60 band: 10% of 500.00 = 50.00.
            Assert.Equal(faixa60, dia14.FaixaPDD);
            Assert.Equal(50.00m, dia14.ValorPDD);
        }

        [Fact]
        public void Liquidacao_total_tira_o_titulo_da_posicao_e_grava_a_baixa_com_o_resultado()
        {
            var carteira = NovaCarteira();
            ImportarCessao(carteira, "02/03/2026",
                Titulo("LQ1", "44444444444", "16/03/2026", "1000,00", "950,00"),
                Titulo("LQ2", "55555555555", "16/03/2026", "600,00", "570,00"));
            // LQ1 is paid 990.00 on 03/03, below its 1000.00 nominal. LQ2 is paid 600.00, its full
            // nominal, on 04/03.
            ImportarBaixa(carteira, new[] { "44444444444", "LQ1", "16/03/2026", "03/03/2026", "990,00", "LQ1-S" },
                new[] { "55555555555", "LQ2", "16/03/2026", "04/03/2026", "600,00", "LQ2-S" });

            // 05/03 is processed after everything is settled, to show that the empty 04/03
            // position carries forward.
            Processar(carteira, new DateTime(2026, 3, 2), new DateTime(2026, 3, 3), new DateTime(2026, 3, 4), new DateTime(2026, 3, 5));

            Assert.Equal(new[] { "LQ1", "LQ2" }, Posicao(carteira, new DateTime(2026, 3, 2)).Select(x => x.NumeroDocumento).OrderBy(x => x));
            // A title settled on a day is already absent from that day's position.
            Assert.Equal(new[] { "LQ2" }, Posicao(carteira, new DateTime(2026, 3, 3)).Select(x => x.NumeroDocumento));
            // com tudo liquidado em 04/03, o dia seguinte parte da posição vazia
            Assert.Empty(Posicao(carteira, new DateTime(2026, 3, 4)));
            Assert.Empty(Posicao(carteira, new DateTime(2026, 3, 5)));

            var baixa = new DadosRecCalculadoBaixadosNegocio().ListarPorCarteiraETitulo(carteira.Id, "LQ1");
            Assert.Equal(new DateTime(2026, 3, 3), baixa.DataPos);
            Assert.Equal(new DateTime(2026, 3, 3), baixa.DataPagamento);
            Assert.Equal(990.00m, baixa.ValorPago);
            Assert.Equal("Liquidação Total", baixa.TipoBaixa);
            // The settlement stores 950.00, the acquisition value the title had as its present
            // value on entry, so LP_Operacao = 990.00 - 950.00 = 40.00.
            Assert.Equal(950.00m, baixa.ValorPresenteAtualizado);
            Assert.Equal(40.00m, baixa.LP_Operacao);
        }

        [Fact]
        public void Baixa_com_data_de_pagamento_invalida_volta_com_o_erro_e_nao_grava_a_baixa_com_a_data_de_hoje()
        {
            var carteira = NovaCarteira();
            // This settlement row has 30/02/2026 as its payment date, a day that does not exist. A
            // "Cabecalho" row goes in front of it as the header.
            var linha = new[] { carteira.Cnpj, carteira.Nome, "33444555000199", "Cedente", "44444444444", "Sacado", "DP1", "16/03/2026", "30/02/2026", "990,00", "DP1-S", "" };

            // The import is called directly rather than through Importar, because that helper
            // asserts an empty error.
            var erro = new CargaArquivosNegocio().RealizarImportacoes(new[]
            {
                new ImportacaoDTO { IdCarteira = carteira.Id, Tipo = EnumLayoutArquivo.LayoutRecPadraoBaixa + "|Baixa", Usuario = "admin", NomeArquivo = Guid.NewGuid().ToString("N") + ".xlsx", Arquivo = new MemoryStream(Planilha(new[] { new[] { "Cabecalho" }, linha })) }
            });

            // The error comes back as text in the return value of RealizarImportacoes, not as an
            // exception.
            Assert.Contains("Data pagamento inválida!", erro);
            // No settlement detail dated today exists for the portfolio, so the unreadable date
            // was not replaced with the current date.
            Assert.Empty(new ImportacaoNegocio().ListarDetalhesBaixaRecPadraoFiltro(carteira.Id, DateTime.Today));
        }

        [Fact]
        public void WriteOff_por_sacado_leva_todos_os_titulos_do_sacado_com_PDD_integral()
        {
            var carteira = NovaCarteira();
            // Two bands are created: 0-60 at 0%, and 61-9999 at 100% with WriteOff 2. Only the id
            // of the second is kept.
            Faixa(carteira, 0, 60, 0m);
            var faixaWriteOff = Faixa(carteira, 61, 9999, 100m, writeOff: 2);
            ImportarCessao(carteira, "02/03/2026",
                Titulo("WO1", "66666666666", "04/03/2026", "300,00", "290,00"),
                Titulo("WO2", "66666666666", "30/07/2026", "400,00", "300,00"),
                Titulo("WO3", "77777777777", "30/07/2026", "200,00", "150,00"));

            // 14/05: WO1 com 71 dias de atraso
            Processar(carteira, new DateTime(2026, 3, 2), new DateTime(2026, 5, 14));

            // WO1 is due 04/03 and is 27 + 30 + 14 = 71 days overdue on 14/05, which is past 60.
            var posicao = Posicao(carteira, new DateTime(2026, 5, 14)).ToDictionary(x => x.NumeroDocumento);
            Assert.Equal(faixaWriteOff, posicao["WO1"].FaixaPDD);
            Assert.Equal("Write Off", posicao["WO1"].StatusRecebivel);
            // A 100% PDD on WO1 equals its 300.00 nominal, the value an overdue title is carried
            // at.
            Assert.Equal(300.00m, posicao["WO1"].ValorPDD);
            // WO2 has WO1's sacado and is not yet due, yet it is written off too, with PDD equal
            // to its whole present value.
            Assert.Equal("Write Off", posicao["WO2"].StatusRecebivel);
            Assert.Equal(posicao["WO2"].ValorPresenteAtualizado, posicao["WO2"].ValorPDD);
            // WO3 has a different sacado and stays unaffected.
            Assert.Equal("A vencer", posicao["WO3"].StatusRecebivel);
            Assert.Equal(0m, posicao["WO3"].ValorPDD);
        }

        [Fact]
        public void Recompra_parcial_depois_da_repactuacao_abate_o_nominal_nos_dias_seguintes()
        {
            var carteira = NovaCarteira();
            // The manual inclusions below reach this title through the same document RP1, sacado
            // and seu número RP1-S.
            ImportarCessao(carteira, "02/03/2026", Titulo("RP1", "88888888888", "16/03/2026", "1000,00", "900,00"));
            // repactuação em 03/03 (vencimento 30/04, nominal 1.200,00) e recompra parcial de 300,00 em 04/03
            foreach (var (data, tipo, pago) in new[] { (new DateTime(2026, 3, 3), 7, 0m), (new DateTime(2026, 3, 4), 5, 300m) })
                new InclusaoManualNegocio().Inserir(new InclusaoManual
                {
                    DataOperacao = data, IdCarteira = carteira.Id, Originador = "Cedente", CnpjOriginador = "33444555000199", Cedente = "Cedente",
                    CnpjCedente = "33444555000199", Sacado = "Sacado", CnpjSacado = "88888888888", TipoTitulo = "DM", SeuNumero = "RP1-S",
                    NumeroTitulo = "RP1", IdentificacaoAdicional = "R", ValorNominal = 1200m, ValorEmissao = 900m, ValorAquisicao = 900m,
                    DataEmissao = new DateTime(2026, 2, 1), DataAquisicao = new DateTime(2026, 3, 2), DataVencimento = new DateTime(2026, 4, 30),
                    TipoRegistro = tipo, ValorPago = pago, ValorRenegociado = 1200m
                });

            Processar(carteira, new DateTime(2026, 3, 2), new DateTime(2026, 3, 3), new DateTime(2026, 3, 4), new DateTime(2026, 3, 5));

            var repactuado = Posicao(carteira, new DateTime(2026, 3, 3)).Single();
            // From 03/03 the renegotiated nominal of 1200.00 and the 30/04 due date replace the
            // original 1000.00 due on 16/03.
            Assert.Equal(1200.00m, repactuado.ValorNominal);
            Assert.Equal(new DateTime(2026, 4, 30), repactuado.DataVencimento);
            // After the partial repurchase the nominal is 1200.00 - 300.00 = 900.00. It stays at
            // 900.00 the next day, neither reduced again nor reverted.
            Assert.Equal(900.00m, Posicao(carteira, new DateTime(2026, 3, 4)).Single().ValorNominal);
            Assert.Equal(900.00m, Posicao(carteira, new DateTime(2026, 3, 5)).Single().ValorNominal);
        }

        [Fact]
        public void Maior_data_anterior_de_carteira_sem_posicao_calculada_e_o_dia_corrente()
        {
            var carteira = NovaCarteira();

            // With no stored position the result is today's date, not a day before 20/04/2026.
            // Only the date part is compared.
            Assert.Equal(DateTime.Today, new DadosRecCalculadoNegocio().PegarMaiorDataAnterior(carteira.Id, new DateTime(2026, 4, 20)).Date);
        }

        private static CarteiraModel NovaCarteira()
        {
            // A random six-character suffix gives each test a portfolio with its own name. All
            // later data is keyed by carteira.Id, which the helpers read after Criar.
            var carteira = new CarteiraModel
            {
                CodigoPas = 1, Guid = Guid.NewGuid(), Nome = "FIDC Processamento " + Guid.NewGuid().ToString("N").Substring(0, 6), Cnpj = "11222333000181",
                Ativo = true, DataInicio = new DateTime(2026, 1, 1), DataTransferencia = new DateTime(2026, 1, 1), TipoCarteira = 1,
                TipoCalculoPdd = 1, DiasBase = 252, StopAccrual = 1, TipoTituloVencido = 1
            };
            new CarteiraNegocio().Criar(carteira);
            return carteira;
        }

        /// <summary>
        /// Creates one active PDD band covering de to ate days overdue at the given percentual and
        /// returns its id. Risco gets "R" plus the lower bound so each band's label differs, and
        /// writeOff defaults to 0.
        /// </summary>
        private static int Faixa(CarteiraModel carteira, int de, int ate, decimal percentual, int writeOff = 0)
        {
            return new FaixaPDDNegocio().Criar(new FaixaPDDModel
            {
                IdCarteira = carteira.Id, De = de, Ate = ate, Percentual = percentual, Ativo = true, Risco = "R" + de,
                TipoCalculoPdd = 1, EfeitoVagaoFaixa = 1, WriteOff = writeOff
            });
        }

        /// <summary>Linha do layout REC padrão de cessão 2.0 (emissão 01/02/2026).</summary>
        private static string[] Titulo(string documento, string sacado, string vencimento, string nominal, string aquisicao)
        {
            // The row has 21 columns. ImportarCessao fills column 0 with the portfolio id and
            // column 16 with the batch date. Columns 7 and 8 hold the document and document +
            // "-S". Column 15 is the fixed emission date, 17 the due date, 19 the nominal and 20
            // the acquisition value, all as pt-BR text.
            return new[] { "", "11111111000191", "Originador", "33444555000199", "Cedente", sacado, "Sacado " + sacado, documento, documento + "-S",
                           "DM", "", "Rua", "01000000", "", "NAO", "01/02/2026", "", vencimento, "", nominal, aquisicao };
        }

        private static void ImportarCessao(CarteiraModel carteira, string dataLote, params string[][] titulos)
        {
            // The caller's arrays are changed in place before they are written to the sheet.
            foreach (var titulo in titulos)
            {
                titulo[0] = carteira.Id.ToString();
                titulo[16] = dataLote;
            }
            // as linhas 0 a 5 são o cabeçalho da versão 2.0 (versão em B1, data do lote em B2)
            var cabecalho = new List<string[]> { new[] { "Versao", "2.0" }, new[] { "Data lote", dataLote }, new[] { "" }, new[] { "" }, new[] { "" }, new[] { "" } };
            // Tipo is the layout enum value followed by "|" and a label, the form
            // RealizarImportacoes receives.
            Importar(carteira, EnumLayoutArquivo.LayoutRecPadraoCessaoV2 + "|Cessão V2", Planilha(cabecalho.Concat(titulos)));
        }

        /// <summary>Linhas do layout REC padrão de baixa: sacado, documento, vencimento, pagamento, valor pago, seu número.</summary>
        private static void ImportarBaixa(CarteiraModel carteira, params string[][] baixas)
        {
            // b[0] through b[5] go into columns 4, 6, 7, 8, 9 and 10. The portfolio and cedente
            // columns are fixed and the last cell stays empty.
            var linhas = baixas.Select(b => new[] { carteira.Cnpj, carteira.Nome, "33444555000199", "Cedente", b[0], "Sacado", b[1], b[2], b[3], b[4], b[5], "" });
            Importar(carteira, EnumLayoutArquivo.LayoutRecPadraoBaixa + "|Baixa", Planilha(new[] { new[] { "Cabecalho" } }.Concat(linhas)));
        }

        /// <summary>
        /// Wraps the sheet bytes in a single ImportacaoDTO with a unique file name.
        /// </summary>
        private static void Importar(CarteiraModel carteira, string tipo, byte[] arquivo)
        {
            var erro = new CargaArquivosNegocio().RealizarImportacoes(new[]
            {
                new ImportacaoDTO { IdCarteira = carteira.Id, Tipo = tipo, Usuario = "admin", NomeArquivo = Guid.NewGuid().ToString("N") + ".xlsx", Arquivo = new MemoryStream(arquivo) }
            });
            // An empty string is what RealizarImportacoes returns when nothing went wrong.
            Assert.Equal("", erro);
        }

        /// <summary>
        /// Writes each array as one row starting at row 0, every cell set as a string value, and
        /// returns the xlsx bytes.
        /// </summary>
        private static byte[] Planilha(IEnumerable<string[]> linhas)
        {
            var planilha = new XSSFWorkbook();
            var aba = planilha.CreateSheet("Planilha1");
            var numero = 0;
            foreach (var linha in linhas)
            {
                var row = aba.CreateRow(numero++);
                for (var coluna = 0; coluna < linha.Length; coluna++)
                    row.CreateCell(coluna).SetCellValue(linha[coluna]);
            }
            using (var stream = new MemoryStream())
            {
                planilha.Write(stream);
                return stream.ToArray();
            }
        }

        /// <summary>Processa os dias em ordem, como o ProcessamentoController: fila, log e dia útil anterior.</summary>
        private static void Processar(CarteiraModel carteira, params DateTime[] dias)
        {
            // Days must be passed in ascending order. Each run is given the previous business day
            // as its start, and later days build on the positions stored by earlier runs.
            foreach (var dia in dias)
            {
                var negocio = new FilaProcessamentoNegocio();
                // Each day gets its own queue entry, linked to the portfolio, and a processing log
                // before Processar runs.
                var fila = negocio.Criar(new FilaProcessamentoModel { DataProcessamento = dia, Status = (int)EnumFilaProcessamento.INICIADO_AGENDADO });
                negocio.Criar(new FilaProcessamento_CarteiraModel { CarteiraId = carteira.Id, FilaProcessamentoId = fila.Id });
                var log = negocio.InserirLogProcessamento(dia, dia, carteira.Id, "admin");

                // The start is the business day before dia and the end is dia itself. .Result
                // blocks until the processing task finishes.
                var resultado = negocio.Processar(new DatasNegocio().RetornaDiaUtilAnterior(dia), dia, carteira.Id, Cliente, log, fila, "admin").Result;

                // Any result other than "Sucesso" stops the test at the day that failed.
                Assert.Equal("Sucesso", resultado);
            }
        }

        private static List<DadosRecCalculadoModel> Posicao(CarteiraModel carteira, DateTime dia)
        {
            // Using the same start and end date returns only that day's stored position.
            return new DadosRecCalculadoNegocio().ListarPorCarteiraEData(carteira.Id, dia, dia);
        }
    }
}
