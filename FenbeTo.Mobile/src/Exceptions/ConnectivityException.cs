using System;

namespace FenbeTo.Mobile.Exceptions
{
    /// <summary>
    /// Thrown before a web call when the device has no internet access.
    /// </summary>
    public class ConnectivityException : Exception
    {
        public ConnectivityException() : base("No internet access.") { }
    }
}
