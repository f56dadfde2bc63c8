/*
 * Groups several dashboard result objects for one carteira and base date, two lists, and six
 * string properties holding chart data. Only the two lists are created up front; the other object
 * properties stay null until assigned.
 */
using ALROREN.Model.Dashboards;

using System;
using System.Collections.Generic;

namespace ALROREN.Model.ViewModel
{
    public class RiscoVM
    {
        /// <summary>
        /// IdCarteira is a string here, unlike the int used by the other view models.
        /// </summary>
        public string IdCarteira { get; set; }
        public DateTime DataBase { get; set; }
        public RiscoIndicadoresLiquidez IndicadoresLiquidez { get; set; }
        public RiscoCredito RiscoCredito { get; set; }
        public RiscoSubordinacao Subordinacao { get; set; }
        public RiscoTaxaRetorno TaxaRetorno { get; set; }
        public RiscoGanhoPerda GanhoPerda { get; set; }
        public RiscoPrazoMedio PrazoMedio { get; set; }
        public List<RiscoDevedoresPrincipais> DevedoresPrincipais { get; set; }
        public List<RiscoConcentracaoVencimentos> ConcentracaoVencimentos { get; set; }
        /// <summary>
        /// Chart data is kept as prebuilt strings whose format is set by the code that fills them.
        /// </summary>
        public string DadosGraficoLiquidez { get; set; }
        public string DadosGraficoCredito { get; set; }
        public string DadosGraficoRetorno { get; set; }
        public string DadosGraficoGanhoPerda { get; set; }
        public string DadosGraficoPrazoMedio { get; set; }
        public string DadosGraficoLiquidezAc { get; set; }
        /// <summary>
        /// Starting both lists empty lets callers add rows or loop over them without a null check;
        /// replacing them through the setters can still bring back null.
        /// </summary>
        public RiscoVM()
        {
            DevedoresPrincipais = new List<RiscoDevedoresPrincipais>();
            ConcentracaoVencimentos = new List<RiscoConcentracaoVencimentos>();
        }
    }
}
