/*
 * Reply with a Sucesso flag and a Mensagem, under lowercase JSON names.
 */
using Newtonsoft.Json;

namespace ALROREN.Model.Integracao
{
    public class ResponseEnvioCnab500
    {
        [JsonProperty("sucesso")]
        public bool Sucesso { get; set; }

        [JsonProperty("mensagem")]
        public string Mensagem { get; set; }
    }
}
