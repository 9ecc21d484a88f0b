using FenbeTo.DTO.Core;
using FenbeTo.Mobile.Helpers;
using Newtonsoft.Json.Linq;
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace FenbeTo.Mobile.Services.Locations
{
    /// <summary>
    /// Place search and place details from the maps web service (not the academy's API, so it has
    /// its own client and no bearer token). Like ApiService, any failure returns null.
    /// </summary>
    public class GoogleMapsService : IGoogleMapsService
    {
        private static readonly HttpClient client = new HttpClient();

        public async Task<GooglePlaceAutoCompleteResult> GetPlaces(string text)
        {
            if (string.IsNullOrWhiteSpace(text))
                return null;
            return await Get($"maps/api/place/autocomplete/json?input={Uri.EscapeDataString(text.Trim())}&key={Keys.GoogleMapsKey}",
                reply => reply.ToObject<GooglePlaceAutoCompleteResult>());
        }

        /// <summary>
        /// Null when the place is unknown: the details reply then has no "result".
        /// </summary>
        public async Task<GooglePlace> GetPlaceDetails(string placeId)
        {
            if (string.IsNullOrWhiteSpace(placeId))
                return null;
            return await Get($"maps/api/place/details/json?placeid={Uri.EscapeDataString(placeId)}&key={Keys.GoogleMapsKey}",
                reply => reply["result"] is JObject ? new GooglePlace(reply) : null);
        }

        private static async Task<T> Get<T>(string pathAndQuery, Func<JObject, T> read) where T : class
        {
            if (Connectivity.NetworkAccess != NetworkAccess.Internet)
                return null;
            try
            {
                HttpResponseMessage response = await client.GetAsync(new Uri(new Uri(Keys.GoogleMapsApi), pathAndQuery));
                if (!response.IsSuccessStatusCode)
                    return null;
                return read(JObject.Parse(await response.Content.ReadAsStringAsync()));
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
