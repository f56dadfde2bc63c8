/*
 * Holds the headline amounts for an IdCarteira on a Data, each decimal paired with a Percentual
 * field.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace ALROREN.Model.Dashboards
{
    public class DashBoardQuadrosInicias: BaseModel
    {        
        public Guid Guid { get; set; }
        public int IdCarteira { get; set; }
        public DateTime Data { get; set; }
        public decimal DireitosCreditorios { get; set; }
        public decimal PercentualDireitosCreditorios { get; set; }
        public decimal VencidosNaoPagos { get; set; }
        public decimal PercentualVencidosNaoPagos { get; set; }
        public decimal Pdd { get; set; }
        public decimal PercentualPdd { get; set; }

        /// <summary>
        /// NotMapped keeps Patrimonio out of the persisted columns, so it is null on loaded rows
        /// until code fills it.
        /// </summary>
        [NotMapped]
        public decimal? Patrimonio { get; set; }
    }
}
