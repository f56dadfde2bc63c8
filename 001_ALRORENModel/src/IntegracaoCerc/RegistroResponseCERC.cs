/*
 * Holds the two shapes a registration response can take. One is an error body with a list of
 * mensagem and detalhe pairs. The other is a success body under data, with the registration id,
 * the standardized operation identifier and the installments as recorded. The two root types share
 * no base, so each body is read into its own type.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace ALROREN.Model.IntegracaoCerc
{
    public class RegistroResponseErroCercDto
    {
        [JsonProperty("errors")]
        public List<RegistroResponseErrosCerc> Erros { get; set; }

    }

    public class RegistroResponseErrosCerc
    {
        [JsonProperty("mensagem")]
        public string Mensagem { get; set; }

        [JsonProperty("detalhe")]
        public string Detalhe { get; set; }
    }


    public class RegistroResponseCercDto
    {
        [JsonProperty("data")]
        public RegistroResponseCercDtoData Data { get; set; }
    }

    public class RegistroResponseCercDtoData
    {
        [JsonProperty("status")]
        public string Status { get; set; }

        /// <summary>
        /// An int, so a missing id_registro reads as 0 and a JSON null makes deserialization throw.
        /// </summary>
        [JsonProperty("id_registro")]
        public int IdRegistro { get; set; }

        [JsonProperty("identificacao_padronizada_operacao_credito")]
        public string IdentificacaoPadronizadaOperacaoCredito { get; set; }

        [JsonProperty("parcelas")]
        public List<RegistroResponseCerParcelaDto> Parcelas { get; set; }
    }

    public class RegistroResponseCerParcelaDto
    {
        [JsonProperty("id_parcela")]
        public int IdParcela { get; set; }

        [JsonProperty("numero_parcela")]
        public int NumeroParcela { get; set; }

        [JsonProperty("data_vencimento_parcela")]
        public string DataVencimentoParcela { get; set; }

        [JsonProperty("valor_parcela")]
        public decimal ValorParcela { get; set; }

        [JsonProperty("status")]
        public string Status { get; set; }

        [JsonProperty("codigo_controle_parcela_contrato_if")]
        public string CodigoControleParcelaContratoIf { get; set; }

        /// <summary>
        /// A non-nullable decimal here, while Parcela keeps this value as object, so a JSON null
        /// under this key will not deserialize.
        /// </summary>
        [JsonProperty("preco_cessao_parcela")]
        public decimal PrecoCessaoParcela { get; set; }
    }


}
