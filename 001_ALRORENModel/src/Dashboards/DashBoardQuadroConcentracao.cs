/*
 * Same shape as DashBoardLiquidezFuturo plus an int Tipo, so rows of several kinds for one
 * IdCarteira and Data can sit in one set and are told apart only by Tipo.
 */
using System;

namespace ALROREN.Model.Dashboards
{
    public class DashBoardQuadroConcentracao : BaseModel
    {
        public Guid Guid { get; set; }
        public int IdCarteira { get; set; }
        public DateTime Data { get; set; } 
        public string Descricao { get; set; } = null!;
        public decimal Percentual { get; set; }
        public decimal Valor { get; set; }
        public int Ordem { get; set; }
        public int Tipo { get; set; }
    }
}
