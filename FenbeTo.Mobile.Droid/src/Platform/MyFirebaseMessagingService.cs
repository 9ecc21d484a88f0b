/*
 * Receives Firebase Cloud Messaging traffic on Android and turns it into system notifications.
 * OnMessageReceived takes the JSON body from the message data. SendNotification parses that body
 * into a NotificationDTO and builds a notification whose channel, group, title, text and tag
 * depend on the notification type. When the body is not valid JSON, it falls back to a plain
 * alert. OnNewToken pushes a refreshed token to the notification backend through the same
 * registration steps that PushNotification and FenbeToNotificationManager use. Each posted
 * notification opens MainActivity when tapped and uses MainActivity.Instance as its context.
 */
using System;
using System.Threading.Tasks;
using Firebase.Messaging;
using FenbeTo.DTO.Core;
using FenbeTo.Mobile.Abstractions;
using FenbeTo.Mobile.Events;
using FenbeTo.Mobile.Helpers;
using Newtonsoft.Json;
using Prism.Events;
using Xamarin.Forms;

namespace FenbeTo.Mobile.Droid.Platform
{
    [Android.App.Service]
    [Android.App.IntentFilter(new[] { "com.google.firebase.MESSAGING_EVENT" })]
    public class MyFirebaseMessagingService : FirebaseMessagingService
    {
        const string TAG = "MyFirebaseMsgService";
        // Hands the body of each message delivered to this service to SendNotification, which
        // decides whether anything is shown.
        public override void OnMessageReceived(RemoteMessage message)
        {
            // Expects the payload under the "message" data key; a message without that key passes
            // no body, so no notification is built.
            message.Data.TryGetValue("message", out var messageBody);
            SendNotification(messageBody);
        }

        // Called when the system determines that the tokens need to be refreshed.
        // This is also called the first time the token is generated,
        // so this is where you retrieve the token.
        public override void OnNewToken(string token)
        {
            // Sends each new or refreshed token through the same registration steps used at
            // startup.
            SendRegistrationToServer(token);
        }

        // Skips blank tokens, then pairs the token with a hub registration ID: the saved
        // Settings.PushRegistrationID when it is not blank, otherwise one fetched from
        // INotificationService.
        async void SendRegistrationToServer(string token)
        {
            // Register with Notification Hubs
            if (string.IsNullOrWhiteSpace(token))
                return;

            var notificationService = Prism.PrismApplicationBase.Current.Container.Resolve(typeof(Mobile.Services.INotificationService)) as Mobile.Services.INotificationService;

            string azurehubid = string.IsNullOrWhiteSpace(Settings.PushRegistrationID) ? await notificationService.GetRegistrationID() : Settings.PushRegistrationID;

            // If no registration ID can be obtained, the token is not sent at all.
            if (!string.IsNullOrWhiteSpace(azurehubid))
            {

                var registration = new DeviceRegistration
                {
                    Handle = token,
                    RegistrationId = azurehubid,
                    Platform = "fcm"
                };

                // The boolean result is not checked here, and ConfigureAwait(false) lets the rest
                // of the method run off the original context.
                await notificationService.CreateUpdateRegistration(registration).ConfigureAwait(false);
            }
        }

