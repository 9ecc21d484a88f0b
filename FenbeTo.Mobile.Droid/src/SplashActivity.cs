/*
 * A launcher activity shown with the splash theme that immediately starts MainActivity. NoHistory
 * keeps it out of the back stack, so Back does not return to it.
 */
using Android.App;
using Android.Content;
using Android.OS;

namespace FenbeTo.Mobile.Droid
{
    [Activity(Label = "FenbeTo", Theme = "@style/Theme.Splash", Icon = "@drawable/icon", MainLauncher = true, NoHistory = true)]
    public class SplashActivity : Activity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            this.StartActivity(typeof(MainActivity));
        }
    }
}
