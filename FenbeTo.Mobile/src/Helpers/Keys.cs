using System;

namespace FenbeTo.Mobile.Helpers
{
    /// <summary>
    /// Base addresses and keys the app reads at run time; the chat hub sits under the same host as
    /// the web service. The setting FENBETO_SERVER (an address such as http://127.0.0.1:5080/), where
    /// given, points every host at that one server.
    /// </summary>
    public static class Keys
    {
        static readonly string Server = Environment.GetEnvironmentVariable("FENBETO_SERVER");

        static string Host(string address) => string.IsNullOrWhiteSpace(Server) ? address : Server.TrimEnd('/') + "/";

        public static readonly string FenbeToApi = Host("https://academy-api.example/");

        public static readonly string FenbeToChat = FenbeToApi + "chathub";

        /// <summary>
        /// Base address of the web service the services call.
        /// </summary>
        public static readonly string CoachingApi = Host("https://coaching-api.example/");

        /// <summary>
        /// Base address of the sign-in server (connect/token).
        /// </summary>
        public static readonly string AuthServer = Host("https://auth.example/");

        /// <summary>
        /// Base address of the maps web service (place search and details).
        /// </summary>
        public static readonly string GoogleMapsApi = Host("https://maps-api.example/");

        /// <summary>
        /// Placeholder text, not a usable key; maps calls need a real key here.
        /// </summary>
        public const string GoogleMapsKey = "YOUR_GOOGLE_MAPS_API_KEY";
    }
}
