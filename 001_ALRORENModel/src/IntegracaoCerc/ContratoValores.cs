/*
 * Holds one credit contract's values as a flat set of properties. Newtonsoft.Json maps each
 * property to a snake_case key through JsonProperty, both when the object is written out and when
 * it is read back. Nothing here validates or converts anything: dates stay strings, money and the
 * interest rate are decimals, and counts and codes are ints.
 */
using Newtonsoft.Json;

namespace ALROREN.Model.IntegracaoCerc
{
    public class ContratoValores
    {
        [JsonProperty("tipo_ativo")]
        public string TipoAtivo { get; set; }
     
        [JsonProperty("identificacao_padronizada_operacao_credito")]
        public string IdentificacaoPadronizadaOperacaoCredito { get; set; }
      
        [JsonProperty("codigo_modalidade_operacao_credito")]
        public int CodigoModalidadeOperacaoCredito { get; set; }
      
        [JsonProperty("codigo_sub")]
        public int CodigoSub { get; set; }
      
        [JsonProperty("codigo_contrato_operacao_credito")]
        public string CodigoContratoOperacaoCredito { get; set; }
      
        /// <summary>
        /// Dates are plain strings that are sent and read exactly as given, and no format is
        /// checked here.
        /// </summary>
        [JsonProperty("data_registro")]
        public string DataRegistro { get; set; }
      
        [JsonProperty("data_transacao")]
        public string DataTransacao { get; set; }
      
        [JsonProperty("data_contrato_sistema_IF")]
        public string DataContratoSistemaIF { get; set; }
      
        /// <summary>
        /// Amounts and the rate are decimal, so values such as cents keep their exact digits
        /// through serialization.
        /// </summary>
        [JsonProperty("valor_total_credito")]
        public decimal ValorTotalCredito { get; set; }
      
        [JsonProperty("valor_liquido_credito")]
        public decimal ValorLiquidoCredito { get; set; }
      
        [JsonProperty("indexacao")]
        public string Indexacao { get; set; }
      
        [JsonProperty("taxa_juros_operacao")]
        public decimal TaxaJurosOperacao { get; set; }
      
        [JsonProperty("quantidade_parcela_contratada")]
        public int QuantidadeParcelaContratada { get; set; }
      
        [JsonProperty("referencia_externa")]
        public string ReferenciaExterna { get; set; }
      
        [JsonProperty("valor_financiado_contrato")]
        public decimal ValorFinanciadoContrato { get; set; }
      
        /// <summary>
        /// Typed as object, so any JSON value fits here, including null. On reading, Newtonsoft
        /// stores a primitive or a JToken in it rather than one fixed type.
        /// </summary>
        [JsonProperty("codigo_contrato_scr")]
        public object CodigoContratoScr { get; set; }
      
        /// <summary>
        /// An int, so a JSON null under this key makes deserialization throw, unlike the
        /// object-typed fields.
        /// </summary>
        [JsonProperty("percentual_indexador")]
        public int PercentualIndexador { get; set; }
      
        [JsonProperty("codigo_moeda")]
        public string CodigoMoeda { get; set; }
      
        /// <summary>
        /// Like CodigoContratoScr, this takes whatever JSON value arrives.
        /// </summary>
        [JsonProperty("natureza_operacao")]
        public object NaturezaOperacao { get; set; }
    }


}
