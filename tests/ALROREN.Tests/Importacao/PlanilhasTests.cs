/*
 * Drives the upload screens for manual settlement, new prices, expenses, manual inclusion, stock
 * implantation and ANBIMA XML. Each test builds its spreadsheet in memory with Planilha, or writes
 * the XML as text. The constructor sets the thread culture to pt-BR and Dispose restores it, and
 * xUnit builds one instance per test, so every test parses "150,25" and dd/MM/yyyy the way the
 * portal does. The new-price, implantation and XML imports finish in the background, so those
 * tests poll progress or the process list every 250 ms, up to 120 times, before reading results.
 * Errors come back as ModelState messages that Erros reads from the returned partial view,
 * numbered from the first data row as "Linha 1".
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Web.Mvc;
using ALROREN.Model;
using ALROREN.Model.ImportacaoXmlAnbima;
using ALROREN.Model.ViewModel;
using ALROREN.Model.ViewModel.ImportacaoDespesa;
using ALROREN.Portal.Controllers;
using ALROREN.Portal.Models;
using ALROREN.Tests.Administracao;
using ALROREN.Tests.Portal;
using EvraTix;
using EvraTix.Repositorio;
using NPOI.XSSF.UserModel;
using Xunit;

namespace ALROREN.Tests.Importacao
{
    /// <summary>
    /// Importações por planilha e por XML das telas Baixa manual, Novos preços, Importação de despesas,
    /// Inclusão manual e XML Anbima, na cultura do portal (pt-BR: datas dd/MM/yyyy, valores 1.234,56).
    /// </summary>
    // Uma classe por vez: as importações em segundo plano gravam nas mesmas tabelas.
    [Collection("Importacao")]
    public class PlanilhasTests : IDisposable
    {
        /// <summary>
        /// The field initializer runs before the constructor body, so this holds the culture from
        /// before the switch to pt-BR.
        /// </summary>
        private readonly CultureInfo _culturaAnterior = Thread.CurrentThread.CurrentCulture;
        /// <summary>
        /// Today's date in the sheets' day/month/year text, computed once for the type.
        /// </summary>
        private static readonly string Hoje = DateTime.Today.ToString("dd/MM/yyyy");

        public PlanilhasTests()
        {
            // pt-BR makes "1.000,00" read as 1000, dates read as dd/MM/yyyy, and ToShortDateString
            // in the exclusion process name produce the day/month/year form.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("pt-BR");
        }

        public void Dispose()
        {
            // Puts back the culture captured at construction so later tests on the same thread are
            // not left in pt-BR.
            Thread.CurrentThread.CurrentCulture = _culturaAnterior;
        }

        // Primeira linha de títulos, como os templates; as demais são os dados.
        internal static ArquivoEnviado Planilha(string nome, params string[][] linhas)
        {
            // Every value is written as a text cell, so dates and amounts reach the import as
            // strings to be parsed. Rows may differ in length. The sheet is named "Plan1".
            var planilha = new XSSFWorkbook();
            var aba = planilha.CreateSheet("Plan1");
            for (var i = 0; i < linhas.Length; i++)
            {
                var linha = aba.CreateRow(i);
                for (var j = 0; j < linhas[i].Length; j++)
                    linha.CreateCell(j).SetCellValue(linhas[i][j]);
            }
            using (var conteudo = new MemoryStream())
            {
                // The workbook is serialized into memory, and ToArray takes its bytes for the
                // ArquivoEnviado.
                planilha.Write(conteudo);
                return new ArquivoEnviado(nome, conteudo.ToArray());
            }
        }

        /// <summary>
        /// Works only when the action returned a PartialViewResult, and the cast throws for a
        /// JsonResult. It flattens the messages of every ModelState entry.
        /// </summary>
        private static IEnumerable<string> Erros(ActionResult resultado) =>
            ((PartialViewResult)resultado).ViewData.ModelState.Values.SelectMany(v => v.Errors).Select(e => e.ErrorMessage);

        [Fact]
        public void Baixa_manual_importada_da_planilha_aparece_na_consulta_e_sai_na_exclusao_em_lote()
        {
            var carga = new Carga();
            var controller = carga.Controller(new BaixaManualController());
            var id = carga.Carteira.Id.ToString();

            // One data row. The sacado CNPJ goes in with punctuation and comes back as digits
            // only, and "Sim" becomes Quitacao true.
            var envio = (JsonResult)controller.Upload(new CargaVM
            {
                Arquivo = Planilha("baixa.xlsx", new[] { "Id Carteira", "Data", "Documento", "Seu Número", "Sacado", "Valor", "Quitação" },
                    new[] { id, Hoje, "DOC-BM1", "SN1", "11.444.777/0001-61", "150,25", "Sim" })
            });
            // The query is by the carteira's Guid and today's date, and the lot deletion takes the
            // row's id as a string. The same query then returns an empty model.
            var consulta = (PartialViewResult)controller.ConsultaDadosBaixaManual(carga.Carteira.Guid.ToString(), DateTime.Today);
            var baixa = Assert.Single((IEnumerable<BaixaManual>)consulta.Model);
            controller.ExcluirImportacaoLotes(baixa.Id.ToString());

            Assert.Equal(true, Carga.Campo(envio, "Success"));
            Assert.Equal("DOC-BM1", baixa.Boleto);
            Assert.Equal(150.25m, baixa.Valor);
            Assert.True(baixa.Quitacao);
            Assert.Equal("11444777000161", baixa.CpfCnpjSacado);
            Assert.Equal(carga.Usuario.Login, baixa.Usuario);
            Assert.Empty((IEnumerable<BaixaManual>)((PartialViewResult)controller.ConsultaDadosBaixaManual(carga.Carteira.Guid.ToString(), DateTime.Today)).Model);
        }

        [Fact]
        public void Exclusoes_da_baixa_manual_recusam_o_post_sem_o_token_do_formulario()
        {
            // Como chega o formulário de outro site: o cookie do usuário logado, sem o token que as telas enviam.
            foreach (var acao in new[] { "DeletarTodos", "DeletarBaixaManual", "ExcluirImportacaoLotes" })
                Assert.Throws<HttpAntiForgeryException>(() => ContextoWeb.Autorizar(typeof(BaixaManualController), acao, Admin.Administrador()));
        }

        [Fact]
        public void Planilha_de_baixa_manual_com_quitacao_invalida_ou_carteira_inexistente_volta_com_os_erros_e_nao_grava()
        {
            var carga = new Carga();
            var controller = carga.Controller(new BaixaManualController());

            // The carteira 999999 does not exist and "Talvez" is not a valid Quitação. The upload
            // returns the _ModalUpload view with both messages and stores nothing for 999999.
            var resultado = controller.Upload(new CargaVM
            {
                Arquivo = Planilha("baixa.xlsx", new[] { "Id Carteira", "Data", "Documento", "Seu Número", "Sacado", "Valor", "Quitação" },
                    new[] { "999999", Hoje, "DOC-BM2", "SN2", "", "10,00", "Talvez" })
            });

            Assert.Equal("_ModalUpload", ((PartialViewResult)resultado).ViewName);
            Assert.Contains("Linha 1, campo Id Carteira não encontrado cadastro.", Erros(resultado));
            Assert.Contains("Linha 1, campo Quitação está em branco ou inválido.", Erros(resultado));
            Assert.Empty(new BaixaManualNegocio().ListarPorIdCarteiraData(999999, DateTime.Today));
        }

        [Fact]
        public void Novos_precos_importados_em_segundo_plano_terminam_no_progresso_e_aparecem_na_consulta()
        {
            var carga = new Carga();
            var controller = carga.Controller(new NovosPrecosController());

            // The upload answers at once with a "chave" that ConsultarProgresso uses to report the
            // background import.
            var envio = (JsonResult)controller.Upload(new CargaVM
            {
                Arquivo = Planilha("precos.xlsx", new[] { "Id Carteira", "Data", "Documento", "Seu Número", "Emissão", "Vencimento", "VP", "PDD", "VN", "Tipo" },
                    new[] { carga.Carteira.Id.ToString(), Hoje, "DOC-NP1", "SN1", Hoje, DateTime.Today.AddDays(60).ToString("dd/MM/yyyy"), "980,50", "0", "0", "1" })
            });
            var chave = (string)Carga.Campo(envio, "chave");
            JsonResult progresso = null;
            // Stops when the progress says concluido or erro, or after 120 polls. The assert below
            // requires concluido, so an error fails there.
            for (var i = 0; i < 120 && (progresso == null || !(bool)Carga.Campo(progresso, "concluido") && !(bool)Carga.Campo(progresso, "erro")); i++)
            {
                Thread.Sleep(250);
                progresso = controller.ConsultarProgresso(chave);
            }
            // O modelo de cada resultado fica no ViewData do controller: lido antes da ação seguinte.
            var lotes = (IEnumerable<NovosPrecosVM>)((PartialViewResult)controller.Consulta(carga.Carteira.Id, DateTime.Today)).Model;
            // Consulta takes the date as a DateTime, and Visualizar takes it as yyyy-MM-dd text.
            var precos = (IEnumerable<NovoPrecoModel>)((PartialViewResult)controller.Visualizar(carga.Carteira.Id, DateTime.Today.ToString("yyyy-MM-dd"))).Model;

            Assert.Equal(true, Carga.Campo(progresso, "concluido"));
            // The single lot counts one record, matching the one data row.
            Assert.Equal(1, Assert.Single(lotes).QuantidadeRegistros);
            var preco = Assert.Single(precos);
            Assert.Equal(980.50m, preco.NovoValorPresente);
            Assert.Equal(1, preco.TipoAtualizacao);
        }

        [Fact]
        public void Novo_preco_com_o_tipo_todos_grava_o_novo_valor_de_PDD_da_planilha()
        {
            var carga = new Carga();
            var controller = carga.Controller(new NovosPrecosController());

            // Tipo "5" with PDD "12,30", which must be stored as NovoValorPDD 12.30.
            var chave = (string)Carga.Campo((JsonResult)controller.Upload(new CargaVM
            {
                Arquivo = Planilha("precos.xlsx", new[] { "Id Carteira", "Data", "Documento", "Seu Número", "Emissão", "Vencimento", "VP", "PDD", "VN", "Tipo" },
                    new[] { carga.Carteira.Id.ToString(), Hoje, "DOC-NP2", "SN2", Hoje, DateTime.Today.AddDays(60).ToString("dd/MM/yyyy"), "980,50", "12,30", "1.100,00", "5" })
            }), "chave");
            // This loop waits only for concluido. An error keeps it polling to the limit, and the
            // Single assert then fails.
            for (var i = 0; i < 120 && !(bool)Carga.Campo(controller.ConsultarProgresso(chave), "concluido"); i++)
                Thread.Sleep(250);

            var preco = Assert.Single((IEnumerable<NovoPrecoModel>)((PartialViewResult)controller.Visualizar(carga.Carteira.Id, DateTime.Today.ToString("yyyy-MM-dd"))).Model);
            Assert.Equal(12.30m, preco.NovoValorPDD);
        }

        [Fact]
        public void Novo_preco_so_do_valor_presente_mantem_as_taxas_da_posicao_a_processar()
        {
            var carga = new Carga();
            // A stored position for DOC-NP3 with known rates, so the test can check that a Tipo 1
            // price leaves them as they were.
            using (var repositorio = new Repositorio<PosicaoAProcessarModel>())
            {
                repositorio.Adicionar(new PosicaoAProcessarModel { DataPos = DateTime.Today, IdCarteira = carga.Carteira.Id, NumeroDocumento = "DOC-NP3", SeuNumero = "SN3", ValorAquisicao = 900m, ValorPresenteAtualizado = 950m, TaxaPeriodo = 2.5m, TaxaDia = 0.0008m });
                repositorio.Commit();
            }
            var controller = carga.Controller(new NovosPrecosController());

            var chave = (string)Carga.Campo((JsonResult)controller.Upload(new CargaVM
            {
                Arquivo = Planilha("precos.xlsx", new[] { "Id Carteira", "Data", "Documento", "Seu Número", "Emissão", "Vencimento", "VP", "PDD", "VN", "Tipo" },
                    new[] { carga.Carteira.Id.ToString(), Hoje, "DOC-NP3", "SN3", Hoje, DateTime.Today.AddDays(60).ToString("dd/MM/yyyy"), "980,50", "0", "0", "1" })
            }), "chave");
            for (var i = 0; i < 120 && !(bool)Carga.Campo(controller.ConsultarProgresso(chave), "concluido"); i++)
                Thread.Sleep(250);

            using (var repositorio = new Repositorio<PosicaoAProcessarModel>())
            {
                // Single shows that the import updated the existing position instead of adding a
                // row. The VP is replaced with 980.50 and both rates keep their values.
                var posicao = repositorio.Get(x => x.IdCarteira == carga.Carteira.Id).Single();
                Assert.Equal(980.50m, posicao.ValorPresenteAtualizado);
                Assert.Equal(2.5m, posicao.TaxaPeriodo);
                Assert.Equal(0.0008m, posicao.TaxaDia);
            }
        }

        [Fact]
        public void Despesa_importada_da_planilha_liga_se_ao_titulo_baixado_e_titulo_desconhecido_e_recusado()
        {
            var carga = new Carga();
            // A settled title whose NumeroDocumento and SeuNumero are both DOC-D1, which is the
            // value the sheet's Título column points to.
            using (var repositorio = new Repositorio<DadosRecCalculadoBaixados>())
            {
                repositorio.Adicionar(new DadosRecCalculadoBaixados { DataPos = DateTime.Today, IdCarteira = carga.Carteira.Id, NumeroDocumento = "DOC-D1", SeuNumero = "DOC-D1" });
                repositorio.Commit();
            }
            var controller = carga.Controller(new ImportacaoDespesasController());
            var titulos = new[] { "Id Carteira", "Título", "Data", "Tipo", "Descrição", "Valor" };

            var envio = (JsonResult)controller.Upload(new CargaVM { Arquivo = Planilha("despesas.xlsx", titulos, new[] { carga.Carteira.Id.ToString(), "DOC-D1", Hoje, "Cartório", "Custas", "35,10" }) });
            // DOC-NAO matches no title, so this upload returns the view with the line error. The
            // query lists only the first expense.
            var recusado = controller.Upload(new CargaVM { Arquivo = Planilha("despesas.xlsx", titulos, new[] { carga.Carteira.Id.ToString(), "DOC-NAO", Hoje, "Cartório", "Custas", "1,00" }) });
            var consulta = (PartialViewResult)controller.ConsultaDados(carga.Carteira.Id, DateTime.Today, DateTime.Today);

            Assert.Equal(true, Carga.Campo(envio, "Success"));
            Assert.Contains("Linha 1, não encontrado o título no cadastro.", Erros(recusado));
            var despesa = Assert.Single((IEnumerable<ImportacaoDespesaVM>)consulta.Model);
            Assert.Equal("DOC-D1", despesa.Documento);
            Assert.Equal(35.10m, despesa.ValorDespesa);
        }

        [Fact]
        public void Inclusao_manual_criada_pela_tela_aparece_na_consulta_e_sai_ao_excluir()
        {
            var carga = new Carga();
            var controller = carga.Controller(new InclusaoManualController());
            // A manual inclusion filled in as the screen sends it, with dates from today and a due
            // date thirty days ahead.
            var inclusao = new InclusaoManual
            {
                DataOperacao = DateTime.Today, IdCarteira = carga.Carteira.Id, Originador = "Originador", CnpjOriginador = "11222333000181",
                Cedente = "Cedente", CnpjCedente = "11222333000181", Sacado = "Sacado", CnpjSacado = "11444777000161", TipoTitulo = "DM",
                SeuNumero = "SN-IM1", NumeroTitulo = "DOC-IM1", IdentificacaoAdicional = "-", ValorNominal = 1000m, ValorEmissao = 1000m,
                ValorAquisicao = 900m, ValorPago = 0m, DataEmissao = DateTime.Today, DataAquisicao = DateTime.Today, DataVencimento = DateTime.Today.AddDays(30)
            };

            // The creation returns the Guid that DeletarInclusaoManual takes. The query is run
            // before the deletion and again after it.
            var criada = (JsonResult)controller.CriarInclusao(inclusao);
            var consulta = (PartialViewResult)controller.Consultar(carga.Carteira.Id, DateTime.Today, DateTime.Today);
            var guid = (string)Carga.Campo(criada, "Guid");
            controller.DeletarInclusaoManual(guid);

            Assert.Equal(true, Carga.Campo(criada, "Success"));
            var listada = Assert.Single((List<InclusaoManual>)consulta.Model);
            Assert.Equal("DOC-IM1", listada.NumeroTitulo);
            Assert.Equal("Cessão", listada.TipoRegistroDescricao);
            Assert.Empty((List<InclusaoManual>)((PartialViewResult)controller.Consultar(carga.Carteira.Id, DateTime.Today, DateTime.Today)).Model);
        }

        [Fact]
        public void Implantacao_da_planilha_do_template_grava_a_posicao_a_processar_e_a_exclusao_da_data_a_apaga()
        {
            var carga = new Carga();
            var controller = carga.Controller(new ImplantacaoController());
            // Colunas A..AS do template ~/Excel/Implantacao.xlsx; em branco as que a implantação deixa em zero.
            var linha = Enumerable.Repeat("", 45).ToArray();
            // By position: 0 position date, 1 carteira id, 2 carteira CNPJ, 21 due date, 22
            // nominal value, 24 present value. The asserts read back ValorNominal 1000 and
            // ValorPresente 950.
            new[] { Hoje, carga.Carteira.Id.ToString(), carga.Carteira.Cnpj, "11222333000181", "", "Originador", "11222333000181", "Cedente", "11444777000161", "Sacado",
                "SN-IMP1", "DOC-IMP1", "", "", "", "", "", "DM", "N", Hoje, Hoje, DateTime.Today.AddDays(90).ToString("dd/MM/yyyy"), "1.000,00", "900,00", "950,00" }.CopyTo(linha, 0);
            // Placeholder titles. The next test sends a single title and still gets the error for
            // data row 1.
            var titulos = Enumerable.Range(0, 45).Select(i => "Coluna " + i).ToArray();

            // The "excel" layout and the carteira id go in the CargaVM, and the upload answers
            // success before the import finishes.
            var envio = (JsonResult)controller.Upload(new CargaVM { IdCarteira = carga.Carteira.Id, Layout = "excel", Arquivo = Planilha("implantacao.xlsx", titulos, linha) });
            // The background upload shows up in the process list under the name "Upload".
            var upload = AguardarProcesso(controller, carga, "Upload");
            List<PosicaoAProcessarModel> posicoes;
            using (var repositorio = new Repositorio<PosicaoAProcessarModel>())
                posicoes = repositorio.Get(x => x.IdCarteira == carga.Carteira.Id).ToList();
            // The deletion by date runs as its own process named "Exclusão - " followed by the
            // short date, and it must leave no position for the carteira.
            var exclusao = (JsonResult)controller.ExcluirImplantacao(DateTime.Today, carga.Carteira.Id);
            var excluido = AguardarProcesso(controller, carga, "Exclusão - " + DateTime.Today.ToShortDateString());

            Assert.Equal(true, Carga.Campo(envio, "success"));
            // Observacao is the failure message, so a process that did not finish shows its
            // reason.
            Assert.True(upload.Status == "Finalizado", upload.Observacao);
            Assert.Equal(carga.Usuario.Login, upload.Usuario);
            var posicao = Assert.Single(posicoes);
            Assert.Equal("DOC-IMP1", posicao.NumeroDocumento);
            Assert.Equal(DateTime.Today, posicao.DataPos);
            Assert.Equal(1000m, posicao.ValorNominal);
            Assert.Equal(950m, posicao.ValorPresente);
            Assert.Equal(true, Carga.Campo(exclusao, "success"));
            Assert.True(excluido.Status == "Finalizado", excluido.Observacao);
            using (var repositorio = new Repositorio<PosicaoAProcessarModel>())
                Assert.Empty(repositorio.Get(x => x.IdCarteira == carga.Carteira.Id));
        }

        [Fact]
        public void Implantacao_com_a_data_de_posicao_em_branco_volta_ao_modal_com_a_mensagem_da_linha()
        {
            var carga = new Carga();
            var controller = carga.Controller(new ImplantacaoController());
            var linha = Enumerable.Repeat("", 45).ToArray();
            // The position date is blank, so the upload returns the modal with the message for
            // that line instead of starting the import.
            new[] { "", carga.Carteira.Id.ToString(), carga.Carteira.Cnpj, "11222333000181", "", "Originador", "11222333000181", "Cedente", "11444777000161", "Sacado",
                "SN-IMP2", "DOC-IMP2", "", "", "", "", "", "DM", "N", Hoje, Hoje, Hoje, "1.000,00", "900,00", "950,00" }.CopyTo(linha, 0);

            var envio = controller.Upload(new CargaVM { IdCarteira = carga.Carteira.Id, Layout = "excel", Arquivo = Planilha("implantacao.xlsx", new[] { "Data Posição" }, linha) });

            Assert.Contains("Linha 1, campo Data Posição está em branco ou é inválida a Data.", Erros(envio));
        }

        // O processo da carteira na lista de processos da tela, quando o segundo plano termina.
        private static ControleImportacaoEstoque AguardarProcesso(ImplantacaoController controller, Carga carga, string processo)
        {
            // Reads the list that CarregarModalExportacao returns and takes the first entry for
            // this carteira and process name whose status is no longer "Iniciado". It makes 120
            // tries, 250 ms apart, and then throws TimeoutException. Callers check that the status
            // is "Finalizado".
            for (var i = 0; i < 120; i++)
            {
                var execucoes = (IEnumerable<ControleImportacaoEstoque>)((PartialViewResult)controller.CarregarModalExportacao()).Model;
                var execucao = execucoes.FirstOrDefault(x => x.IdCarteira == carga.Carteira.Id && x.Processo == processo && x.Status != "Iniciado");
                if (execucao != null)
                    return execucao;
                Thread.Sleep(250);
            }
            throw new TimeoutException(processo + " não terminou");
        }

        [Fact]
        public void Xml_Anbima_enviado_e_importado_pelo_barramento_e_fica_finalizado_na_consulta()
        {
            var carga = new Carga();
            var controller = carga.Controller(new ImportacaoXmlAnbimaController());
            var nome = "anbima-" + Guid.NewGuid().ToString("N") + ".xml";
            // A minimal position file with the carteira's CNPJ and today as yyyyMMdd. Its amounts
            // use a dot as the decimal separator whatever the culture.
            var xml = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><arquivoposicao_4_01><fundo><header><cnpj>" + carga.Carteira.Cnpj +
                      "</cnpj><dtposicao>" + DateTime.Today.ToString("yyyyMMdd") + "</dtposicao><patliq>5000.00</patliq></header>" +
                      "<caixa><saldo>1500.00</saldo></caixa></fundo></arquivoposicao_4_01>";

            // The upload result is ignored. The import runs in the background and is found in the
            // query by its random file name.
            controller.Upload(new CargaVM { Arquivo = new ArquivoEnviado(nome, Encoding.UTF8.GetBytes(xml)) });
            ControleImportacaoXmlAnbimaVM importado = null;
            // Polls until the file is listed with a status other than "Iniciado", for at most 120
            // tries.
            for (var i = 0; i < 120 && (importado == null || importado.Status == "Iniciado"); i++)
            {
                Thread.Sleep(250);
                importado = ((IEnumerable<ControleImportacaoXmlAnbimaVM>)((PartialViewResult)controller.Consultar(DateTime.Today, DateTime.Today)).Model)
                    .FirstOrDefault(x => x.NomeArquivo == nome);
            }

            Assert.Equal("Finalizado", importado.Status);
            // The download by the import's Guid returns exactly the bytes that were uploaded.
            Assert.Equal(xml, Encoding.UTF8.GetString(((FileContentResult)controller.DownloadArquivo(importado.Guid.ToString())).FileContents));
        }
    }
}
