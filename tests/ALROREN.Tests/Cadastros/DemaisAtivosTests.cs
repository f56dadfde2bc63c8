/*
 * Tests the screens that take an asset held in the PAS database and register it in REC with its
 * guarantors, guarantees and operations. CarteiraComAtivoNoPas writes a position and a purchase
 * operation straight into the PAS tables with Dapper for a fresh carteira. AtivoGravado then opens
 * that title through Visualizar, fills in the fields set in REC and saves it. The tests read the
 * results back through the controller's consultation actions and DemaisAtivosNegocio, checking the
 * Status change from "Não" to "Sim", the operation marked CadastradoRec, and the 100 percent
 * ceiling on guarantor percentages.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Web.Mvc;
using ALROREN.Model;
using ALROREN.Model.DemaisAtivos;
using ALROREN.Portal.Controllers;
using Dapper;
using EvraTix;
using EvraTix.Helpers;
using Xunit;

namespace ALROREN.Tests.Cadastros
{
    public class DemaisAtivosTests
    {
        /// <summary>
        /// One position date shared by the PAS insert, the consultations and Visualizar; the same
        /// value must reach all of them for the title to be found.
        /// </summary>
        private static readonly DateTime Data = new DateTime(2026, 12, 10);

        private static DemaisAtivosController Controller(string url = "DemaisAtivos")
        {
            return Tela.Controller(new DemaisAtivosController(), url);
        }

        /// <summary>A carteira com um título (papel 7, título 70) e a compra dele no PAS, como o PAS os mantém.</summary>
        private static CarteiraModel CarteiraComAtivoNoPas()
        {
            var carteira = Tela.NovaCarteira();
            // The PAS rows are written through their own connection string, not through the REC
            // repositories.
            using (var conexao = new SqlConnection(ConnectionStringHelper.GetAtlasPASConnectionString()))
            {
                // IdCarteira in PAS is the carteira's CodigoPas, not its REC Id; papel 7 and
                // título 70 are the keys later passed to Visualizar and ListarPorDemaisAtivos.
                conexao.Execute("insert into PosicaoOutrosAtivos (Data, IdCarteira, IdPapel, Papel, IdTitulo, Descricao, DataEmissao, DataVencimento, DataCompra, Quantidade, ValorBruto, IdIndice, Indice, Percentual) " +
                    "values (@Data, @IdCarteira, 7, 'CCB', 70, 'CCB Empresa X', @Emissao, @Vencimento, @Emissao, 10, 100000, 1, 'CDI', 110)",
                    new { Data, IdCarteira = carteira.CodigoPas, Emissao = Data.AddMonths(-10), Vencimento = Data.AddYears(1) });
                // The purchase goes in with CadastradoRec 0, so it starts as not yet registered in
                // REC.
                conexao.Execute("insert into OperacaoOutrosAtivos (IdCarteira, IdTitulo, DataOperacao, Quantidade, ValorBruto, TipoOperacao, CadastradoRec) " +
                    "values (@IdCarteira, 70, @DataOperacao, 10, 100000, 'Compra', 0)", new { IdCarteira = carteira.CodigoPas, DataOperacao = Data.AddMonths(-10) });
            }
            return carteira;
        }

        private static List<DemaisAtivosPAS> Consulta(CarteiraModel carteira)
        {
            // The consultation is by the REC carteira Id and the position date.
            return ((IEnumerable<DemaisAtivosPAS>)Assert.IsType<PartialViewResult>(Controller().ConsultaDadosDemaisAtivos(carteira.Id, Data)).Model).ToList();
        }

        /// <summary>Consulta os ativos da carteira no PAS, abre o título e o grava no REC com cedente e sacado.</summary>
        private static DemaisAtivosModel AtivoGravado(CarteiraModel carteira)
        {
            // Visualizar takes papel, CodigoPas, título and date, and returns the title filled in
            // from PAS.
            var ativo = (DemaisAtivosModel)Assert.IsType<ViewResult>(Controller("DemaisAtivos/Visualizar").Visualizar(7, carteira.CodigoPas, 70, Data)).Model;
            // The fields set here are added to what Visualizar returned, before the save.
            ativo.IdCedente = 1;
            ativo.IdSacado = 1;
            ativo.NumeroContrato = "CT-1";
            ativo.TipoAtivoBacen = "0215";
            Assert.True((bool)Tela.Json(Controller("DemaisAtivos/SalvarDemaisAtivo").SalvarDemaisAtivo(ativo))["sucesso"]);
            // The saved record is read back by título, papel and CodigoPas, in that argument
            // order.
            return new DemaisAtivosNegocio().ListarPorDemaisAtivos(70, 7, carteira.CodigoPas);
        }

        [Fact]
        public void Ativo_do_pas_consultado_e_gravado_no_rec_com_garantidor_garantia_e_operacao()
        {
            var carteira = CarteiraComAtivoNoPas();
            var pas = Consulta(carteira).Single();
            Assert.Equal("CCB Empresa X", pas.Descricao);
            // Before the save, the PAS title shows Status "Não"; after AtivoGravado the same row
            // shows "Sim".
            Assert.Equal("Não", pas.Status);

            var ativo = AtivoGravado(carteira);
            Assert.Equal("CT-1", ativo.NumeroContrato);
            // ValorBruto of 100000 comes from the PAS row, not from anything the test set.
            Assert.Equal(100000m, ativo.ValorBruto);
            Assert.Equal("Sim", Consulta(carteira).Single().Status);

            Tela.Json(Controller().CriarGarantidor(new GarantidorDemaisAtivosModel { DemaisAtivoId = ativo.Id, Nome = "Fiador A", CpfCnpj = "123", Percentual = 60 }));
            // Guarantee type "0215" is sent as a code and comes back from ConsultaGarantias as its
            // description.
            Tela.Json(Controller().CriarGarantia(new GarantiasDemaisAtivosModel { DemaisAtivoId = ativo.Id, Tipo = "0215", Percentual = 40 }));
            var garantias = (IEnumerable<GarantiasDemaisAtivosModel>)Assert.IsType<PartialViewResult>(Controller().ConsultaGarantias(ativo.Id)).Model;
            Assert.Equal("Empréstimos - capital de giro com prazo de vencimento até 365 dias", garantias.Single().Tipo);

            // Operations are looked up by CodigoPas, título, date and REC asset id; the single PAS
            // purchase is still unmarked.
            var operacao = ((IEnumerable<DemaisAtivosOperacoesPAS>)Assert.IsType<PartialViewResult>(Controller().ConsultaOperacoes(carteira.CodigoPas, 70, Data, ativo.Id)).Model).Single();
            Assert.False(operacao.CadastradoRec);
            // Only the PAS operation id and the contraparte are sent.
            Tela.Json(Controller().CriarOperacoes(new OperacoesDemaisAtivosModel { DemaisAtivoId = ativo.Id, IdOperacaoPas = operacao.IdOperacao, Contraparte = "Banco Y" }));
            var gravada = new DemaisAtivosNegocio().ListarPorOperacao(ativo.Id).Single();
            // a operação gravada traz os valores da operação do PAS
            Assert.Equal(100000m, gravada.ValorBruto);
            Assert.Equal("Compra", gravada.TipoOperacao);
            // After registration the same PAS operation reads as CadastradoRec, with the
            // contraparte given.
            var marcada = ((IEnumerable<DemaisAtivosOperacoesPAS>)((PartialViewResult)Controller().ConsultaOperacoes(carteira.CodigoPas, 70, Data, ativo.Id)).Model).Single();
            Assert.True(marcada.CadastradoRec);
            Assert.Equal("Banco Y", marcada.Contraparte);

            // Deletion is by the stored operation's Guid text.
            Controller().ExcluirOperacoes(gravada.Guid.ToString());
            Assert.Empty(new DemaisAtivosNegocio().ListarPorOperacao(ativo.Id));
        }

        [Fact]
        public void Garantidores_de_um_ativo_nao_passam_de_100_por_cento()
        {
            var ativo = AtivoGravado(CarteiraComAtivoNoPas());
            // The first guarantor takes 60 percent, leaving 40.
            Tela.Json(Controller().CriarGarantidor(new GarantidorDemaisAtivosModel { DemaisAtivoId = ativo.Id, Nome = "Fiador A", Percentual = 60 }));

            var controller = Controller("DemaisAtivos/CriarGarantidor");
            // A second guarantor at 50 would make 110, so it is refused with the modal partial
            // view and a model-level error.
            var recusado = Assert.IsType<PartialViewResult>(controller.CriarGarantidor(new GarantidorDemaisAtivosModel { DemaisAtivoId = ativo.Id, Nome = "Fiador B", Percentual = 50 }));
            Assert.Equal("_ModalGarantidor", recusado.ViewName);
            Assert.Equal("Percentual total não pode ser maior que 100%", controller.ModelState[""].Errors.Single().ErrorMessage);

            // na edição, o percentual do próprio garantidor não conta
            var gravado = new DemaisAtivosNegocio().ListarPorGarantidor(ativo.Id).Single();
            // Raising this guarantor from 60 to 100 counts as 100 rather than 160, which sits
            // exactly at the ceiling and is accepted.
            gravado.Percentual = 100;
            Assert.True((bool)Tela.Json(Controller().AtualizarGarantidor(gravado))["sucesso"]);
            Assert.Equal(100, new DemaisAtivosNegocio().ListarGarantidorPorId(gravado.Id).Percentual);
        }
    }
}
