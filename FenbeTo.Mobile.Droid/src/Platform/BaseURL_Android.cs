/*
 * Tells shared Xamarin.Forms code, through the dependency service, that bundled web content loads
 * from the Android asset folder.
 */
using FenbeTo.Mobile.Abstractions;
using FenbeTo.Mobile.Droid.Platform;
using Plugin.Media;

[assembly: Xamarin.Forms.Dependency(typeof(BaseURL_Android))]
namespace FenbeTo.Mobile.Droid.Platform
{
    public class BaseURL_Android : IBaseURL
    {

        public BaseURL_Android()
        {


        }

        public string Get()
        {
            return "file:///android_asset/";
        }
    }
}
