/*
 * Operation request: File goes into the JSON body, while System.Text.Json skips Token.
 */
using System.Text.Json.Serialization;

namespace ALROREN.Model.API.Integracao.Id.Request.Operacao
{
    public class CriarOperacaoRequestIdDto
    {
        public string File { get; set; }

        [JsonIgnore]
        public string Token { get; set; }
    }
}
