/*
 * Tests scheduled processing, saved REC queries and the refusals of the imported-base position
 * query through their MVC controllers. Scheduling saves, lists, deactivates and deletes an entry
 * for a new portfolio. QueryRec stores an SQL template, runs it for a portfolio and period,
 * exports the result to Excel and PDF, and lists internal and favourite queries according to the
 * user. Portfolios and calculated positions come from CarteiraConsultas, which writes them
 * straight to the repository. JSON answers are read as dictionaries through
 * CarteiraConsultas.Json.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Web.Mvc;
using ALROREN.Model;
using ALROREN.Portal.Controllers;
using ClosedXML.Excel;
using EvraTix;
using Xunit;

namespace ALROREN.Tests.Consultas
{
    /// <summary>
    /// Sharing the Consultas collection with ProcessamentoTests stops xUnit from running these
    /// classes in parallel with each other.
    /// </summary>
    [Collection("Consultas")]
    public class AgendamentoQueryRecTests
    {
        /// <summary>
        /// Position date shared by the tests here; CarteiraConsultas writes its titles with this
        /// DataPos.
        /// </summary>
        private static readonly DateTime Data = new DateTime(2026, 3, 16);

        [Fact]
        public void Agendamento_de_processamento_e_salvo_listado_desativado_e_excluido()
        {
            var carteira = CarteiraConsultas.NovaCarteira("Agendada " + Guid.NewGuid().ToString("N").Substring(0, 8), Data);
            var controller = CarteiraConsultas.Controller(new AgendamentoProcessamentoController(), "AgendamentoProcessamento/Index");

            // Salvar takes the portfolio id, an HH:mm time and an end-date type; type 1 comes back
            // below described as D-1.
            Assert.Equal(true, CarteiraConsultas.Json(controller.Salvar(carteira.Id, "07:30", 1))["Status"]);
            // The grid holds every schedule, so the one for this portfolio is picked by
            // IdCarteira.
            var agendamento = ((System.Collections.Generic.List<AgendamentoProcessamento>)((PartialViewResult)controller.GridAgendamentos()).Model)
                .Single(x => x.IdCarteira == carteira.Id);
            Assert.Equal(carteira.Nome, agendamento.NomeCarteira);
            Assert.Equal("07:30", agendamento.HorarioFormatado);
            Assert.Equal("D-1", agendamento.TipoDataFimDescricao);
            Assert.True(agendamento.Ativo);

            // AlterarStatus false only deactivates: ListarPorId still finds the row afterwards.
            controller.AlterarStatus(agendamento.Id, false);
            Assert.False(new AgendamentoProcessamentoNegocio().ListarPorId(agendamento.Id).Ativo);

            Assert.Equal(true, CarteiraConsultas.Json(controller.Excluir(agendamento.Id))["Status"]);
            Assert.Null(new AgendamentoProcessamentoNegocio().ListarPorId(agendamento.Id));
            // Deleting the same id a second time returns a not-found message instead of throwing.
            Assert.Equal("Agendamento não encontrado.", CarteiraConsultas.Json(controller.Excluir(agendamento.Id))["Message"]);
        }

        [Fact]
        public void Agendamento_recusa_carteira_horario_e_data_fim_invalidos()
        {
            var controller = CarteiraConsultas.Controller(new AgendamentoProcessamentoController(), "AgendamentoProcessamento/Index");

            // Each call breaks one rule: portfolio id 0, a time not in HH:mm form, and end-date
            // type 3. Each rule has its own message.
            Assert.Equal("Selecione uma carteira válida.", CarteiraConsultas.Json(controller.Salvar(0, "07:30", 0))["Message"]);
            Assert.Equal("Formato de horário inválido.", CarteiraConsultas.Json(controller.Salvar(1, "7h30", 0))["Message"]);
            Assert.Equal("Tipo de data fim inválido.", CarteiraConsultas.Json(controller.Salvar(1, "07:30", 3))["Message"]);
        }

        [Fact]
        public void Consulta_salva_e_executada_para_a_carteira_e_periodo_e_exportada()
        {
            var c = new CarteiraConsultas(Data);
            var controller = CarteiraConsultas.Controller(new QueryRecController(), "QueryRec/Index");
            var descricao = "Títulos " + c.Sufixo;
            // The query text carries placeholders {0}, {1} and {2}, which the controller fills
            // with the portfolio and the period bounds. The two runs below show this: rows come
            // back for Data and none for a later period.
            var salvo = controller.Inserir(new QueryRecModel
            {
                Descricao = descricao, TituloResumido = "Títulos",
                Consulta = "SELECT NumeroDocumento, ValorNominal FROM DadosRecCalculado WHERE IdCarteira = {0} AND DataPos BETWEEN '{1}' AND '{2}' ORDER BY NumeroDocumento"
            });
            Assert.Equal(true, CarteiraConsultas.Json(salvo)["sucesso"]);
            // Descricao carries the random suffix, so Single finds only this test's query.
            var consulta = new QueryRecNegocio().ListarTodos().Single(x => x.Descricao == descricao);

            var resultado = (PartialViewResult)controller.ConsultaExecucaoQuery(c.Carteira.Guid.ToString(), Data, Data, consulta.Id);
            var tabela = (DataTable)resultado.Model;
            // Rows come in NumeroDocumento order. Both numbers share the suffix, so "A" plus
            // suffix comes before "V" plus suffix. The settled title lives in another table and
            // does not appear.
            Assert.Equal(new[] { c.AVencer.NumeroDocumento, c.Vencido.NumeroDocumento }, tabela.Rows.Cast<DataRow>().Select(x => (string)x["NumeroDocumento"]));
            // A period starting the day after Data matches no DataPos, so the table has no rows.
            Assert.Empty(((DataTable)((PartialViewResult)controller.ConsultaExecucaoQuery(c.Carteira.Guid.ToString(), Data.AddDays(1), Data.AddDays(2), consulta.Id)).Model).Rows);

            var excel = (FileContentResult)controller.DownloadExcel(c.Carteira.Guid.ToString(), Data, Data, consulta.Id);
            // The first document number is expected in cell (2,1), one row below the top of the
            // first sheet.
            using (var pasta = new XLWorkbook(new MemoryStream(excel.FileContents)))
                Assert.Equal(c.AVencer.NumeroDocumento, pasta.Worksheet(1).Cell(2, 1).GetString());

            var pdf = (FileContentResult)controller.DownloadPdf(c.Carteira.Guid.ToString(), Data, Data, consulta.Id);
            Assert.Equal("application/pdf", pdf.ContentType);
            // Every PDF file begins with the four ASCII bytes %PDF.
            Assert.Equal("%PDF", System.Text.Encoding.ASCII.GetString(pdf.FileContents, 0, 4));
        }

        [Fact]
        public void Consultas_internas_e_favoritas_conforme_o_usuario()
        {
            var sufixo = Guid.NewGuid().ToString("N").Substring(0, 8);
            var sat = CarteiraConsultas.Controller(new QueryRecController(), "QueryRec/Index");
            // The query described with the [SAT] prefix is the internal one; the plain one is the
            // one the non-SAT user must see.
            sat.Inserir(new QueryRecModel { Descricao = "[SAT] Interna " + sufixo, Consulta = "SELECT 1 AS Um" });
            sat.Inserir(new QueryRecModel { Descricao = "Cliente " + sufixo, Consulta = "SELECT 1 AS Um" });
            var cliente = new QueryRecNegocio().ListarTodos().Single(x => x.Descricao == "Cliente " + sufixo);

            // sat false builds a user without UserSat for the same requests.
            var externo = CarteiraConsultas.Controller(new QueryRecController(), "QueryRec/Index", sat: false);
            // ToggleFavorito answers with the new state; true means the query has just been
            // marked.
            Assert.Equal(true, CarteiraConsultas.Json(externo.ToggleFavorito(cliente.Id))["isFavorito"]);
            var lista = ((System.Collections.Generic.IEnumerable<QueryRecModel>)((PartialViewResult)externo.ConsultaDados()).Model).ToList();
            Assert.DoesNotContain(lista, x => x.Descricao.Contains(sufixo) && x.Descricao.StartsWith("[SAT]"));
            // The query just marked as favourite is expected at the head of the list.
            Assert.True(lista.First().IsFavorito);
            Assert.Equal("Cliente " + sufixo, lista.First().Descricao);
        }

        [Fact]
        public void Base_importada_recusa_layout_desconhecido_e_carteira_nao_liberada()
        {
            var carteira = CarteiraConsultas.NovaCarteira("Base " + Guid.NewGuid().ToString("N").Substring(0, 8), Data);

            var sat = CarteiraConsultas.Controller(new ConsultaController(), "Consulta/Posicao");
            // The type argument is a layout and a name joined by a pipe, like the valid one
            // further down. A layout the controller does not accept makes PosicaoConsulta throw a
            // plain Exception with the layout message.
            var layout = Assert.Throws<Exception>(() => sat.PosicaoConsulta(carteira.Id, Data, "00000000-0000-0000-0000-000000000000|Outro"));
            Assert.Equal("Erro ao consultar, verifique o layout selecionado!", layout.Message);

            // A non-SAT user with id int.MaxValue gets no access to the new portfolio, so even a
            // valid layout fails with the portfolio message.
            var semCarteira = CarteiraConsultas.Controller(new ConsultaController(), "Consulta/Posicao", sat: false, idUsuario: int.MaxValue);
            var negado = Assert.Throws<Exception>(() => semCarteira.PosicaoConsulta(carteira.Id, Data, EnumLayoutArquivo.LayoutRecPadraoCessao + "|Cessão REC"));
            Assert.Equal("Erro ao consultar, verifique a carteira selecionada!", negado.Message);
        }
    }
}
