/*
 * Registers the device's FCM token with the notification backend from a background job. Callers
 * queue work through enqueueWork under the fixed JOB_ID. OnHandleWork then initializes Firebase
 * against MainActivity.Instance, reads the current instance token and hands it to
 * SendRegistrationToServer. That method resolves INotificationService from the Prism container,
 * gets a hub registration ID from saved settings or from the service, and submits a
 * DeviceRegistration that pairs the token with that ID. A failure while getting the token is
 * logged at debug level and otherwise ignored.
 */
using System;
using Android.Gms.Tasks;
using AndroidX.Core.App;
using Android.App;
using Android.Content;
using Android.Util;
using Firebase.Iid;
using FenbeTo.DTO.Core;
using FenbeTo.Mobile.Services;
using Java.Lang;
using Prism;

namespace FenbeTo.Mobile.Droid.Platform
{
    [Service(Permission = "android.permission.BIND_JOB_SERVICE", Exported = true)]
    public class FenbeToNotificationManager : JobIntentService
    {

        // mutex object
        static object locker = new object();

        public static int JOB_ID = 1;

        /// <summary>
        /// Every call uses the same JOB_ID, because JobIntentService needs one constant job
        /// identifier for each service class.
        /// </summary>
        public static void enqueueWork(Context context, Intent work)
        {
            EnqueueWork(context, Java.Lang.Class.FromType(typeof(FenbeToNotificationManager)), JOB_ID, work);
        }

        protected override void OnHandleWork(Intent intent)
        {
            try
            {
                Log.Info("RegistrationIntentService", "Calling FirebaseInstanceId.GetToken");
                // The static lock lets only one work item at a time initialize Firebase and read
                // the token.
                lock (locker)
                {
                    Firebase.FirebaseApp.InitializeApp(MainActivity.Instance);

                    // A missing instance or token becomes an empty string, which
                    // SendRegistrationToServer treats as nothing to register.
                    var token = FirebaseInstanceId.Instance?.Token ?? string.Empty;

                    // Only whether a token arrived is logged, not the token itself.
                    Log.Info("RegistrationIntentService", "FCM Registration Token received: " + !string.IsNullOrEmpty(token));

                    SendRegistrationToServer(token);
                }
            }
            catch (System.Exception)
            {
                Log.Debug("RegistrationIntentService", "Failed to get a registration token");
            }
        }

        async void SendRegistrationToServer(string token)
        {
            // Register with Notification Hubs
            if (string.IsNullOrWhiteSpace(token))
                return;

            var notificationService = Prism.PrismApplicationBase.Current.Container.Resolve(typeof(INotificationService)) as INotificationService;

            // A saved PushRegistrationID is reused; a new ID is requested from the service only
            // when the saved one is blank.
            string azurehubid = string.IsNullOrWhiteSpace(Helpers.Settings.PushRegistrationID) ? await notificationService.GetRegistrationID() : Helpers.Settings.PushRegistrationID;

            var sentToken = false;
            if (!string.IsNullOrWhiteSpace(azurehubid))
            {

                var registration = new DeviceRegistration
                {
                    Handle = token,
                    RegistrationId = azurehubid,
                    Platform = "fcm"
                };

                sentToken = await notificationService.CreateUpdateRegistration(registration).ConfigureAwait(false);
            }

            // sentToken holds the service's result and only decides whether the verbose log lines
            // are written.
            if (sentToken)
            {
                Log.Verbose("RegistrationIntentService", "FCM token registered");
                Log.Verbose("RegistrationIntentService", "Azure Hub ID: " + azurehubid);
            }
        }
    }
}
