/*
 * Checks the reconciliation summary line "DC" for one new portfolio. It seeds REC positions on the
 * eve and on the day, plus a PAS asset row tied to the portfolio through CodigoPas. REC stock is
 * measured by acquisition value, so the eve's 900 plus the day's 200 purchase rebuilds 1100. The
 * PAS row carries a quantity of 1050.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using ALROREN.Model;
using ALROREN.Model.ViewModel;
using ALROREN.Portal.Controllers;
using EvraTix.Repositorio;
using Xunit;

namespace ALROREN.Tests.Exportacoes
{
    /// <summary>
    /// Belongs to the xUnit "Exportacoes" collection, so it does not run in parallel with the other
    /// classes in that collection.
    /// </summary>
    [Collection("Exportacoes")]
    public class ConciliacaoResumoTests
    {
        [Fact]
        public void Resumo_da_conciliacao_recompoe_o_estoque_do_REC_e_o_compara_com_o_PAS()
        {
            var data = new DateTime(2026, 6, 30);
            var carteira = DadosExportacao.NovaCarteira();
            // Um título na véspera e no dia (quantidade: a aquisição, 900,00) e uma compra no dia (200,00).
            var titulo = DadosExportacao.NovaPosicao(carteira.Id, data.AddDays(-1), DadosExportacao.NovoCnpj(), "Duplicata", 1000m, data.AddDays(30));
            // NovaPosicao has already committed the eve row. Clearing Id and moving DataPos adds
            // the same title again as the day's row.
            titulo.Id = 0;
            titulo.DataPos = data;
            using (var repositorio = new Repositorio<DadosRecCalculadoModel>())
            {
                repositorio.Adicionar(titulo);
                repositorio.Commit();
            }
            // Present value 300 yields acquisition 200, and the acquisition date is the day
            // itself, which is what makes it this day's purchase.
            var compra = DadosExportacao.NovaPosicao(carteira.Id, data, DadosExportacao.NovoCnpj(), "Duplicata", 300m, data.AddDays(60), 0m, data);
            // O ativo de direitos creditórios do cliente no PAS (Configuracao OutroAtivoDC = 1 no seed).
            DadosExportacao.ExecutarPas("INSERT INTO PosicaoOutrosAtivos (Data, IdCarteira, IdPapel, Papel, IdTitulo, Descricao, Quantidade, ValorBruto) VALUES (@d, @c, 1, 'DC', 1, 'Direitos creditórios', 1050, 1300)",
                ("@d", data), ("@c", carteira.CodigoPas));
            // The grid is requested as the seed administrator, to whom NovaCarteira released the
            // portfolio.
            var tela = DadosExportacao.Tela(new ConciliacaoController(), "Conciliacao/ConciliacaoResumo");

            var grade = Assert.IsType<PartialViewResult>(tela.ConciliacaoResumoResultado(carteira.Id, data));

            Assert.Equal("_gridConciliacaoResumo", grade.ViewName);
            var dc = Assert.IsAssignableFrom<IEnumerable<ConciliacaoResumoModelVM>>(grade.Model).Single(x => x.Descricao == "DC");
            // The REC difference is 1100 - (900 + 200) = 0, and the PAS difference is 1100 - 1050
            // = 50.
            Assert.Equal(900m, dc.EstoqueAnterior);
            Assert.Equal(compra.ValorAquisicao, dc.Compras);
            Assert.Equal(1100m, dc.AtualREC);
            Assert.Equal(0m, dc.DiferencaREC);
            Assert.Equal(1050m, dc.PAS);
            Assert.Equal(50m, dc.DiferencaPAS);
        }
    }
}
