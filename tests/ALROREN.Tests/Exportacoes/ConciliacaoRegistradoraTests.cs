/*
 * Tests reconciliation between the positions stored in REC and the duplicates held by the registry
 * service. Registrar sends a batch of duplicates to the service and maps each asset number to its
 * asset id. The tests then create positions, call the ConciliacaoRegistradoraController actions
 * and check the status of each row: Batido, Divergente, Apenas REC or Apenas Registradora. They
 * also check sending a chosen row and finalizing a reconciliation.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Web.Mvc;
using ALROREN.Model.API.Integracao.Grafeno.Responses.Duplicatas;
using ALROREN.Model.IntegracaoGrafeno;
using ALROREN.Model.ViewModel;
using ALROREN.Portal.Controllers;
using Atlas.Rec.ExternalServices.Grafeno;
using Dapper;
using EvraTix.Helpers;
using Newtonsoft.Json.Linq;
using Xunit;

namespace ALROREN.Tests.Exportacoes
{
    /// <summary>
    /// In xUnit, tests in the same collection never run in parallel with one another.
    /// </summary>
    [Collection("Exportacoes")]
    public class ConciliacaoRegistradoraTests
    {
        /// <summary>Registra as duplicatas na registradora (o stand-in da Grafeno) e devolve o id de cada ativo.</summary>
        private static Dictionary<string, string> Registrar(params (string Numero, decimal Valor)[] duplicatas)
        {
            var lote = new DuplicataTradeBillRequestGrafeno(Guid.NewGuid().ToString(), "participante", DadosExportacao.NovoCnpj());
            foreach (var d in duplicatas)
                lote.Data.Add(new DuplicataTradeBillDataGrafeno
                {
                    Number = d.Numero, Kind = "trade_bill", IssueDate = "2026-01-02", DueDate = "2027-06-30", Value = d.Valor,
                    Payer = new DuplicataTradeBillPessoaGrafeno("sacado@teste.local", DadosExportacao.NovoCnpj(), "Sacado"),
                    Endorser = new DuplicataTradeBillPessoaGrafeno("cedente@teste.local", DadosExportacao.NovoCnpj(), "Cedente")
                });
            var servico = new IntegracaoRegistradoraGrafenoService();
            // The batch id is read from data.id in the send response, then used to fetch the
            // remittance details.
            var idLote = (string)JObject.Parse(servico.EnviarDuplicata(lote).Content)["data"]["id"];
            // The asset ids come from the remittance details, keyed by assetNumber. ToDictionary
            // throws if two duplicates in one batch share a number.
            return JObject.Parse(servico.BuscarDetalhesRemessa(idLote).Content)["resources"]["data"]
                .ToDictionary(x => (string)x["attributes"]["assetNumber"], x => (string)x["attributes"]["assetId"]);
        }

        [Fact]
        public void Conciliar_com_a_registradora_compara_a_posicao_com_as_duplicatas_registradas_e_envia_as_escolhidas()
        {
            // Uma data só deste teste: a registradora abre uma conciliação por dia.
            var data = DateTime.Today.AddDays(new Random().Next(400, 4000));
            var carteira = DadosExportacao.NovaCarteira();
            var batida = DadosExportacao.NovaPosicao(carteira.Id, data, DadosExportacao.NovoCnpj(), "Duplicata", 1000m, data.AddDays(30));
            var divergente = DadosExportacao.NovaPosicao(carteira.Id, data, DadosExportacao.NovoCnpj(), "Duplicata", 500m, data.AddDays(30));
            var soRec = DadosExportacao.NovaPosicao(carteira.Id, data, DadosExportacao.NovoCnpj(), "Duplicata", 200m, data.AddDays(30));
            var soRegistradora = DadosExportacao.Unico("R");
            // The first duplicate is registered at its own nominal value, the second at 550
            // against a position of 500, and the third exists only in the registry. soRec is never
            // registered.
            var ativos = Registrar((batida.NumeroDocumento, batida.ValorNominal.Value), (divergente.NumeroDocumento, 550m), (soRegistradora, 75m));
            var tela = DadosExportacao.Tela(new ConciliacaoRegistradoraController(), "ConciliacaoRegistradora/Index");

            var grade = Assert.IsType<PartialViewResult>(tela.ConsultaConciliacaoRegistradora(carteira.Id, data, "0", "0"));
            var linhas = Assert.IsAssignableFrom<IEnumerable<ConciliacaoVM>>(grade.Model).ToList();

            Assert.Equal("Batido", linhas.Single(x => x.NumeroDocumento == batida.NumeroDocumento).StatusGlobal);
            var diferenca = linhas.Single(x => x.NumeroDocumento == divergente.NumeroDocumento);
            Assert.Equal("Divergente", diferenca.StatusGlobal);
            // The difference is 550 − 500 = 50.
            Assert.Equal(50m, diferenca.ValorPresenteDiferenca);
            Assert.Equal(ativos[divergente.NumeroDocumento], diferenca.AssertId);
            Assert.Equal("Apenas REC", linhas.Single(x => x.NumeroDocumento == soRec.NumeroDocumento).StatusGlobal);
            var registrada = linhas.Single(x => x.NumeroDocumento == soRegistradora);
            Assert.Equal("Apenas Registradora", registrada.StatusGlobal);
            Assert.Equal("Sacado", registrada.Sacado);

            // Only the divergent row is sent, identified by its asset id and its current status.
            var envio = tela.EnviarValoresGrafeno(new List<EnvioConciliacaoGrafenoDto> { new EnvioConciliacaoGrafenoDto { AssertId = diferenca.AssertId, Status = diferenca.StatusGlobal } },
                carteira.Id, data, "0", "0");

            Assert.True((bool)DadosExportacao.Campo(envio, "sucesso"));
            var ativo = JObject.Parse(new IntegracaoRegistradoraGrafenoService().BuscarDetalhesDuplicata(diferenca.AssertId).Content);
            // After the send, the test expects the registry's debt balance for that asset to read
            // 50, the same figure as the difference.
            Assert.Equal(50m, (decimal)ativo["data"]["attributes"]["debtBalance"]);
        }

        [Fact]
        public void Titulos_de_cedentes_diferentes_com_o_mesmo_numero_aparecem_os_dois_na_conciliacao()
        {
            // As above, each test uses its own future date for the reconciliation.
            var data = DateTime.Today.AddDays(new Random().Next(400, 4000));
            var carteira = DadosExportacao.NovaCarteira();
            var primeiro = DadosExportacao.NovaPosicao(carteira.Id, data, DadosExportacao.NovoCnpj(), "Duplicata", 300m, data.AddDays(30));
            var segundo = DadosExportacao.NovaPosicao(carteira.Id, data, DadosExportacao.NovoCnpj(), "Duplicata", 400m, data.AddDays(30));
            // Dapper binds the anonymous object's properties to @NumeroDocumento and @Id. This
            // copies the first position's document number onto the second row, so two titles from
            // different cedentes share one number.
            using (var conexao = new SqlConnection(ConnectionStringHelper.GetAtlasRecConnectionString()))
                conexao.Execute("update DadosRecCalculado set NumeroDocumento = @NumeroDocumento where Id = @Id", new { primeiro.NumeroDocumento, segundo.Id });
            var tela = DadosExportacao.Tela(new ConciliacaoRegistradoraController(), "ConciliacaoRegistradora/Index");

            var grade = Assert.IsType<PartialViewResult>(tela.ConsultaConciliacaoRegistradora(carteira.Id, data, "0", "0"));

            var linhas = Assert.IsAssignableFrom<IEnumerable<ConciliacaoVM>>(grade.Model).Where(x => x.NumeroDocumento == primeiro.NumeroDocumento).ToList();
            Assert.Equal(new[] { 400m, 500m }, linhas.Select(x => x.ValorNominal).OrderBy(x => x));
            // Nothing was registered in this test, so both rows with the shared number must appear
            // as Apenas REC instead of being merged into one.
            Assert.All(linhas, x => Assert.Equal("Apenas REC", x.StatusGlobal));
        }

        [Fact]
        public void Conciliacao_com_titulos_nao_batidos_nao_e_finalizada_na_registradora()
        {
            var data = DateTime.Today.AddDays(new Random().Next(400, 4000));
            var carteira = DadosExportacao.NovaCarteira();
            // The single position is never registered, so at least one row is not Batido.
            DadosExportacao.NovaPosicao(carteira.Id, data, DadosExportacao.NovoCnpj(), "Duplicata", 200m, data.AddDays(30));
            var tela = DadosExportacao.Tela(new ConciliacaoRegistradoraController(), "ConciliacaoRegistradora/Index");

            var resposta = tela.FinalizarConciliacaoGrafeno(carteira.Id, data, "0", "0");

            Assert.False((bool)DadosExportacao.Campo(resposta, "sucesso"));
            Assert.Equal("Existem registros que não foram batidos para serem enviados a Registradora", DadosExportacao.Campo(resposta, "mensagem"));
        }
    }
}
