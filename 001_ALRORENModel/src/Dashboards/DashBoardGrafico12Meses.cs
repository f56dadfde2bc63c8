/*
 * One row of four decimal amounts for an IdCarteira at a DataPosicao. Unlike IntegracaoCedenteId
 * it has no Table attribute, so its table name follows whatever mapping conventions are in use.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace ALROREN.Model.Dashboards
{
    public class DashBoardGrafico12Meses: BaseModel
    {
        public Guid Guid { get; set; }
        public int IdCarteira { get; set; }
        public DateTime DataPosicao { get; set; } 
        public decimal Creditorios { get; set; }
        public decimal Vencidos { get; set; }
        public decimal Pdd { get; set; }
        public decimal Patrimonio { get; set; }
    }
}
