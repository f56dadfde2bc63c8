/*
 * Maps a token response with snake_case keys: the access token, the token type, an int expires_in
 * and the scope.
 */
using Newtonsoft.Json;

namespace ALROREN.Model.IntegracaoCerc
{
    public class TokenResponseDto
    {
        [JsonProperty("access_token")]
        public string AccessToken { get; set; }

        [JsonProperty("token_type")]
        public string TokenType { get; set; }

        [JsonProperty("expires_in")]
        public int ExpiresIn { get; set; }

        [JsonProperty("scope")]
        public string Scope { get; set; }
    }
}
