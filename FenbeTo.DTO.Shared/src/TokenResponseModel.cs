/*
 * Deserialisation target for a token endpoint response, binding snake_case JSON keys such as
 * access_token and expires_in to PascalCase properties.
 */
using Newtonsoft.Json;

namespace FenbeTo.DTO.Shared
{
    public class TokenResponseModel
    {
        public TokenResponseModel()
        {
        }

        [JsonProperty("access_token")]
        public string AccessToken { get; set; }

        [JsonProperty("token_type")]
        public string TokenType { get; set; }

        [JsonProperty("expires_in")]
        public int ExpiresIn { get; set; }

        [JsonProperty("refresh_token")]
        public string RefreshToken { get; set; }
    }
}
