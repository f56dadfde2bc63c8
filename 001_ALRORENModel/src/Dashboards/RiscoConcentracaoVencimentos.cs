/*
 * One maturity bucket for an IdCarteira at DataBase, with its amount, percentage and
 * QuantidadeTitulos count. FaixaVencimento is a free string, so bucket labels must match exactly
 * wherever rows are grouped or compared.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace ALROREN.Model.Dashboards
{
    public class RiscoConcentracaoVencimentos: BaseModel
    {
        public Guid Guid { get; set; }
        public int IdCarteira { get; set; }
        public DateTime DataBase { get; set; }
        public string FaixaVencimento { get; set; } = null!;
        public decimal ValorFaixa { get; set; }
        public decimal PercentualFaixa { get; set; }
        public int QuantidadeTitulos { get; set; }
    }
}
