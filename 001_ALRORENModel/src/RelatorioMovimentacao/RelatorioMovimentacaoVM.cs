/*
 * Groups the movement report's sections as collections: three lists of Tipo/Valor rows, a
 * Faixa/Valor table and a DadosLiquidezFuturo list. All of them stay null until assigned.
 */
using System.Collections.Generic;

namespace ALROREN.Model.RelatorioMovimentacao
{
    public class RelatorioMovimentacaoVM
    {
        public ICollection<RelatorioMovimentacaoAcaoVM> RelatorioMovimentacaoHeader { get; set; }

        public ICollection<RelatorioMovimentacaoAcaoVM> DireitosCreditoriosVencer { get; set; }

        public ICollection<RelatorioMovimentacaoAcaoVM> DireitosCreditoriosVencidosNaoPagos { get; set; }


        public ICollection<RelatorioMovimentacaoQuadroPdd> FaixaPdd { get; set; }
        public ICollection<DadosLiquidezFuturo> LiquidezFuturo { get; set; }
    }
}
