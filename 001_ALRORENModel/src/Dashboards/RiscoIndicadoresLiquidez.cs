/*
 * Keeps liquidity indicators for an IdCarteira at DataBase, with a Variacao beside each.
 * RiscoIndicadoresLiquidezHistorico rows refer back to one of them by a Guid of the same type as
 * its Guid property.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace ALROREN.Model.Dashboards
{
    public class RiscoIndicadoresLiquidez: BaseModel
    {
        public Guid Guid { get; set; }
        public int IdCarteira { get; set; }
        public DateTime DataBase { get; set; }
        public decimal CaixaPassivosCurtoPrazo { get; set; }
        public decimal VariacaoCaixaPassivos { get; set; }
        public decimal ResgatesCaptacoes30Dias { get; set; }
        public decimal VariacaoResgatesCaptacoes { get; set; }
        /// <summary>
        /// Stored as a decimal, so fractional day counts are allowed.
        /// </summary>
        public decimal TempoMedioConversaoDias { get; set; }
        public decimal VariacaoTempoConversao { get; set; }
        public DateTime DataCriacao { get; set; }
    }

     /// <summary>
     /// History columns drop the Variacao fields and use shorter names, such as CaixaPassivos for
     /// CaixaPassivosCurtoPrazo, so any copy between the two classes must pair the names
     /// explicitly. The virtual navigation starts null until it is loaded or assigned.
     /// </summary>
     public class RiscoIndicadoresLiquidezHistorico : BaseModel
    {
        public Guid IdRiscoIndicadoresLiquidez { get; set; }
        public DateTime DataReferencia { get; set; }
        public string Periodo { get; set; } = null!;
        public decimal CaixaPassivos { get; set; }
        public decimal ResgatesCaptacoes { get; set; }
        public decimal TempoConversao { get; set; }
        public DateTime DataCriacao { get; set; }

        public virtual RiscoIndicadoresLiquidez RiscoIndicadoresLiquidez {get;set;} = null!;
    }
}
