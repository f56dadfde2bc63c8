/*
 * Stores gain and loss results for an IdCarteira at DataBase, each paired with a Variacao field.
 * RiscoGanhoPerdaHistorico keeps dated per-Periodo points that refer back to one RiscoGanhoPerda.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace ALROREN.Model.Dashboards
{
    public class RiscoGanhoPerda: BaseModel
    {
        public Guid Guid { get; set; }
        public int IdCarteira { get; set; }
        public DateTime DataBase { get; set; }
        public decimal ResultadoBruto { get; set; }
        public decimal VariacaoResultadoBruto { get; set; }
        public decimal ResultadoLiquido { get; set; }
        public decimal VariacaoResultadoLiquido { get; set; }
        public decimal PercentualSobrePatrimonio { get; set; }
        public decimal VariacaoPercentualPatrimonio { get; set; }
        public DateTime DataCriacao { get; set; }
    }

     /// <summary>
     /// The history keeps ResultadoBruto, ResultadoLiquido and PercentualPatrimonio but no
     /// variations. IdRiscoGanhoPerda is a Guid like RiscoGanhoPerda.Guid, and the virtual
     /// navigation starts null until it is loaded or assigned.
     /// </summary>
     public class RiscoGanhoPerdaHistorico : BaseModel
    {
        public Guid IdRiscoGanhoPerda { get; set; }
        public DateTime DataReferencia { get; set; }
        public string Periodo { get; set; } = null!;
        public decimal ResultadoBruto { get; set; }
        public decimal ResultadoLiquido { get; set; }
        public decimal PercentualPatrimonio { get; set; }
        public DateTime DataCriacao { get; set; }

        public virtual RiscoGanhoPerda RiscoGanhoPerda {get;set;} = null!;
    }
}
