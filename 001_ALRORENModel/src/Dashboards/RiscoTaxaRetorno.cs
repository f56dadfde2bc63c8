/*
 * Declares three shapes. RiscoTaxaRetorno holds gross and net return and a CDI comparison for an
 * IdCarteira at DataBase, each with a Variacao. RiscoTaxaRetornoHistorico holds per-Periodo points
 * that refer back to one RiscoTaxaRetorno. DadosCarteiraLegado is a flat row of fund figures for
 * one DataDados, with no Guid of its own.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace ALROREN.Model.Dashboards
{
    public class RiscoTaxaRetorno: BaseModel
    {
        public Guid Guid { get; set; }
        public int IdCarteira { get; set; }
        public DateTime DataBase { get; set; }
        public decimal RentabilidadeBruta { get; set; }
        public decimal VariacaoRentabilidadeBruta { get; set; }
        public decimal RentabilidadeLiquida { get; set; }
        public decimal VariacaoRentabilidadeLiquida { get; set; }
        public decimal VsBenchmarkCDI { get; set; }
        public decimal VariacaoBenchmark { get; set; }
        public DateTime DataCriacao { get; set; }
    }

    /// <summary>
    /// Carries two int ids, IdCarteiraRec and IdCarteiraLegado, and nothing in the class ties
    /// either one to the IdCarteira of the Risco records. TipoSerie is a plain int whose allowed
    /// values are not defined here.
    /// </summary>
    public class DadosCarteiraLegado : BaseModel
    {
        public int IdCarteiraRec { get; set; }
        public int IdCarteiraLegado { get; set; }
        public DateTime DataDados { get; set; }
        public decimal Patrimonio { get; set; }
        public decimal ValorCota { get; set; }
        public decimal ValorCotaLiquida { get; set; }
        public decimal SaldoCC { get; set; }
        public decimal CPR12Meses { get; set; }
        public decimal Captacao { get; set; }
        public decimal Resgate { get; set; }
        public decimal DespesasUlt30Dias { get; set; }
        public decimal DespesasUlt12Meses { get; set; }
        public int TipoSerie { get; set; }
        public decimal AtivosLiquidos { get; set; }
    }

     /// <summary>
     /// The history renames VsBenchmarkCDI to Benchmark and drops the Variacao fields.
     /// IdRiscoTaxaRetorno is a Guid like RiscoTaxaRetorno.Guid, and the virtual navigation starts
     /// null until it is loaded or assigned.
     /// </summary>
     public class RiscoTaxaRetornoHistorico : BaseModel
    {
        public Guid IdRiscoTaxaRetorno { get; set; }
        public DateTime DataReferencia { get; set; }
        public string Periodo { get; set; } = null!;
        public decimal RentabilidadeBruta { get; set; }
        public decimal RentabilidadeLiquida { get; set; }
        public decimal Benchmark { get; set; }
        public DateTime DataCriacao { get; set; }

        public virtual RiscoTaxaRetorno RiscoTaxaRetorno {get;set;} = null!;
    }
}
