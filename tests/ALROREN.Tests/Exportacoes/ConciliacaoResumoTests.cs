using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using ALROREN.Model.ViewModel;
using ALROREN.Portal.Controllers;
using Xunit;

namespace ALROREN.Tests.Exportacoes
{
    [Collection("Exportacoes")]
    public class ConciliacaoResumoTests
    {
        [Fact]
        public void Resumo_da_conciliacao_recompoe_o_estoque_do_REC_e_o_compara_com_o_PAS()
        {
            var data = new DateTime(2026, 6, 30);
            var carteira = DadosExportacao.NovaCarteira();
            DadosExportacao.NovaPosicao(carteira.Id, data.AddDays(-1), DadosExportacao.NovoCnpj(), "Duplicata", 1000m, data.AddDays(30));
            DadosExportacao.NovaPosicao(carteira.Id, data, DadosExportacao.NovoCnpj(), "Duplicata", 1000m, data.AddDays(30));
            var compra = DadosExportacao.NovaPosicao(carteira.Id, data, DadosExportacao.NovoCnpj(), "Duplicata", 300m, data.AddDays(60), 0m, data);
            // O ativo de direitos creditórios do cliente no PAS (Configuracao OutroAtivoDC = 1 no seed).
            DadosExportacao.ExecutarPas("INSERT INTO PosicaoOutrosAtivos (Data, IdCarteira, IdPapel, Papel, IdTitulo, Descricao, Quantidade, ValorBruto) VALUES (@d, @c, 1, 'DC', 1, 'Direitos creditórios', 1250, 1250)",
                ("@d", data), ("@c", carteira.CodigoPas));
            var tela = DadosExportacao.Tela(new ConciliacaoController(), "Conciliacao/ConciliacaoResumo");

            var grade = Assert.IsType<PartialViewResult>(tela.ConciliacaoResumoResultado(carteira.Id, data));

            Assert.Equal("_gridConciliacaoResumo", grade.ViewName);
            var dc = Assert.IsAssignableFrom<IEnumerable<ConciliacaoResumoModelVM>>(grade.Model).Single(x => x.Descricao == "DC");
            Assert.Equal(1000m, dc.EstoqueAnterior);
            Assert.Equal(compra.ValorAquisicao, dc.Compras);
            Assert.Equal(1300m, dc.AtualREC);
            Assert.Equal(1000m + compra.ValorAquisicao.Value - 1300m, dc.DiferencaREC);
            Assert.Equal(1250m, dc.PAS);
            Assert.Equal(50m, dc.DiferencaPAS);
        }
    }
}
