/*
 * These tests run the CNAB generator screen end to end against the database. Each one seeds a
 * portfolio, an originator, positions and manual write-offs dated on the operation day. It then
 * calls Buscar to list the write-offs as origins, and Upload with those origins packed into Dados.
 * DownloadArquivo receives the Guid that Upload returns, so the three calls must run in that
 * order. The file is split on CRLF into a header, one detail line per write-off and a trailer, and
 * the tests check fixed-position fields in those lines.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web.Mvc;
using ALROREN.Model;
using ALROREN.Model.DemaisParticipantes;
using ALROREN.Model.GeradorCnab;
using ALROREN.Portal.Controllers;
using EvraTix.Repositorio;
using Xunit;

namespace ALROREN.Tests.Exportacoes
{
    /// <summary>
    /// xUnit does not run tests in the same collection in parallel, so the export tests do not
    /// write to the shared database at the same time.
    /// </summary>
    [Collection("Exportacoes")]
    public class GeradorCnabTests
    {
        /// <summary>
        /// TipoCnab value that makes the generator use the 444 layout; the second test checks that
        /// each detail line is 444 characters long.
        /// </summary>
        private const string Cnab444 = "71f94251-425f-4dce-b631-c695224001a4";

        /// <summary>
        /// Saves an originator with a unique name and code so the filter matches only this test's
        /// originator; the tests then use its Id in the filter.
        /// </summary>
        internal static DemaisParticipantesModel NovoOriginador()
        {
            var originador = new DemaisParticipantesModel
            {
                Guid = Guid.NewGuid(), Nome = DadosExportacao.Unico("Originador "), TipoPessoa = 2, TipoParticipante = 1,
                CpfCnpj = DadosExportacao.NovoCnpj(), CodigoOriginador = DadosExportacao.Unico(""), DataConstituicao = new DateTime(2015, 1, 1), DataCadastro = DateTime.Today
            };
            using (var repositorio = new Repositorio<DemaisParticipantesModel>())
            {
                repositorio.Adicionar(originador);
                repositorio.Commit();
            }
            return originador;
        }

        [Fact]
        public void Gerar_o_CNAB_444_das_baixas_manuais_do_dia_baixa_o_arquivo_com_uma_linha_por_baixa()
        {
            // A fixed day, used both as DataBaixa and as the filter's DataOperacao, so Buscar
            // finds the write-off.
            var data = new DateTime(2026, 7, 15);
            var carteira = DadosExportacao.NovaCarteira();
            var originador = NovoOriginador();
            var titulo = DadosExportacao.NovaPosicao(carteira.Id, data, DadosExportacao.NovoCnpj(), "Duplicata", 800m, data.AddDays(20));
            using (var repositorio = new Repositorio<BaixaManual>())
            {
                // A partial write-off (Quitacao false) that copies Boleto and SeuNumero from the
                // position, so the detail line can be matched to the title.
                repositorio.Adicionar(new BaixaManual { IdCarteira = carteira.Id, DataBaixa = data, Valor = 450.25m, Boleto = titulo.NumeroDocumento, SeuNumero = titulo.SeuNumero, Quitacao = false, Usuario = "admin" });
                repositorio.Commit();
            }
            var tela = DadosExportacao.Tela(new GeradorCnabController(), "GeradorCnab/Index");
            var filtro = new GeradorCnabViewModel { Originador = originador.Id, IdCarteira = carteira.Id, TipoCnab = Cnab444, DataOperacao = data };

            var grade = Assert.IsType<PartialViewResult>(tela.Buscar(filtro));
            var origem = Assert.Single(Assert.IsAssignableFrom<IEnumerable<GeradorCnabGridViewModel>>(grade.Model));
            Assert.Equal("Baixa Manual", origem.OrigemCadastro);
            Assert.Equal(450.25m.ToString("N2"), origem.ValorBaixa);

            // Dados format is IdOrigem$OrigemCadastro$IdCarteira for each selected origin; several
            // are joined with commas, as in the next test.
            filtro.Dados = $"{origem.IdOrigem}${origem.OrigemCadastro}${origem.IdCarteira}";
            var gerado = Assert.IsType<JsonResult>(tela.Upload(filtro));
            // When Success is false, the Erro text becomes the assertion message.
            Assert.True((bool)DadosExportacao.Campo(gerado, "Success"), (string)DadosExportacao.Campo(gerado, "Erro"));
            var arquivo = Assert.IsType<FileContentResult>(tela.DownloadArquivo((string)DadosExportacao.Campo(gerado, "Guid")));

            Assert.StartsWith("CNAB_444_", arquivo.FileDownloadName);
            // RemoveEmptyEntries drops the empty piece after the final CRLF, so the count is
            // header + 1 detail + trailer = 3.
            var linhas = Encoding.UTF8.GetString(arquivo.FileContents).Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
            Assert.Equal(3, linhas.Length);
            Assert.StartsWith("01REMESSA01COBRANCA", linhas[0]);
            // The originator name goes into the header padded or cut to exactly 30 characters.
            Assert.Contains(originador.Nome.PadRight(30).Substring(0, 30), linhas[0]);
            Assert.StartsWith("1", linhas[1]);
            Assert.Contains(titulo.SeuNumero.PadRight(25), linhas[1]);
            // 450.25 is written in cents, 45025, left-padded with zeros to 10 digits.
            Assert.Contains("0000045025", linhas[1]);
            // The code 14 comes right before the document number, which is padded or cut to 10
            // characters.
            Assert.Contains("14" + titulo.NumeroDocumento.PadRight(10).Substring(0, 10), linhas[1]);
            // Each line ends with a six-digit sequence number, so the detail is 000002 and the
            // trailer is 000003.
            Assert.EndsWith("000002", linhas[1]);
            Assert.EndsWith("000003", linhas[2]);
        }

        [Fact]
        public void Cada_baixa_manual_do_CNAB_444_leva_o_codigo_da_sua_coobrigacao_e_o_CEP_sem_traco()
        {
            var data = new DateTime(2026, 7, 16);
            var carteira = DadosExportacao.NovaCarteira();
            var originador = NovoOriginador();
            var comCoobrigacao = DadosExportacao.NovaPosicao(carteira.Id, data, DadosExportacao.NovoCnpj(), "Duplicata", 800m, data.AddDays(20));
            var semCoobrigacao = DadosExportacao.NovaPosicao(carteira.Id, data, DadosExportacao.NovoCnpj(), "Duplicata", 900m, data.AddDays(25));
            // Only this position is marked with co-obligation; the other keeps the value it was
            // created with.
            comCoobrigacao.Coobrigacao = "S";
            using (var repositorio = new Repositorio<DadosRecCalculadoModel>())
            {
                repositorio.Atualizar(comCoobrigacao);
                repositorio.Commit();
            }
            using (var repositorio = new Repositorio<BaixaManual>())
            {
                foreach (var titulo in new[] { comCoobrigacao, semCoobrigacao })
                    repositorio.Adicionar(new BaixaManual { IdCarteira = carteira.Id, DataBaixa = data, Valor = 100m, Boleto = titulo.NumeroDocumento, SeuNumero = titulo.SeuNumero, Quitacao = false, Usuario = "admin" });
                repositorio.Commit();
            }
            var tela = DadosExportacao.Tela(new GeradorCnabController(), "GeradorCnab/Index");
            var filtro = new GeradorCnabViewModel { Originador = originador.Id, IdCarteira = carteira.Id, TipoCnab = Cnab444, DataOperacao = data };
            var origens = Assert.IsAssignableFrom<IEnumerable<GeradorCnabGridViewModel>>(Assert.IsType<PartialViewResult>(tela.Buscar(filtro)).Model);
            // Both origins returned by Buscar are sent together, separated by commas.
            filtro.Dados = string.Join(",", origens.Select(x => $"{x.IdOrigem}${x.OrigemCadastro}${x.IdCarteira}"));

            var gerado = Assert.IsType<JsonResult>(tela.Upload(filtro));
            var arquivo = Assert.IsType<FileContentResult>(tela.DownloadArquivo((string)DadosExportacao.Campo(gerado, "Guid")));

            var linhas = Encoding.UTF8.GetString(arquivo.FileContents).Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
            var linhaCom = linhas.Single(x => x.Contains(comCoobrigacao.SeuNumero));
            var linhaSem = linhas.Single(x => x.Contains(semCoobrigacao.SeuNumero));
            // Zero-based columns 20 and 21 hold 01 for the title with co-obligation and 02 for the
            // one without.
            Assert.Equal("01", linhaCom.Substring(20, 2));
            Assert.Equal("02", linhaSem.Substring(20, 2));
            // The CEP appears as eight digits with no hyphen.
            Assert.Contains("01310100", linhaSem);
            Assert.Equal(444, linhaSem.Length);
        }
    }
}
