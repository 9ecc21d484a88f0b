/*
 * Maps one autocomplete prediction from JSON, with JsonProperty attributes binding snake_case keys
 * such as place_id and structured_formatting to the PascalCase properties.
 */
using Newtonsoft.Json;

namespace FenbeTo.DTO.Core
{
    public class GooglePlaceAutoCompletePrediction
    {
        [JsonProperty("description")]
        public string Description { get; set; }

        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("place_id")]
        public string PlaceId { get; set; }

        [JsonProperty("reference")]
        public string Reference { get; set; }

        [JsonProperty("structured_formatting")]
        public StructuredFormatting StructuredFormatting { get; set; }
    }

    /// <summary>
    /// Nested object holding the prediction's main and secondary text; it stays null when the JSON
    /// has no structured_formatting key.
    /// </summary>
    public class StructuredFormatting
    {
        [JsonProperty("main_text")]
        public string MainText { get; set; }

        [JsonProperty("secondary_text")]
        public string SecondaryText { get; set; }
    }
}
