/*
 * End-to-end tests of file import through ImportacaoController: each test builds a fresh Carga,
 * assembles a file in memory (fixed-width records through ArquivoLayout, CSV text or
 * spreadsheets), then sends it either with Upload, waiting on the background queue with
 * AguardarFila, or with Importar. Results are then read back through the controller's grids and
 * queue view and checked directly in the database with Dapper queries keyed by the header Id or
 * the file name. The collection attribute keeps these tests from running alongside other classes
 * in the same collection, because the background imports write to shared tables.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Web.Mvc;
using ALROREN.Model;
using ALROREN.Model.Importacao;
using ALROREN.Model.Importacao.Elvolix;
using ALROREN.Model.Importacao.Itau;
using ALROREN.Model.Importacao.Santander;
using ALROREN.Model.ViewModel;
using ALROREN.Portal.Controllers;
using ALROREN.Portal.Models;
using ALROREN.Tests.Portal;
using Dapper;
using EvraTix.Helpers;
using Xunit;

namespace ALROREN.Tests.Importacao
{
    // Uma classe por vez: as importações em segundo plano gravam nas mesmas tabelas.
    [Collection("Importacao")]
    public class CargaArquivosTests
    {
        /// <summary>
        /// Layout identifier for CNAB 444 remittance; most tests pass it to ArquivoLayout to fetch
        /// the field positions and append "|Remessa" to form the Tipo that Upload, Importar and the
        /// grid queries receive.
        /// </summary>
        private const string Cnab444 = "71f94251-425f-4dce-b631-c695224001a4";

        // A data gravada nos arquivos (dias antes de hoje) e o período das consultas da Carga.
        private static readonly DateTime DataArquivo = DateTime.Today.AddDays(-3);
        /// <summary>
        /// Query window for the grids and queue: with today as the upper bound, five days back
        /// covers the file date three days back, so headers dated DataArquivo fall inside it.
        /// </summary>
        private static readonly DateTime Inicio = DateTime.Today.AddDays(-5);

        [Fact]
        public void Upload_da_Carga_importa_o_CNAB444_pela_fila_mostra_o_arquivo_e_o_registro_malformado_entre_os_rejeitados()
        {
            // elegibilidade: true is what makes the header get a StatusElegibilidade and the
            // detail rejection reasons asserted below.
            var carga = new Carga(elegibilidade: true);
            var nome = "cnab444-" + Guid.NewGuid().ToString("N") + ".txt";
            // A unique file name per run lets the queue and header lookups below match this upload
            // alone. The header takes all layout defaults; DOC-BOM keeps the default dates, which
            // are the file date, so it passes, while DOC-RUIM is built to fail the
            // emission-after-due check.
            var arquivo = new ArquivoLayout(Cnab444, DataArquivo)
                .Registro<ArquivoHeaderRemessaRalrotro>("HEADER", "0")
                .Registro<ArquivoRemessaRalrotro>("DETAIL", "1", Titulo("DOC-BOM"))
                // Vencimento ilegível (fica a data do arquivo) e emissão depois dele.
                .Registro<ArquivoRemessaRalrotro>("DETAIL", "1", Titulo("DOC-RUIM", ("DataVencimentoTitulo", "XX0XX0"),
                    ("DataEmissaoTitulo", ArquivoLayout.Data6(DataArquivo.AddDays(1))), ("DataLiquidacao", ArquivoLayout.Data6(DataArquivo.AddDays(30)))))
                .Linha("9");
            // The controller comes from the Carga so that its requests run as that Carga's user,
            // who can see the Carga's carteira.
            var controller = carga.Controller(new ImportacaoController());

            // Tipo has the form "layout guid|kind", the same form the Theory rows use; the file is
            // wrapped as a posted file so Upload takes the same path as the screen.
            var envio = (JsonResult)controller.Upload(new CargaVM
            {
                IdCarteira = carga.Carteira.Id, Tipo = Cnab444 + "|Remessa", ArquivoList = new System.Web.HttpPostedFileBase[] { new ArquivoEnviado(nome, arquivo.Bytes) }
            });

            // Upload only queues the work; success here means the request was accepted, and the
            // import result is read from the queue control record afterwards.
            Assert.Equal(true, Carga.Campo(envio, "success"));
            // The control record's Observacao is passed as the assertion message so a failed
            // import shows its reason.
            var controle = carga.AguardarFila(nome);
            Assert.True(controle.Status == "Sucesso", controle.Observacao);

            // Assert.Single needs this Carga's carteira to have exactly this one file in the queue
            // between Inicio and today.
            var fila = (PartialViewResult)controller.ConsultaFilaImportacao("0", Inicio, DateTime.Today, carga.Carteira.Id);
            Assert.Equal("_GridFilaImportacao", fila.ViewName);
            var naFila = Assert.Single((IEnumerable<ControleImportacao>)fila.Model);
            Assert.Equal(nome, naFila.NomeArquivo);
            // TipoArquivo is the display name for the layout and kind, not the guid string that
            // was sent.
            Assert.Equal("CNAB 444 Ralrotro - Remessa", naFila.TipoArquivo);

            // Same "guid|Remessa" key as the upload; this grid returns headers for that layout in
            // the period.
            var grade = (PartialViewResult)controller.ConsultaGridImportados(Cnab444 + "|Remessa", Inicio, DateTime.Today, carga.Carteira.Id);
            var header = Assert.Single(((CargaVM)grade.Model).HeaderArquivo);
            Assert.Equal(nome, header.NomeArquivo);
            // One accepted and one rejected detail give the partial status for the file.
            Assert.Equal("Parcialmente Rejeitado", header.StatusElegibilidade);
            // Two details carrying ArquivoLayout's default value of 1,000.00 each add up to the
            // 2000 expected here, so the rejected title still counts in the nominal total.
            Assert.Equal(2000m, header.ValorTotalNominalNumber);

            // The rejected-records view is looked up by header Id plus layout guid, with no
            // "|Remessa" suffix.
            var rejeitados = (ViewResult)controller.ConsultaGridRejeitados(header.Id, Cnab444);
            var rejeitado = Assert.Single((IEnumerable<RegistroRejeitadosVM>)rejeitados.Model);
            Assert.Equal("DOC-RUIM", rejeitado.NumeroDocumento.Trim());
            // Motivos may list several reasons, so the test checks that this one is included
            // rather than comparing the whole text.
            Assert.Contains("Data de emissão do título maior que a data de vencimento", rejeitado.Motivos);
        }

        [Fact]
        public void Rejeitados_de_um_arquivo_de_carteira_nao_liberada_ao_usuario_sao_negados()
        {
            // No elegibilidade here: the test only needs a stored header to point the access check
            // at.
            var carga = new Carga();
            var arquivo = new ArquivoLayout(Cnab444, DataArquivo)
                .Registro<ArquivoHeaderRemessaRalrotro>("HEADER", "0")
                .Registro<ArquivoRemessaRalrotro>("DETAIL", "1", Titulo("DOC-1"))
                .Linha("9");
            // Importar returns an error text; the tests treat an empty string as a successful
            // import.
            Assert.Equal("", carga.Importar(Cnab444 + "|Remessa", "outra-" + Guid.NewGuid().ToString("N") + ".txt", arquivo.Bytes));
            // Single holds because the Carga's carteira is fresh and received only this file.
            var header = new EvraTix.ImportacaoNegocio().GetHeaderRemessaRalrotroByCarteira(carga.Carteira.Id).Single();
            // A user with Id -1 and no carteiras gets a controller of its own, so the only
            // difference from the call on the last line is the user.
            var semCarteiras = ContextoWeb.Preparar(new ImportacaoController(), ContextoWeb.Novo("http://localhost/Importacao/Carga", new Usuario { Id = -1, Login = "semcarteiras", Nome = "Sem carteiras" }));

            // The header exists and the layout is right, so the 403 can only come from the
            // carteira not being granted to this user.
            Assert.Equal(403, Assert.IsType<HttpStatusCodeResult>(semCarteiras.ConsultaGridRejeitados(header.Id, Cnab444)).StatusCode);
            // The same header opens normally for the Carga's own user, which shows that the denial
            // above depends on the user and not on the data.
            Assert.IsType<ViewResult>(carga.Controller(new ImportacaoController()).ConsultaGridRejeitados(header.Id, Cnab444));
        }

        // Taxa de cessão mensal (base do período 3), de 0 a 15%: 10% em 60 dias corridos dá cerca de 5% ao mês,
        // e o título que vence no dia da emissão fica com a taxa do período (5%); os dois são aceitos.
        [Fact]
        public void Remessa_CNAB444_com_taxa_de_cessao_mensal_aceita_os_titulos_dentro_da_faixa()
        {
            // The configurar callback adjusts the carteira's eligibility settings before the
            // import; BasePeriodo 3 is the monthly base named in the comment above, and the range
            // 0 to 15 is in percent.
            var carga = new Carga(elegibilidade: true, configurar: c =>
            {
                c.HabilitarElegibilidadeTaxaCessao = true;
                c.BasePeriodo = 3;
                c.ElegibilidadeTaxaCessaoMinima = 0;
                c.ElegibilidadeTaxaCessaoMaxima = 15;
            });
            // DOC-60 is due 60 days after the file date and is worth 1,100; DOC-0 keeps the
            // default due date, which is the file date and also the default emission date, so it
            // is due the day it was issued and is worth 1,050.
            var arquivo = new ArquivoLayout(Cnab444, DataArquivo)
                .Registro<ArquivoHeaderRemessaRalrotro>("HEADER", "0")
                .Registro<ArquivoRemessaRalrotro>("DETAIL", "1", Titulo("DOC-60", ("ValorTitulo", ArquivoLayout.Valor(1100m)), ("DataVencimentoTitulo", ArquivoLayout.Data6(DataArquivo.AddDays(60)))))
                .Registro<ArquivoRemessaRalrotro>("DETAIL", "1", Titulo("DOC-0", ("ValorTitulo", ArquivoLayout.Valor(1050m))))
                .Linha("9");

            // Importar runs without the queue, so the statuses can be read right after it returns.
            Assert.Equal("", carga.Importar(Cnab444 + "|Remessa", "taxa-" + Guid.NewGuid().ToString("N") + ".txt", arquivo.Bytes));

            var header = new EvraTix.ImportacaoNegocio().GetHeaderRemessaRalrotroByCarteira(carga.Carteira.Id).Single();
            // The query has no ORDER BY, but both expected values are the same, so row order
            // cannot break the comparison.
            using (var conexao = new SqlConnection(ConnectionStringHelper.GetAtlasRecConnectionString()))
                Assert.Equal(new[] { "Aceito", "Aceito" }, conexao.Query<string>("select StatusElegibilidade from ArquivoRemessaRalrotro where IdHeaderRemessa = @id", new { id = header.Id }));
        }

        // Uma exceção do cedente e outra do sacado do mesmo título: ele é avaliado e gravado uma vez só.
        [Fact]
        public void Remessa_CNAB444_com_excecoes_do_cedente_e_do_sacado_do_titulo_grava_o_titulo_uma_vez()
        {
            // The exceptions below use the same two documents that Titulo puts in Cedente and
            // NumeroInscricaoSacado, so both apply to the one title.
            var carga = new Carga(elegibilidade: true);
            using (var repositorio = new EvraTix.Repositorio.Repositorio<CarteiraExcecaoElegibilidade>())
            {
                // true marks the cedente exception (11222333000181) and false the sacado one
                // (11444777000161); both are committed before the file is read.
                foreach (var (cedente, documento) in new[] { (true, "11222333000181"), (false, "11444777000161") })
                    repositorio.Adicionar(new CarteiraExcecaoElegibilidade { Guid = Guid.NewGuid(), IdCarteira = carga.Carteira.Id, Cedente = cedente, CpfCnpj = documento, Nome = documento });
                repositorio.Commit();
            }
            var arquivo = new ArquivoLayout(Cnab444, DataArquivo)
                .Registro<ArquivoHeaderRemessaRalrotro>("HEADER", "0")
                .Registro<ArquivoRemessaRalrotro>("DETAIL", "1", Titulo("DOC-EXC"))
                .Linha("9");

            // A single DOC-EXC detail is sent; a count above 1 below would mean the title was
            // written once for each matching exception.
            Assert.Equal("", carga.Importar(Cnab444 + "|Remessa", "excecoes-" + Guid.NewGuid().ToString("N") + ".txt", arquivo.Bytes));

            var header = new EvraTix.ImportacaoNegocio().GetHeaderRemessaRalrotroByCarteira(carga.Carteira.Id).Single();
            // Exactly one row under this header shows that the two matching exceptions did not
            // duplicate the title.
            using (var conexao = new SqlConnection(ConnectionStringHelper.GetAtlasRecConnectionString()))
                Assert.Equal(1, conexao.ExecuteScalar<int>("select count(*) from ArquivoRemessaRalrotro where IdHeaderRemessa = @id", new { id = header.Id }));
        }

        // Concentração do cedente sobre os direitos creditórios (10.000) com o título (1.000): o
        // cedente 11222333000181 tem 100 na posição como cedente e 800 como sacado; conta o que tem
        // como cedente (11%, abaixo dos 15%); o 11444777000161, com 800 como cedente, passa do limite.
        [Fact]
        public void Remessa_CNAB444_com_concentracao_de_cedente_soma_o_que_o_cedente_tem_como_cedente()
        {
            // ElegibilidadeCedente is a fraction: 0.15 is the 15% limit in the comment above.
            var carga = new Carga(elegibilidade: true, configurar: c =>
            {
                c.HabilitarElegibilidadeCedente = true;
                c.ElegibilidadeCedente = 0.15m;
            });
            using (var repositorio = new EvraTix.Repositorio.Repositorio<DadosRecCalculadoModel>())
            {
                // Positions dated today for this carteira: 11222333000181 as cedente with 100, and
                // 11444777000161 as cedente with 800 on a title whose sacado is 11222333000181.
                foreach (var (cedente, sacado, valor) in new[] { ("11222333000181", "99888777000166", 100m), ("11444777000161", "11222333000181", 800m) })
                    repositorio.Adicionar(new DadosRecCalculadoModel { DataPos = DateTime.Today, IdCarteira = carga.Carteira.Id, CpfCnpjCedente = cedente, CpfCnpjSacado = sacado, ValorNominal = valor });
                repositorio.Commit();
            }
            using (var repositorio = new EvraTix.Repositorio.Repositorio<ALROREN.Model.Dashboards.DashBoardQuadrosInicias>())
            {
                // The 10,000 of DireitosCreditorios dated today is the base of the concentration
                // ratio.
                repositorio.Adicionar(new ALROREN.Model.Dashboards.DashBoardQuadrosInicias { Guid = Guid.NewGuid(), IdCarteira = carga.Carteira.Id, Data = DateTime.Today, DireitosCreditorios = 10000m });
                repositorio.Commit();
            }
            // DOC-A keeps Titulo's default cedente 11222333000181: (100 + 1,000) / 10,000 = 11%,
            // under 15%. DOC-B switches the cedente to 11444777000161: (800 + 1,000) / 10,000 =
            // 18%, over the limit. Counting the 800 held as sacado would lift DOC-A to 19%.
            var arquivo = new ArquivoLayout(Cnab444, DataArquivo)
                .Registro<ArquivoHeaderRemessaRalrotro>("HEADER", "0")
                .Registro<ArquivoRemessaRalrotro>("DETAIL", "1", Titulo("DOC-A"))
                .Registro<ArquivoRemessaRalrotro>("DETAIL", "1", Titulo("DOC-B", ("Cedente", "11444777000161")))
                .Linha("9");

            Assert.Equal("", carga.Importar(Cnab444 + "|Remessa", "cedente-" + Guid.NewGuid().ToString("N") + ".txt", arquivo.Bytes));

            var header = new EvraTix.ImportacaoNegocio().GetHeaderRemessaRalrotroByCarteira(carga.Carteira.Id).Single();
            using (var conexao = new SqlConnection(ConnectionStringHelper.GetAtlasRecConnectionString()))
            {
                // Fixed-width fields are padded with spaces by ArquivoLayout, so NumeroDocumento
                // is trimmed before it is used as the dictionary key.
                var titulos = conexao.Query<ArquivoRemessaRalrotro>("select NumeroDocumento, StatusElegibilidade, MotivosElegibilidade from ArquivoRemessaRalrotro where IdHeaderRemessa = @id", new { id = header.Id })
                    .ToDictionary(x => x.NumeroDocumento.Trim());
                Assert.Equal("Aceito", titulos["DOC-A"].StatusElegibilidade);
                // The rejection reason is stored as a text ending in a semicolon, one entry per
                // reason.
                Assert.Equal("Concentração Cedente;", titulos["DOC-B"].MotivosElegibilidade);
            }
        }

        // Título CNAB 444 com cedente (pessoa jurídica) e sacado de documentos válidos.
        private static Dictionary<string, string> Titulo(string documento, params (string campo, string valor)[] outros)
        {
            // Defaults give a valid title: a legal-entity cedente and a sacado with a CNPJ
            // inscription type, using the same two documents the other tests configure exceptions
            // and positions for.
            var valores = new Dictionary<string, string>
            {
                { "NumeroDocumento", documento }, { "TipoPessoaCedente", "02" }, { "Cedente", "11222333000181" },
                { "IdTipoInscricaoSacado", "02" }, { "NumeroInscricaoSacado", "11444777000161" }
            };
            // Extra pairs overwrite the defaults through the indexer; if a field is repeated, the
            // last value wins.
            foreach (var (campo, valor) in outros) valores[campo] = valor;
            return valores;
        }

        // Layouts de posições fixas: registro de cada tipo (o header, um ou mais detalhes) como o
        // leitor do layout os separa, e a tabela de detalhes que o arquivo preenche.
        [Theory]
        [InlineData(EnumLayoutArquivo.LayoutCnab500RemessaRalrotro + "|Remessa", typeof(ArquivoHeaderCnab500RemessaRalrotro), typeof(ArquivoCnab500RemessaRalrotro), "0", "1")]
        [InlineData(EnumLayoutArquivo.LayoutCnab900Remessa + "|Remessa", typeof(ArquivoHeaderCnab900Remessa), typeof(ArquivoCnab900Remessa), "0", "1")]
        [InlineData(EnumLayoutArquivo.LayoutElnodorRemessa + "|Remessa", typeof(ArquivoHeaderRemessaNorrevia), typeof(ArquivoRemessaNorrevia), "0", "1")]
        [InlineData(EnumLayoutArquivo.LayoutSelverenRemessa + "|Remessa", typeof(ArquivoHeaderRemessaSelveren), typeof(ArquivoRemessaSelveren), "0", "1")]
        [InlineData(EnumLayoutArquivo.LayoutRemessaElvolix + "|Remessa", typeof(ArquivoHeaderRemessaElvolix), typeof(ArquivoRemessaElvolix), "34100000", "3410001300001P")]
        [InlineData(EnumLayoutArquivo.LayoutBaixaBancoBrasil + "|Baixa", typeof(ArquivoHeaderBaixaBancoBrasil), typeof(ArquivoBaixaBancoBrasil), "0", "1")]
        [InlineData(EnumLayoutArquivo.LayoutBaixaItau + "|Baixa", typeof(ArquivoHeaderBaixaItau), typeof(ArquivoBaixaItau), "0", "1")]
        [InlineData(EnumLayoutArquivo.LayoutRalrotroBaixa + "|Baixa", typeof(ArquivoHeaderBaixaRalrotro), typeof(ArquivoBaixaRalrotro), "0", "1")]
        [InlineData(EnumLayoutArquivo.LayoutRalrotroRETBaixa + "|Baixa", typeof(ArquivoHeaderBaixaRetRalrotro), typeof(ArquivoBaixaRetRalrotro), "0", "1")]
        [InlineData(EnumLayoutArquivo.LayoutElnodorBaixa + "|Baixa", typeof(ArquivoHeaderBaixaNorrevia), typeof(ArquivoBaixaNorrevia), "0", "1")]
        [InlineData(EnumLayoutArquivo.LayoutRalrotroRetorno + "|Retorno", typeof(ArquivoHeaderRetornoRalrotro), typeof(ArquivoRetornoRalrotro), "0", "1")]
        [InlineData(EnumLayoutArquivo.LayoutElnodorRetorno + "|Retorno", typeof(ArquivoHeaderRetornoNorrevia), typeof(ArquivoRetornoNorrevia), "0", "1")]
        [InlineData(EnumLayoutArquivo.LayoutRetornoItau + "|Retorno", typeof(ArquivoHeaderRetornoItau), typeof(ArquivoRetornoItau), "34100000", "3410001300001T")]
        [InlineData(EnumLayoutArquivo.LayoutRetornoSantander + "|Retorno", typeof(ArquivoHeaderRetornoSantander), typeof(ArquivoRetornoSantander), "03300000", "0330001300001T")]
        public void Arquivo_de_cada_layout_de_posicoes_fixas_entra_nas_suas_tabelas_e_na_grade_da_Carga(string tipo, Type tipoHeader, Type tipoDetalhe, string prefixoHeader, string prefixoDetalhe)
        {
            // Each row needs only the layout's default values, so a Carga without elegibilidade is
            // enough.
            var carga = new Carga();
            // ArquivoLayout takes only the layout guid, while Importar and the grid receive the
            // whole "guid|kind".
            var guid = tipo.Split('|')[0];
            var nome = "layout-" + Guid.NewGuid().ToString("N") + ".txt";
            var arquivo = new ArquivoLayout(guid, DataArquivo);
            // The header and the two details are filled with defaults only; two details show that
            // the reader splits records of the same type apart instead of stopping after one.
            Registro(arquivo, tipoHeader, "HEADER", prefixoHeader);
            Registro(arquivo, tipoDetalhe, "DETAIL", prefixoDetalhe);
            Registro(arquivo, tipoDetalhe, "DETAIL", prefixoDetalhe);
            // Trailer: for long prefixes (the "34100000"/"03300000" rows) it keeps the first three
            // characters and adds "99999" padded to 20, for example "341" + "99999" + 15 spaces;
            // for the one-character prefixes it is just "9".
            arquivo.Linha(prefixoHeader.Length > 1 ? prefixoHeader.Substring(0, 3) + "99999".PadRight(20) : "9");

            // erro is also used as the assertion message, so a failed import shows the importer's
            // text.
            var erro = carga.Importar(tipo, nome, arquivo.Bytes);

            Assert.True(erro == "", erro);
            var grade = (PartialViewResult)carga.Controller(new ImportacaoController())
                .ConsultaGridImportadosGeral(tipo, Inicio, DateTime.Today, carga.Carteira.Id);
            var header = Assert.Single(((CargaVM)grade.Model).HeaderArquivo);
            Assert.Equal(nome, header.NomeArquivo);
            // Detail tables link to their header through either IdHeaderRemessa or IdHeader; the
            // model type's property decides which column the count uses.
            var colunaHeader = tipoDetalhe.GetProperty("IdHeaderRemessa") != null ? "IdHeaderRemessa" : "IdHeader";
            using (var conexao = new SqlConnection(ConnectionStringHelper.GetAtlasRecConnectionString()))
                Assert.Equal(2, conexao.ExecuteScalar<int>($"select count(*) from {tipoDetalhe.Name} where {colunaHeader} = @id", new { id = header.Id }));
        }

        /// <summary>
        /// The detail type is only known at run time from InlineData, so the generic Registro is
        /// closed over it by reflection. GetMethod by name works because Registro is the only
        /// method with that name, and null is passed for valores so every field takes its default.
        /// </summary>
        private static void Registro(ArquivoLayout arquivo, Type tipo, string secao, string prefixo) =>
            typeof(ArquivoLayout).GetMethod("Registro").MakeGenericMethod(tipo).Invoke(arquivo, new object[] { secao, prefixo, null });

        [Fact]
        public void Carga_com_todos_e_sem_datas_abre_a_tela_sem_a_grade()
        {
            var carga = new Carga();

            var tela = Assert.IsType<ViewResult>(carga.Controller(new ImportacaoController()).Carga("todos", carga.Carteira.Id));

            // The grid list is null, not empty, when no search was made.
            Assert.Null(((CargaVM)tela.Model).HeaderArquivo);
        }

        // Baixas em texto separado por ponto e vírgula, com a linha de títulos que os leitores pulam.
        [Theory]
        [InlineData(EnumLayoutArquivo.LayoutGarretixBaixa + "|Baixa", "ArquivoBaixaGarretix")]
        [InlineData(EnumLayoutArquivo.LayoutEvrilinBaixa + "|Baixa", "ArquivoBaixaEvrilin")]
        [InlineData(EnumLayoutArquivo.LayoutSelverenBaixa + "|Baixa", "ArquivoBaixaSelveren")]
        public void Baixa_em_texto_separado_entra_nas_suas_tabelas_e_na_grade_da_Carga(string tipo, string tabelaDetalhe)
        {
            var carga = new Carga();
            var hoje = DateTime.Today;
            string linha;
            // Each layout has its own columns: Garretix with ISO dates and dot decimals, Evrilin
            // mixing yyyy-MM-dd and yyyyMMdd, and Selveren with dd/MM/yyyy dates and comma
            // decimals over a long row of fixed columns.
            switch (tabelaDetalhe)
            {
                case "ArquivoBaixaGarretix":
                    linha = "1;CCB-1;1;" + hoje.ToString("yyyy-MM-dd") + ";100.50;90.00;10.50;0;0";
                    break;
                case "ArquivoBaixaEvrilin":
                    linha = "DOC-77;" + hoje.AddDays(60).ToString("yyyy-MM-dd") + ";1234.56;100.5;N;" + hoje.ToString("yyyyMMdd") + ";S;0;lote.csv;1234.56;1000.00;" + hoje.ToString("yyyy-MM-dd");
                    break;
                default:
                    var d = hoje.ToString("dd/MM/yyyy");
                    linha = string.Join(";", "SEL", d, d, d, d, "admin", d, d, hoje.AddDays(60).ToString("dd/MM/yyyy"), "11222333000181", "Fundo", "Cedente A", "C1", "Sacado X",
                        "11444777000161", "CT1", "CCB1", "SN1", "1", "950,00", "950,00", "1000,00", "1000,00", "900,00", "0", "0", "", "", "", "", "", "", "", "", "");
                    break;
            }
            var nome = "baixa-" + Guid.NewGuid().ToString("N") + ".csv";

            // The first line is a title row the readers skip, so exactly one data line is
            // imported.
            var erro = carga.Importar(tipo, nome, System.Text.Encoding.UTF8.GetBytes("titulos;da;planilha\r\n" + linha + "\r\n"));

            // An empty error string means the import worked; otherwise the text is shown as the
            // failure message.
            Assert.True(erro == "", erro);
            var grade = (PartialViewResult)carga.Controller(new ImportacaoController())
                .ConsultaGridImportadosGeral(tipo, Inicio, DateTime.Today, carga.Carteira.Id);
            // The detail count below is filtered by the Id of the single header returned here.
            var header = Assert.Single(((CargaVM)grade.Model).HeaderArquivo);
            using (var conexao = new SqlConnection(ConnectionStringHelper.GetAtlasRecConnectionString()))
                Assert.Equal(1, conexao.ExecuteScalar<int>($"select count(*) from {tabelaDetalhe} where IdHeader = @id", new { id = header.Id }));
        }

        // Layouts em que a data do arquivo é o dia da importação: um arquivo de hoje enviado pela Carga
        // termina "Sucesso" na fila e grava seus títulos; a grade geral consulta os headers REC Padrão e Evrilin.
        [Theory]
        [InlineData("b9d0f69f-0dce-4189-97b2-e0832b8a9770|Cessão", "ArquivoHeaderRemessaGarretix", "ArquivoRemessaGarretix", 1, false)]
        [InlineData("c1289278-8f7c-4b36-b16f-2f1db4e8bffc|Cessão", "ArquivoHeaderCessaoPadraoRec", "ArquivoPadraoRecCessao", 1, true)]
        [InlineData("2f3e8948-8c6b-45df-ac2b-27ab2fbd3083|Cessão V2", "ArquivoHeaderCessaoPadraoRec", "ArquivoPadraoRecCessao", 1, true)]
        [InlineData("f3dcaef6-5dd4-42e0-8c7d-9c38aa0858a1|Remessa", "ArquivoHeaderRemessaEvrilin", "ArquivoRemessaEvrilin", 2, true)]
        public void Arquivo_de_hoje_nos_layouts_datados_pela_importacao_termina_Sucesso_na_fila_e_grava_os_titulos(string tipo, string tabelaHeader, string tabelaDetalhe, int titulos, bool naGradeGeral)
        {
            // These layouts are read with today as the file date, so every date in the content is
            // built from DateTime.Today instead of DataArquivo.
            var carga = new Carga();
            var hoje = DateTime.Today.ToString("yyyy-MM-dd");
            var vencimento = DateTime.Today.AddDays(60).ToString("yyyy-MM-dd");
            var nome = "hoje-" + Guid.NewGuid().ToString("N");
            int? idCedente = null;
            ArquivoEnviado arquivo;
            // The first eight characters of the guid are enough to tell the four InlineData rows
            // apart.
            switch (tipo.Substring(0, 8))
            {
                case "b9d0f69f":
                    // Originador, cedente, emissão, CCB, tipo, -, cliente, CPF/CNPJ … datas de emissão, vencimento e compra.
                    arquivo = PlanilhasTests.Planilha(nome + ".xlsx", new[] { "Originador" }, new[] { "Orig", "Ced", "E1", "CCB-1", "P", "", "Cliente", "11444777000161", "Rua", "01000000",
                        "SP", "SP", "1000", "2", "1", "500", "10", "1", "0", "1", "1", hoje, vencimento, hoje, "0", "2" });
                    break;
                case "c1289278":
                    // Layout 1.0: carteira, cedente, sacado, documento, tipo, coobrigação, datas, valores e seu número.
                    var colunas10 = Enumerable.Repeat("", 27).ToArray();
                    new[] { carga.Carteira.Cnpj, "", "11222333000181", "Orig", "11222333000181", "Ced", "11444777000161", "Sacado", "DOC-C1", "Rua", "01000000", "DM", "NAO",
                        hoje, hoje, vencimento, "", "1000", "900" }.CopyTo(colunas10, 0);
                    // The last column, index 26, is set apart from the values copied in at the
                    // start; the columns in between stay empty.
                    colunas10[26] = "SN-C1";
                    arquivo = PlanilhasTests.Planilha(nome + ".xlsx", new[] { "CNPJ Carteira", "Nome Carteira" }, colunas10);
                    break;
                case "2f3e8948":
                    // Versão em B1, data do lote em B2, títulos de coluna até a linha 6.
                    arquivo = PlanilhasTests.Planilha(nome + ".xlsx", new[] { "Versão", "2.0" }, new[] { "Data", hoje }, new string[0], new string[0], new string[0], new string[0],
                        new[] { carga.Carteira.Id.ToString(), "11222333000181", "Orig", "11222333000181", "Ced", "11444777000161", "Sacado", "DOC-V2", "SN-V2", "DM", "", "Rua", "01000000", "",
                            "NAO", hoje, hoje, vencimento, "", "1000", "900" });
                    break;
                default:
                    // The Evrilin row needs an approved cedente stored beforehand, and its Id goes
                    // into the upload as IdCedente; the other rows leave it null.
                    using (var repositorio = new EvraTix.Repositorio.Repositorio<ALROREN.Model.Cedente.CedenteModel>())
                    {
                        var cedente = new ALROREN.Model.Cedente.CedenteModel
                        {
                            Guid = Guid.NewGuid(), Nome = "Cedente Evrilin", CpfCnpj = "11222333000181", TipoPessoa = 2, Status = EStatusCedente.Aprovado,
                            DataConstituicao = DateTime.Today.AddYears(-5), DataCadastro = DateTime.Today
                        };
                        repositorio.Adicionar(cedente);
                        repositorio.Commit();
                        // Id is read after Commit, once the stored cedente has its Id.
                        idCedente = cedente.Id;
                    }
                    // Contrato com duas parcelas em aberto; a data base (coluna 4) é a do arquivo.
                    var contrato = string.Join(";", "CT1", "11444777000161", vencimento, hoje, hoje, DateTime.Today.AddDays(30).ToString("yyyy-MM-dd"), "550.00", "2", "2", "1980-01-01",
                        "SP", "Sacado", "M", "Rua", "1", "", "Cidade", "Bairro", "01000", "000", "1000.00", "10", "20", "1.5", "5", "3", "25");
                    // The contract declares two open installments, which is why this InlineData
                    // row expects 2 titles.
                    arquivo = new ArquivoEnviado(nome + ".csv", System.Text.Encoding.UTF8.GetBytes("cabecalho\r\n" + contrato + "\r\n"));
                    break;
            }
            var controller = carga.Controller(new ImportacaoController());

            // All four layouts go through the queue; the outcome is read from the control record,
            // not from Upload's result.
            controller.Upload(new CargaVM { IdCarteira = carga.Carteira.Id, Tipo = tipo, IdCedente = idCedente, ArquivoList = new System.Web.HttpPostedFileBase[] { arquivo } });
            // The name is taken from the wrapped file, so it includes the .xlsx or .csv extension
            // added above.
            var controle = carga.AguardarFila(arquivo.FileName);

            Assert.True(controle.Status == "Sucesso", controle.Observacao);
            // The window is today only, since the queue entry was created now; Single means one
            // entry for this Carga's carteira and layout.
            var fila = (IEnumerable<ControleImportacao>)((PartialViewResult)controller.ConsultaFilaImportacao(tipo, DateTime.Today, DateTime.Today, carga.Carteira.Id)).Model;
            Assert.Equal("Sucesso", Assert.Single(fila).Status);
            // Headers are matched by file name and by an import date of today or later, because
            // each layout has its own header table and the name is unique per run.
            using (var conexao = new SqlConnection(ConnectionStringHelper.GetAtlasRecConnectionString()))
                Assert.Equal(titulos, conexao.ExecuteScalar<int>($"select count(*) from {tabelaDetalhe} d join {tabelaHeader} h on h.Id = d.IdHeader where h.NomeArquivo = @nome and h.DataImportacao >= @hoje",
                    new { nome = arquivo.FileName, hoje = DateTime.Today }));
            var geral = (PartialViewResult)controller.ConsultaGridImportadosGeral("todos", DateTime.Today, DateTime.Today, carga.Carteira.Id);
            Assert.Equal(naGradeGeral, ((CargaVM)geral.Model).HeaderArquivo.Any(h => h.NomeArquivo == arquivo.FileName));
        }

        [Fact]
        public void Varios_arquivos_enviados_juntos_pela_Carga_terminam_todos_Sucesso_na_fila()
        {
            var carga = new Carga();
            var controller = carga.Controller(new ImportacaoController());
            // Five unique names, "lote1-…" to "lote5-…", keep each upload's queue entry separate.
            var nomes = Enumerable.Range(1, 5).Select(i => "lote" + i + "-" + Guid.NewGuid().ToString("N") + ".txt").ToList();

            // Um envio por arquivo, um logo após o outro, como a tela permite: as importações correm juntas.
            foreach (var nome in nomes)
            {
                // The document number takes the first five characters of the name ("DOC-lote1" and
                // so on), so the five titles do not share a number.
                var arquivo = new ArquivoLayout(Cnab444, DataArquivo)
                    .Registro<ArquivoHeaderRemessaRalrotro>("HEADER", "0")
                    .Registro<ArquivoRemessaRalrotro>("DETAIL", "1", Titulo("DOC-" + nome.Substring(0, 5)))
                    .Linha("9");
                controller.Upload(new CargaVM { IdCarteira = carga.Carteira.Id, Tipo = Cnab444 + "|Remessa", ArquivoList = new System.Web.HttpPostedFileBase[] { new ArquivoEnviado(nome, arquivo.Bytes) } });
            }
            // Waiting happens only after all five uploads are sent, so the imports overlap in the
            // background before any result is checked.
            var controles = nomes.Select(carga.AguardarFila).ToList();

            Assert.All(controles, c => Assert.True(c.Status == "Sucesso", c.NomeArquivo + ": " + c.Observacao));
            var fila = (IEnumerable<ControleImportacao>)((PartialViewResult)controller.ConsultaFilaImportacao("0", Inicio, DateTime.Today, carga.Carteira.Id)).Model;
            // Both sides are sorted because the queue may return the entries in any order; the
            // assertion compares the set of names.
            Assert.Equal(nomes.OrderBy(n => n), fila.Select(x => x.NomeArquivo).OrderBy(n => n));
            // Five headers mean that no overlapping import lost or merged another's file.
            Assert.Equal(5, new EvraTix.ImportacaoNegocio().GetHeaderRemessaRalrotroByCarteira(carga.Carteira.Id).Count());
        }

        [Fact]
        public void Remessa_Elnodor_grava_os_registros_L_no_seu_layout_e_os_demais_como_detalhes()
        {
            var carga = new Carga();
            const string elnodor = EnumLayoutArquivo.LayoutElnodorRemessa;
            // The main layout gives the header and a regular detail with default values.
            var arquivo = new ArquivoLayout(elnodor, DataArquivo)
                .Registro<ArquivoHeaderRemessaNorrevia>("HEADER", "0")
                .Registro<ArquivoRemessaNorrevia>("DETAIL", "1");
            // The "L" record belongs to a separate layout, so it is built by another ArquivoLayout
            // and only the NumeroTitulo field is set.
            var registroL = new ArquivoLayout(EnumLayoutArquivo.LayoutElnodorRemessaL, DataArquivo)
                .Registro<ArquivoRemessaNorreviaL>("DETAIL", "L", new Dictionary<string, string> { { "NumeroTitulo", "NF-L1" } });
            // Each Registro ends its line with CRLF, so joining the byte arrays keeps the line
            // breaks between records; the "9" trailer is appended last.
            var conteudo = arquivo.Bytes.Concat(registroL.Bytes).Concat(System.Text.Encoding.UTF8.GetBytes("9\r\n")).ToArray();

            // The file is imported under the main layout; the reader must send the L line to its
            // own table.
            Assert.Equal("", carga.Importar(elnodor + "|Remessa", "elnodor-" + Guid.NewGuid().ToString("N") + ".txt", conteudo));

            var header = new EvraTix.ImportacaoNegocio().GetHeaderRemessaNorreviaByCarteira(carga.Carteira.Id).Single();
            using (var conexao = new SqlConnection(ConnectionStringHelper.GetAtlasRecConnectionString()))
            {
                // Only the regular detail lands in ArquivoRemessaNorrevia; the L record must not
                // be counted here.
                Assert.Equal(1, conexao.ExecuteScalar<int>("select count(*) from ArquivoRemessaNorrevia where IdHeaderRemessa = @id", new { id = header.Id }));
                // NumeroTitulo is trimmed because the fixed-width field keeps trailing spaces.
                Assert.Equal("NF-L1", conexao.ExecuteScalar<string>("select NumeroTitulo from ArquivoRemessaNorreviaL where IdHeaderRemessa = @id", new { id = header.Id }).Trim());
            }
        }

        [Fact]
        public void Mesmo_arquivo_de_novo_na_carteira_fica_cancelado_e_arquivo_vazio_fica_com_erro_na_fila()
        {
            var carga = new Carga();
            var nome = "repetido-" + Guid.NewGuid().ToString("N") + ".txt";
            var arquivo = new ArquivoLayout(Cnab444, DataArquivo)
                .Registro<ArquivoHeaderRemessaRalrotro>("HEADER", "0")
                .Registro<ArquivoRemessaRalrotro>("DETAIL", "1")
                .Linha("9");

            // The second import with the same name and carteira also returns no error text: the
            // repeat is reported only through the queue status.
            Assert.Equal("", carga.Importar(Cnab444 + "|Remessa", nome, arquivo.Bytes));
            Assert.Equal("", carga.Importar(Cnab444 + "|Remessa", nome, arquivo.Bytes));
            var vazio = "vazio-" + Guid.NewGuid().ToString("N") + ".txt";
            // An empty byte array exercises the reader's no-lines case, whose message is returned
            // as Importar's result.
            var erro = carga.Importar(Cnab444 + "|Remessa", vazio, new byte[0]);

            // Sorting by Id puts the first import before the repeat, which is the order of the
            // expected statuses.
            var controles = new EvraTix.ControleImportacaoNegocio().ConsultaNomeArquivo(nome, carga.Carteira.Id).OrderBy(x => x.Id).ToList();
            Assert.Equal(new[] { "Sucesso", "Cancelado" }, controles.Select(x => x.Status));
            // The cancelled entry's Observacao points to the earlier import of the same file.
            Assert.StartsWith("Importado por último em:", controles[1].Observacao);
            // Only one header exists, so the cancelled repeat wrote no header.
            Assert.Single(new EvraTix.ImportacaoNegocio().GetHeaderRemessaRalrotroByCarteira(carga.Carteira.Id));

            // The error text comes back from Importar, and the queue keeps an entry for the empty
            // file with the Erro status.
            Assert.Contains("Arquivo sem linhas encontradas", erro);
            var controleVazio = Assert.Single(new EvraTix.ControleImportacaoNegocio().ConsultaNomeArquivo(vazio, carga.Carteira.Id));
            Assert.Equal("Erro", controleVazio.Status);
        }
    }
}
