// Stand-in for Plugin.Multilingual (not served here): written from the app's calls.
using System.Globalization;

namespace Plugin.Multilingual
{
    public interface IMultilingual
    {
        CultureInfo DeviceCultureInfo { get; }
    }

    public static class CrossMultilingual
    {
        public static IMultilingual Current { get; } = new Multilingual();

        // The device's culture is this machine's current UI culture (LANG / LC_ALL on Linux).
        class Multilingual : IMultilingual
        {
            public CultureInfo DeviceCultureInfo => CultureInfo.CurrentUICulture;
        }
    }
}
