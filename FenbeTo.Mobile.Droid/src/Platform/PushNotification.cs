/*
 * Starts push registration on Android for shared code that resolves IPushNotification through the
 * Xamarin.Forms dependency service. RegisterPushNotification initializes Firebase, creates the
 * notification channels on Android 8.0 and later, and asks FirebaseInstanceId for the instance ID
 * asynchronously. When that task completes, TokenCompleteListener extracts the token and registers
 * it with the notification backend, reusing a saved hub registration ID or requesting a new one.
 */
using System;
using Android.App;
using Android.Content;
using Android.Gms.Common;
using Android.Gms.Tasks;
using Android.Runtime;
using FenbeTo.Mobile.Abstractions;
using Firebase.Iid;
using FenbeTo.Mobile.Helpers;
using Acr.UserDialogs;
using System.Threading.Tasks;
using FenbeTo.DTO.Core;
using Prism;

[assembly: Xamarin.Forms.Dependency(typeof(FenbeTo.Mobile.Droid.Platform.PushNotification))]
namespace FenbeTo.Mobile.Droid.Platform
{
    public class PushNotification : IPushNotification
    {
        internal class TokenCompleteListener : Java.Lang.Object, IOnCompleteListener
        {
            /// <summary>
            /// Called by Google Play services when the instance-ID task finishes; a failed task or
            /// a blank token is dropped without a retry.
            /// </summary>
            public void OnComplete(Android.Gms.Tasks.Task task)
            {
                if (task.IsSuccessful)
                {
                    // The task result arrives as a Java object and must be cast through JavaCast
                    // before the token can be read.
                    var instanceIdResult = task.Result.JavaCast<IInstanceIdResult>();
                    if (!string.IsNullOrWhiteSpace(instanceIdResult?.Token))
                        SendRegistrationToServer(instanceIdResult.Token);
                }
            }

            async void SendRegistrationToServer(string token)
            {
                // Register with Notification Hubs

                if (string.IsNullOrWhiteSpace(token))
                    return;

                var notificationService = Prism.PrismApplicationBase.Current.Container.Resolve(typeof(Mobile.Services.INotificationService)) as Mobile.Services.INotificationService;

                string azurehubid = string.IsNullOrWhiteSpace(Settings.PushRegistrationID) ? await notificationService.GetRegistrationID() : Settings.PushRegistrationID;

                if (!string.IsNullOrWhiteSpace(azurehubid))
                {

                    var registration = new DeviceRegistration
                    {
                        Handle = token,
                        RegistrationId = azurehubid,
                        Platform = "fcm"
                    };


                    await notificationService.CreateUpdateRegistration(registration).ConfigureAwait(false);
                }
            }

        }

        public void RegisterPushNotification()
        {
            try
            {
                Firebase.FirebaseApp.InitializeApp(MainActivity.Instance);
                // Channels exist only from API 26 (Android O). Constructing NotificationHelper is
                // what creates them, so the instance itself is not kept.
                if (Android.OS.Build.VERSION.SdkInt >= Android.OS.BuildVersionCodes.O)
                {
                    var notificationHelper = new NotificationHelper(MainActivity.Instance);
                }
                FirebaseInstanceId.Instance.GetInstanceId().AddOnCompleteListener(new TokenCompleteListener());
            }
            catch (Exception e)
            {
                // Any startup failure is only written to the console, and the app keeps running
                // without push registration.
                System.Console.WriteLine(e);
            }
        }
    }
}
