/*
 * Token response for the duplicatas endpoints. Besides the access token, its type and the int
 * expires_in, it reads apiProduct, appName and status, which TokenResponseDto lacks.
 */
using Newtonsoft.Json;

namespace ALROREN.Model.IntegracaoCerc.Duplicatas.Token
{
    public class TokenDuplicatasResponseDto
    {
        [JsonProperty("access_token")]
        public string AccessToken { get; set; }

        [JsonProperty("token_type")]
        public string TokenType { get; set; }

        [JsonProperty("expires_in")]
        public int ExpiresIn { get; set; }

        [JsonProperty("apiProduct")]
        public string ApiProduct { get; set; }

        [JsonProperty("appName")]
        public string AppName { get; set; }
        
        [JsonProperty("status")]
        public string Status { get; set; }
    }
}
