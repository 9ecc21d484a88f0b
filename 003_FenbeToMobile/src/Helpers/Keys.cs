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
        /// Placeholder text, not a usable key; maps calls need a real key here.
        /// </summary>
        public const string GoogleMapsKey = "YOUR_GOOGLE_MAPS_API_KEY";
    }
}