        // A blank body posts nothing. A body that fails to parse as NotificationDTO is shown raw
        // through DisplayAlert. A body that parses to null, such as the JSON literal null, also
        // posts nothing.
        void SendNotification(string messageBody)
        {
            string channelID = "";
            NotificationDTO notification = null;
            if (!string.IsNullOrWhiteSpace(messageBody))
            {
                try
                {
                    notification = JsonConvert.DeserializeObject<NotificationDTO>(messageBody);
                }
                catch
                {
                    DisplayAlert(messageBody); return;
                }
            }
            if (notification != null)
            {
                // When the notification is tapped, ClearTop brings an existing MainActivity
                // forward and closes any activities above it.
                var intent = new Android.Content.Intent(this, typeof(MainActivity));
                intent.AddFlags(Android.Content.ActivityFlags.ClearTop);
                // Request code 0 with UpdateCurrent means all these notifications share one
                // PendingIntent, which is updated each time rather than duplicated.
                var pendingIntent = Android.App.PendingIntent
                                          .GetActivity(MainActivity.Instance, 0, intent, Android.App.PendingIntentFlags.UpdateCurrent);
                var manager = Android.App.NotificationManager.FromContext(MainActivity.Instance);
                // The channel comes from GetChannelID, so group and personal chats both land on
                // the chat channel.
                var builder = new AndroidX.Core.App.NotificationCompat.Builder(MainActivity.Instance, GetChannelID(notification.NotType));
                // Each case sets a summary group and a title built from the sender name, then
                // posts with a tag plus notification.MessageID. Android replaces a shown
                // notification that has the same tag and ID, so the distinct tags keep different
                // types from overwriting each other when their IDs match.
                switch (notification.NotType)
                {
                    case NotificationType.NewMessage:
                        // Title example: a group message from Alex in squad Reds reads "Alex @
                        // Reds", while a personal message reads just "Alex".
                        builder.SetGroup("FenbeToChatMessages")
                            .SetSmallIcon(Mobile.Droid.Resource.Drawable.logosmall)
                                  .SetContentTitle(notification.IsGroupMessage ? notification.UserName + " @ " + notification.SquadName : notification.UserName)
                                  .SetAutoCancel(true)
                                  .SetContentIntent(pendingIntent);

                        // Message text is optional; without it only the title shows.
                        if (!string.IsNullOrWhiteSpace(notification.MessageText))
                            builder.SetContentText(notification.MessageText);

                        // Group and personal chats use different tags, so the same MessageID in
                        // each is shown separately.
                        manager.Notify(notification.IsGroupMessage ? "GroupChat" : "PersonalChat", notification.MessageID, builder.Build());
                        break;
                    case NotificationType.NewPost:
                        // Post titles carry the sender name, for example "Alex's post", and posts
                        // go to the event channel.
                        builder.SetGroup("FenbeToNewPost")
                            .SetSmallIcon(Mobile.Droid.Resource.Drawable.logosmall)
                                  .SetContentTitle(notification.UserName + "'s post")
                                  .SetAutoCancel(true)
                                  .SetContentIntent(pendingIntent);

                        if (!string.IsNullOrWhiteSpace(notification.MessageText))
                            builder.SetContentText(notification.MessageText);
                        manager.Notify("NewPost", notification.MessageID, builder.Build());
                        break;
                    // Comments have no channel mapping of their own and fall back to the general
                    // channel.
                    case NotificationType.NewComment:
                        builder.SetGroup("FenbeToComment")
                            .SetSmallIcon(Mobile.Droid.Resource.Drawable.logosmall)
                                  .SetContentTitle(notification.UserName + " comments")
                                  .SetAutoCancel(true)
                                  .SetContentIntent(pendingIntent);

                        if (!string.IsNullOrWhiteSpace(notification.MessageText))
                            builder.SetContentText(notification.MessageText);

                        manager.Notify("NewComment", notification.MessageID, builder.Build());
                        break;
                    // Events share the event channel with posts but use their own group and tag.
                    case NotificationType.NewEvent:
                        builder.SetGroup("FenbeToEvent")
                            .SetSmallIcon(Mobile.Droid.Resource.Drawable.logosmall)
                                  .SetContentTitle(notification.UserName + " added a new event")
                                  .SetContentText(notification.MessageText ?? String.Empty)
                                  .SetAutoCancel(true)
                                  .SetContentIntent(pendingIntent);

                        if (!string.IsNullOrWhiteSpace(notification.MessageText))
                            builder.SetContentText(notification.MessageText);

                        manager.Notify("NewEvent", notification.MessageID, builder.Build());
                        break;
                    // Friend requests and acceptances share the FenbeToFriends group and the
                    // general channel but have separate tags, and neither sets content text.
                    case NotificationType.FriendRequest:
                        builder.SetGroup("FenbeToFriends")
                            .SetContentTitle("Friend Request from " + notification.UserName + " ")
                                  .SetSmallIcon(Mobile.Droid.Resource.Drawable.logosmall)
                                  .SetAutoCancel(true)
                                  .SetContentIntent(pendingIntent);
                        manager.Notify("NewFriend", notification.MessageID, builder.Build());
                        break;
                    case NotificationType.RequestAccepted:
                        builder.SetGroup("FenbeToFriends")
                            .SetContentTitle(notification.UserName + " accepted your request")
                                  .SetSmallIcon(Mobile.Droid.Resource.Drawable.logosmall)
                                  .SetAutoCancel(true)
                                  .SetContentIntent(pendingIntent);
                        manager.Notify("FriendAccept", notification.MessageID, builder.Build());
                        break;
                    // Invoices are the only type sent to the Max-importance alert channel.
                    case NotificationType.Invoice:
                        builder.SetGroup("FenbeToInvoice")
                            .SetContentTitle(notification.UserName + " has a new invoice to pay")
                                  .SetSmallIcon(Mobile.Droid.Resource.Drawable.logosmall)
                                  .SetAutoCancel(true)
                                  .SetContentIntent(pendingIntent);
                        manager.Notify("Invoice", notification.MessageID, builder.Build());
                        break;
                    // Coach and player registrations share one group and use fixed titles, with
                    // the applicant's name in the text; distinct tags keep their IDs apart.
                    case NotificationType.CoachRegistration:
                        builder.SetGroup("FenbeToRegistration")
                            .SetContentTitle("New Coach Registration")
                                  .SetContentText(notification.UserName + " has just registered to be a part of the academy. Please review and accept")
                                  .SetSmallIcon(Mobile.Droid.Resource.Drawable.logosmall)
                                  .SetAutoCancel(true)
                                  .SetContentIntent(pendingIntent);
                        manager.Notify("CoachReg", notification.MessageID, builder.Build());
                        break;
                    case NotificationType.PlayerRegistration:
                        builder.SetGroup("FenbeToRegistration")
                            .SetSmallIcon(Mobile.Droid.Resource.Drawable.logosmall)
                                  .SetContentTitle("New Player Registration")
                                  .SetContentText(notification.UserName + " has just registered to be a part of the academy. Please review and accept")
                                  .SetAutoCancel(true)
                                  .SetContentIntent(pendingIntent);
                        manager.Notify("PlayerReg", notification.MessageID, builder.Build());
                        break;
                    // Types without a case, such as NewMatch, produce no notification even though
                    // GetChannelID maps a channel for NewMatch.
                    default:
                        break;
                }
            }
        }

