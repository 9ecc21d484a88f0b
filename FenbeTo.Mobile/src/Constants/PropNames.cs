namespace FenbeTo.Mobile.Constants
{
    /// <summary>
    /// Names of view model properties raised by name.
    /// </summary>
    public static class PropNames
    {
        public const string PlayerList = "PlayerList";
        public const string PlayerCode = "PlayerCode";
        public const string VerifyPlayerCode = "VerifyPlayerCode";
        public const string NewPlayerView = "NewPlayerView";
    }
}
