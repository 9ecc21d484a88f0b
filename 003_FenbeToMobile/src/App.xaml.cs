using Microsoft.WindowsAzure.Storage;
using Microsoft.WindowsAzure.Storage.Blob;
using Plugin.Multilingual;
using Prism;
using Prism.DryIoc;
using Prism.Ioc;
using Syncfusion.Licensing;
using FenbeTo.Mobile.Abstractions;
using FenbeTo.Mobile.Helpers;
using FenbeTo.Mobile.Resources;
using FenbeTo.Mobile.Services;
using FenbeTo.Mobile.Services.Chat;
using FenbeTo.Mobile.ViewModels;
using FenbeTo.Mobile.Views;
using System;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using FenbeTo.Mobile.Controls;
using FenbeTo.Mobile.Converters;
using MonkeyCache.LiteDB;

namespace FenbeTo.Mobile
{
    public partial class App : PrismApplication
    {

        public App() : this(null) { }

        public App(IPlatformInitializer initializer) : base(initializer) { }


        protected override async void OnInitialized()
        {
            var databaseAccess = Container.Resolve<IDatabaseAccess>() as IDatabaseAccess;
            // Barrel settings must be in place before any cache read or write, so they come first.
            Barrel.ApplicationId = databaseAccess.BarrelApplicationID;
            Barrel.EncryptionKey = "<barrel-encryption-key>";
            SyncfusionLicenseProvider.RegisterLicense("<syncfusion-license-key>");


            InitializeComponent();
            // Set before navigating so the first page loads strings in the device language.
            AppResources.Culture = CrossMultilingual.Current.DeviceCultureInfo;

            // Falls back to "fenbetov2.db3" when the platform gives no file name.
            Settings.DBPath = databaseAccess.GetLocalFilePath(databaseAccess.FileName ?? "fenbetov2.db3");

            await StartLoginFlow().ConfigureAwait(true);
        }

        public static int TabHeight { get; set; }

        async Task StartLoginFlow()
        {
            var authService = Container.Resolve<IAuthService>() as IAuthService;

            //Check if user is logged in and navigate to proper page


            if (authService.IsUserLoggedIn())
            {
                // The leading "/" resets the navigation stack, so Back cannot return to the login
                // page.
                await NavigationService.NavigateAsync("/NavigationPage/MainTabbedPage");
            }
            else
            {
                await NavigationService.NavigateAsync("/LoginPage");
            }
        }

        protected override void OnSleep()
        {
            base.OnSleep();
            Container.Resolve<IChatService>()?.DisconnectFromServerAsync();
        }

        protected override void OnResume()
        {
            base.OnResume();

            var chatService = Container.Resolve<IChatService>();
            // Chat was disconnected in OnSleep, so friends and unread counts are refreshed to
            // catch changes missed while asleep.
            chatService?.ConnectToServerAsync();
            chatService?.RefreshFriendsList();
            chatService?.RefreshConversationUnreadCount();
        }

        protected override void OnStart()
        {
            base.OnStart();
        }
    }
}
