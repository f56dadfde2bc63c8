/*
 * Holds one set of report display switches keyed by Guid, with one member for each report section
 * or chart. It inherits BaseModel but has no Table attribute.
 */
using System;

namespace ALROREN.Model
{
    public class ConfiguracaoRelatorio : BaseModel
    {
        public Guid Guid { get; set; }
        /// <summary>
        /// Each Exibir switch is an int rather than a bool, so the stored value is a number that
        /// readers compare rather than test as a flag.
        /// </summary>
        public int ExibirDireitosCreditorios { get; set; }
        public int ExibirDireitosCreditoriosVencer { get; set; }
        public int ExibirVencidosNaoPagos { get; set; }
        public int ExibirPdd { get; set; }
        public int ExibirPatrimonio { get; set; }
        public int Exibir12Meses { get; set; }
        public int ExibirFluxoLiquidezFuturo { get; set; }
        public int ExibirEvolucaoInadimplecia { get; set; }
        public int ExibirEvolucaoPDD { get; set; }
        public int ExibirQuadroTaxas { get; set; }
        public int ExibirConcentracaoPortfolio { get; set; }
        public int ExibirConcentracaoCedente { get; set; }
        public int ExibirConcentracaoSacado { get; set; }
        public int ExibirConcentracaoTipoRecebivel { get; set; }
        public int ExibirGrafico10MaioresPortfolios { get; set; }
        public int ExibirGrafico10MaioresCedentes { get; set; }
        public int ExibirGrafico10MaioresSacados { get; set; }
        public int ExibirGraficoMinimoDC { get; set; }
        public int ExibirGraficoMaximoPdd { get; set; }
    }
}
