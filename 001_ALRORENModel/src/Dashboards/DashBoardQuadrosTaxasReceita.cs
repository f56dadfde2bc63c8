/*
 * Holds eight decimal rate and revenue figures for an IdCarteira at DataPosicao. Nothing here
 * fixes their scale, so whether a Taxa is a fraction or a percentage is up to the code that writes
 * and reads it, and both sides must agree.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace ALROREN.Model.Dashboards
{
    public class DashBoardQuadrosTaxasReceita: BaseModel
    {
        public Guid Guid { get; set; }
        public int IdCarteira { get; set; }
        public DateTime DataPosicao { get; set; }
        public decimal TaxaInadimplencia { get; set; }
        public decimal TaxaMediaDevedoresDuvidosos { get; set; }
        public decimal PrevisaoInadimplencia12Meses { get; set; }
        public decimal TaxaRetorno12Meses { get; set; }
        public decimal TaxaRetornoDesdeInicio { get; set; }
        public decimal ReceitaFinanceiraMes { get; set; }
        public decimal ReceitaFinanceiraAno { get; set; }
        public decimal ReceitaFinanceira12Meses { get; set; }
    }
}
