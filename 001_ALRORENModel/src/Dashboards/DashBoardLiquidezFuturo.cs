/*
 * One ordered, labelled entry for an IdCarteira on a Data, holding both a Percentual and a Valor.
 * Ordem is a plain int, with no uniqueness or range enforced here.
 */
using System;

namespace ALROREN.Model.Dashboards
{
    public class DashBoardLiquidezFuturo : BaseModel
    {
        public Guid Guid { get; set; }
        public int IdCarteira { get; set; }
        public DateTime Data { get; set; } 
        public string Descricao { get; set; } = null!;
        public decimal Percentual { get; set; }
        public decimal Valor { get; set; }
        public int Ordem { get; set; }
    }
}
