/*
 * Reply with StatusCode kept as a string, a Descricao and untyped Dados; Newtonsoft fills Dados
 * with JToken objects for JSON objects and arrays.
 */
using Newtonsoft.Json;

namespace ALROREN.Model.Integracao
{
    public class ResponseRecebimentoCnab
    {
        [JsonProperty("statusCode")]
        public string StatusCode { get; set; }

        [JsonProperty("descricao")]
        public string Descricao { get; set; }
        [JsonProperty("dados")]
        public object Dados { get; set; }
    }
}
