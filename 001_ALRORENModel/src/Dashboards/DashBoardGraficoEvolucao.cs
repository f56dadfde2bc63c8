using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace ALROREN.Model.Dashboards
{
    /// <summary>
    /// Evolution chart point. Tipo tells the series apart, and its codes are not defined here.
    /// </summary>
    public class DashBoardGraficoEvolucao: BaseModel
    {
        public Guid Guid { get; set; }
        public int IdCarteira { get; set; }
        public DateTime DataPosicao { get; set; } 
        /// <summary>
        /// Position date of the point itself (the last position of its month); DataPosicao is the
        /// date the series was processed for.
        /// </summary>
        public DateTime DataReferencia { get; set; }
        public decimal Valor { get; set; }
        public int Tipo { get; set; }
    }
}
