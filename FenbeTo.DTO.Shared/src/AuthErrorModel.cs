/*
 * Receives an authentication error body, binding the JSON keys error and error_description to its
 * properties.
 */
using Newtonsoft.Json;

namespace FenbeTo.DTO.Shared
{
    public class AuthErrorModel
    {
        [JsonProperty("error")]
        public string ErrorMessage { get; set; }

        [JsonProperty("error_description")]
        public string ErrorDescription { get; set; }
    }
}
