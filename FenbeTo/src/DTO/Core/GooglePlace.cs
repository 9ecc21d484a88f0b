/*
 * Builds a place from a parsed JSON response by copying the name, latitude, longitude and
 * formatted address out of its "result" object, and keeps the whole response as Raw text.
 */
using Newtonsoft.Json.Linq;

namespace FenbeTo.DTO.Core
{
    public class GooglePlace
    {
        public string Name { get; set; }

        public double Latitude { get; set; }

        public double Longitude { get; set; }

        public string Raw { get; set; }

        public string FormattedAddress { get; set; }

        public GooglePlace(JObject jsonObject)
        {
            Name = (string)jsonObject["result"]["name"];
            // A missing lat or lng makes the double cast throw, while a missing name or
            // formatted_address only leaves null; a missing "result" object fails on the first
            // lookup.
            Latitude = (double)jsonObject["result"]["geometry"]["location"]["lat"];
            Longitude = (double)jsonObject["result"]["geometry"]["location"]["lng"];
            FormattedAddress = (string)jsonObject["result"]["formatted_address"];
            Raw = jsonObject.ToString();
        }
    }
}