        // Fallback for bodies that are not valid NotificationDTO JSON: it shows the raw text on
        // the general channel. The fixed tag "General" and ID 1004 mean each new alert replaces
        // the previous one instead of stacking.
        void DisplayAlert(string message)
        {
            var intent = new Android.Content.Intent(this, typeof(MainActivity));
            intent.AddFlags(Android.Content.ActivityFlags.ClearTop);
            var pendingIntent = Android.App.PendingIntent.GetActivity(MainActivity.Instance, 0, intent, Android.App.PendingIntentFlags.UpdateCurrent);
            var builder = new AndroidX.Core.App.NotificationCompat.Builder(MainActivity.Instance, NotificationHelper.GeneralChannelID)
                  .SetContentTitle("New Notification")
                  .SetSmallIcon(Mobile.Droid.Resource.Drawable.logosmall)
                  .SetContentText(message)
                  .SetAutoCancel(true)
                  .SetContentIntent(pendingIntent);
            var manager = Android.App.NotificationManager.FromContext(MainActivity.Instance);
            manager.Notify("General", 1004, builder.Build());
        }

        // Maps a type to a channel ID created by NotificationHelper. Chats go to chat, invoices to
        // alert, posts and events to event, and matches to match; everything else, including
        // comments, friend types and registration types, goes to general.
        private string GetChannelID(NotificationType notificationType)
        {
            switch (notificationType)
            {
                case NotificationType.NewMessage:
                    return NotificationHelper.ChatChannelID;
                case NotificationType.Invoice:
                    return NotificationHelper.AlertChannelID;
                case NotificationType.NewPost:
                case NotificationType.NewEvent:
                    return NotificationHelper.EventChannelID;
                case NotificationType.NewMatch:
                    return NotificationHelper.MatchChannelID;
                default:
                    return NotificationHelper.GeneralChannelID;
            }
        }
    }
}
