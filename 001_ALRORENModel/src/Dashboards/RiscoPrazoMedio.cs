/*
 * RiscoPrazoMedio holds a weighted average term and a financial duration for an IdCarteira at
 * DataBase, each with a Variacao. RiscoPrazoMedioHistorico stores per-Periodo values that refer
 * back to one record through a Guid.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace ALROREN.Model.Dashboards
{
    public class RiscoPrazoMedio: BaseModel
    {
        public Guid Guid { get; set; }
        public int IdCarteira { get; set; }
        public DateTime DataBase { get; set; }
        public decimal PrazoMedioPonderado { get; set; }
        public decimal VariacaoPrazoMedio { get; set; }
        public decimal DurationFinanceira { get; set; }
        public decimal VariacaoDuration { get; set; }
        public DateTime DataCriacao { get; set; }
    }

      /// <summary>
      /// History names are shortened to PrazoMedio and Duration, and the variations are dropped.
      /// The virtual RiscoPrazoMedio navigation starts null until it is loaded or assigned.
      /// </summary>
      public class RiscoPrazoMedioHistorico : BaseModel
    {
        public Guid IdRiscoPrazoMedio { get; set; }
        public DateTime DataReferencia { get; set; }
        public string Periodo { get; set; } = null!;
        public decimal PrazoMedio { get; set; }
        public decimal Duration { get; set; }
        public DateTime DataCriacao { get; set; }

        public virtual RiscoPrazoMedio RiscoPrazoMedio {get;set;} = null!;
    }
}
