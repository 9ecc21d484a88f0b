/*
 * Starts the Android app. AndroidInitializer is handed to App, which uses it to register the
 * Android implementations of the shared service interfaces into Prism's container.
 */
using Android.App;
using Android.OS;
using FenbeTo.Mobile.Abstractions;
using FenbeTo.Mobile.Droid.Platform;
using Prism;
using Prism.Ioc;

namespace FenbeTo.Mobile.Droid
{
    /// <summary>
    /// Hosts the app: starts Xamarin.Forms and loads the App with this platform's services.
    /// </summary>
    [Activity(Label = "FenbeTo", Icon = "@drawable/icon")]
    public class MainActivity : global::Xamarin.Forms.Platform.Android.FormsAppCompatActivity
    {
        public static MainActivity Instance { get; private set; }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Stored before Forms.Init and LoadApplication, so the activity is reachable
            // statically while App is being set up.
            Instance = this;
            global::Xamarin.Forms.Forms.Init(this, savedInstanceState);
            LoadApplication(new App(new AndroidInitializer()));
        }
    }

    public class AndroidInitializer : IPlatformInitializer
    {
        public void RegisterTypes(IContainerRegistry containerRegistry)
        {
            containerRegistry.Register<IDatabaseAccess, DatabaseAccess>();
            // A singleton, so every resolve shares one whitelabel service; the other three
            // registrations give a new instance on each resolve.
            containerRegistry.RegisterSingleton<IWhitelabelService, WhitelabelService>();
            containerRegistry.Register<IBaseURL, BaseURL_Android>();
            containerRegistry.Register<IPushNotification, PushNotification>();
        }
    }
}
