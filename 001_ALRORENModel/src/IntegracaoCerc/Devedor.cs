/*
 * Describes a debtor party with identification and contact fields, each bound to a snake_case JSON
 * key. Contact details are plain strings with no format check, and DevedorStatus is a non-nullable
 * bool that serializes as false when never set.
 */
using Newtonsoft.Json;

namespace ALROREN.Model.IntegracaoCerc
{
    public class Devedor
    {
        /// <summary>
        /// Typed as object, so the id may be any JSON value or null.
        /// </summary>
        [JsonProperty("id")]
        public object Id { get; set; }

        [JsonProperty("devedor_tipo_pessoa")]
        public int DevedorTipoPessoa { get; set; }

        [JsonProperty("devedor_numero_documento")]
        public string DevedorNumeroDocumento { get; set; }

        [JsonProperty("devedor_nome_razao_social")]
        public string DevedorNomeRazaoSocial { get; set; }

        [JsonProperty("devedor_cep")]
        public string DevedorCep { get; set; }

        [JsonProperty("devedor_numero_celular")]
        public string DevedorNumeroCelular { get; set; }

        [JsonProperty("devedor_email")]
        public string DevedorEmail { get; set; }

        [JsonProperty("devedor_status")]
        public bool DevedorStatus { get; set; }
    }


}
