/*
 * Describes a creditor party with JSON-mapped properties. Id and DataEndosso are object, so they
 * accept any JSON value. Endossatario is a nullable bool that can hold null as well as true or
 * false.
 */
using Newtonsoft.Json;

namespace ALROREN.Model.IntegracaoCerc
{
    public class Credor
    {
        [JsonProperty("id")]
        public object Id { get; set; }

        [JsonProperty("credor_tipo_pessoa")]
        public int CredorTipoPessoa { get; set; }

        [JsonProperty("credor_numero_documento")]
        public string CredorNumeroDocumento { get; set; }

        [JsonProperty("credor_status")]
        public bool CredorStatus { get; set; }

        [JsonProperty("endossatario")]
        public bool? Endossatario { get; set; }

        [JsonProperty("data_endosso")]
        public object DataEndosso { get; set; }
    }


}
