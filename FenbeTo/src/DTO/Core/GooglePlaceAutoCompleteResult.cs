/*
 * Top-level autocomplete response: the status string plus the predictions array, which stays null
 * when the JSON lacks that key.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace FenbeTo.DTO.Core
{
    public class GooglePlaceAutoCompleteResult
    {
        [JsonProperty("status")]
        public string Status { get; set; }

        [JsonProperty("predictions")]
        public List<GooglePlaceAutoCompletePrediction> AutoCompletePlaces { get; set; }
    }
}
