namespace FenbeTo.Mobile.Helpers
{
    /// <summary>
    /// Base addresses and keys the app reads at run time; the chat hub sits under the same host as
    /// the web service.
    /// </summary>
    public static class Keys
    {
        public const string FenbeToApi = "https://academy-api.example/";

        public const string FenbeToChat = "https://academy-api.example/chathub";

        /// <summary>
        /// Base address of the maps web service (place search and details).
        /// </summary>
        public const string GoogleMapsApi = "https://maps-api.example/";

        /// <summary>
        /// Placeholder text, not a usable key; maps calls need a real key here.
        /// </summary>
        public const string GoogleMapsKey = "YOUR_GOOGLE_MAPS_API_KEY";
    }
}
