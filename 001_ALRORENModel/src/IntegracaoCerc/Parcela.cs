/*
 * Models one installment for JSON exchange. The constructor sets Status to 1 and the optional
 * fields to null, so under default settings a new instance is written with status 1 and null for
 * each optional key. The amounts, the installment number and the due date have fixed types. The
 * optional fields are object and accept any JSON value.
 */
using Newtonsoft.Json;

namespace ALROREN.Model.IntegracaoCerc
{
    public class Parcela
    {
        public Parcela()
        {
            // Status starts at 1 rather than int's default of 0, so any other value must be set
            // after construction.
            Status = 1;
            // Sets the object-typed fields to null explicitly, so every optional key starts out
            // empty.
            IdRegistroParcela = null;
            PrecoCessaoParcela = null;
            JurosParcela = null;
            Correcao = null;
            PercentualIndexador = null;
            Indexacao = null;
            IdStatusAmortizacao = null;
            IdStatusAplicacaojuros = null;
            IndicePrecoPre = null;
            IndicePrecoPos = null;
            JurosAno = null;
            Serie = null;
        }

        [JsonProperty("status")]
        public int Status { get; set; }
     
        [JsonProperty("id_registro_parcela")]
        public object IdRegistroParcela { get; set; }
     
        [JsonProperty("codigo_controle_parcela_contrato_if")]
        public string CodigoControleParcelaContratoIf { get; set; }
     
        [JsonProperty("data_vencimento_parcela")]
        public string DataVencimentoParcela { get; set; }
     
        /// <summary>
        /// Money amounts are decimal, so cents are kept exactly.
        /// </summary>
        [JsonProperty("valor_parcela")]
        public decimal ValorParcela { get; set; }
     
        [JsonProperty("valor_principal_parcela")]
        public decimal ValorPrincipalParcela { get; set; }
     
        /// <summary>
        /// An int, so a missing numero_parcela key leaves it 0 and a JSON null makes reading fail.
        /// </summary>
        [JsonProperty("numero_parcela")]
        public int NumeroParcela { get; set; }
     
        [JsonProperty("preco_cessao_parcela")]
        public object PrecoCessaoParcela { get; set; }
     
        [JsonProperty("juros_parcela")]
        public object JurosParcela { get; set; }
     
        [JsonProperty("correcao")]
        public object Correcao { get; set; }
     
        [JsonProperty("percentual_indexador")]
        public object PercentualIndexador { get; set; }
     
        [JsonProperty("indexacao")]
        public object Indexacao { get; set; }
     
        [JsonProperty("id_status_amortizacao")]
        public object IdStatusAmortizacao { get; set; }
     
        [JsonProperty("id_status_aplicacaojuros")]
        public object IdStatusAplicacaojuros { get; set; }
     
        [JsonProperty("indice_preco_pre")]
        public object IndicePrecoPre { get; set; }
     
        [JsonProperty("indice_preco_pos")]
        public object IndicePrecoPos { get; set; }
     
        [JsonProperty("juros_ano")]
        public object JurosAno { get; set; }
     
        [JsonProperty("serie")]
        public object Serie { get; set; }
    }


}
