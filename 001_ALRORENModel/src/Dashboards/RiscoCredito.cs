/*
 * Pairs a current RiscoCredito snapshot per IdCarteira and DataBase with RiscoCreditoHistorico
 * rows that each point back to one snapshot.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace ALROREN.Model.Dashboards
{
    public class RiscoCredito: BaseModel
    {
        public Guid Guid { get; set; }
        public int IdCarteira { get; set; }
        public DateTime DataBase { get; set; }
        public decimal TaxaInadimplencia { get; set; }
        public decimal VariacaoInadimplencia { get; set; }
        public decimal ProbabilidadeDefault { get; set; }
        public decimal VariacaoProbabilidadeDefault { get; set; }
        public DateTime DataCriacao { get; set; }
    }

    /// <summary>
    /// IdRiscoCredito is typed Guid to match RiscoCredito.Guid. The virtual RiscoCredito navigation
    /// starts null despite its type until it is loaded or assigned, and being virtual lets
    /// lazy-loading proxies override it if they are in use. Periodo is free text.
    /// </summary>
    public class RiscoCreditoHistorico : BaseModel
    {
        public Guid IdRiscoCredito { get; set; }
        public DateTime DataReferencia { get; set; }
        public string Periodo { get; set; } = null!;
        public decimal TaxaInadimplencia { get; set; }
        public decimal ProbabilidadeDefault { get; set; }
        public DateTime DataCriacao { get; set; }

        public virtual RiscoCredito RiscoCredito {get;set;} = null!;
    }
}
