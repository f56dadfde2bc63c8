/*
 * JSON record for one receivables movement: dates, a CNPJ, an asset code, type codes, quantity,
 * price, financial value and several integer ids, each mapped by Newtonsoft.Json to a key equal to
 * its property name.
 */
using Newtonsoft.Json;
using System;

namespace ALROREN.Model.IntegracaoPAS
{
    public class MovimentoRecebiveisModel
    {
        /// <summary>
        /// Non-nullable DateTime fields become DateTime.MinValue when their key is absent during
        /// deserialization.
        /// </summary>
        [JsonProperty("DataMovimento")]
        public DateTime DataMovimento { get; set; }
        [JsonProperty("Cnpj")]
        public string Cnpj { get; set; }
        [JsonProperty("CodigoAtivo")]
        public string CodigoAtivo { get; set; }
        [JsonProperty("TipoValor")]
        public Int32 TipoValor { get; set; }
        [JsonProperty("TipoMovimento")]
        public string TipoMovimento { get; set; }
        [JsonProperty("Quantidade")]
        public decimal Quantidade { get; set; }
        [JsonProperty("Preco")]
        public decimal Preco { get; set; }
        [JsonProperty("ValorFinanceiro")]
        public decimal ValorFinanceiro { get; set; }
        [JsonProperty("DataLiquidacaoFinanceira")]
        public DateTime DataLiquidacaoFinanceira { get; set; }
        /// <summary>
        /// ContaCorrente and IdCategoriaMovimentacao are nullable and serialize as JSON null when
        /// unset, while the Int32 ids below fall back to 0.
        /// </summary>
        [JsonProperty("ContaCorrente")]
        public Int32? ContaCorrente { get; set; }
        [JsonProperty("IdCategoriaMovimentacao")]
        public Int32? IdCategoriaMovimentacao { get; set; }
        [JsonProperty("IdOutroAtivo")]
        public Int32 IdOutroAtivo { get; set; }
        [JsonProperty("IdClearing")]
        public Int32 IdClearing { get; set; }
    }
}
