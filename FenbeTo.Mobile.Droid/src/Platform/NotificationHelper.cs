/*
 * Creates the app's Android notification channels, which notifications must name on Android 8.0
 * and later. Constructing an instance does all the work: the constructor registers one channel
 * group and six channels through the system NotificationManager, which the Manager property
 * fetches on first use. The public ID constants are the names that other code passes to
 * NotificationCompat.Builder, for example the channel choice in
 * MyFirebaseMessagingService.GetChannelID.
 */
using System;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Net;
using Android.OS;
using Android.Provider;

namespace FenbeTo.Mobile.Droid.Platform
{
    public class NotificationHelper : ContextWrapper
    {
        public const string GroupedNotificationChannelID = "GroupedNotificationChannel";
        public const string ChatChannelID = "ChatChannel";
        public const string GroupChatChannelID = "GroupChatChannel";
        public const string EventChannelID = "EventChannel";
        public const string MatchChannelID = "MatchChannel";
        public const string AlertChannelID = "AlertChannel";
        public const string GeneralChannelID = "GeneralChannel";
        NotificationManager manager;

        /// <summary>
        /// Android keeps a channel's importance and behavior once a channel exists under an ID, so
        /// repeating this on every construction only refreshes names. Changed settings apply only
        /// to new IDs or fresh installs.
        /// </summary>
        public NotificationHelper(Context context) : base(context)
        {
            // The chat and group-chat channels are placed in this group, so the system settings
            // list them together.
            var groupChannel = new NotificationChannelGroup(GroupedNotificationChannelID, GetString(Resource.String.high_channel_name));
            Manager.CreateNotificationChannelGroup(groupChannel);

            // Direct chat is High importance and shows its full content on the lock screen
            // (Public); every other channel here uses Private.
            var chatChannel = new NotificationChannel(ChatChannelID, GetString(Resource.String.normal_channel_name), NotificationImportance.High);

            chatChannel.LightColor = (int)global::Android.Graphics.Color.Red;
            chatChannel.LockscreenVisibility = NotificationVisibility.Public;
            chatChannel.ShouldVibrate();
            chatChannel.Group = GroupedNotificationChannelID;
            Manager.CreateNotificationChannel(chatChannel);

            var chatChannelGroup = new NotificationChannel(GroupChatChannelID, GetString(Resource.String.group_channel_name), NotificationImportance.High);

            chatChannelGroup.LightColor = (int)global::Android.Graphics.Color.Orange;
            chatChannelGroup.LockscreenVisibility = NotificationVisibility.Private;
            chatChannelGroup.Group = GroupedNotificationChannelID;
            Manager.CreateNotificationChannel(chatChannelGroup);

            var eventChannel = new NotificationChannel(EventChannelID, GetString(Resource.String.default_channel_name), NotificationImportance.Default);

            eventChannel.LightColor = (int)global::Android.Graphics.Color.Blue;
            eventChannel.LockscreenVisibility = NotificationVisibility.Private;
            Manager.CreateNotificationChannel(eventChannel);

            var matchChannel = new NotificationChannel(MatchChannelID, GetString(Resource.String.match_channel_name), NotificationImportance.High);

            matchChannel.LightColor = (int)global::Android.Graphics.Color.Blue;
            matchChannel.LockscreenVisibility = NotificationVisibility.Private;
            Manager.CreateNotificationChannel(matchChannel);

            // Alert is the only channel at Max importance; MyFirebaseMessagingService sends
            // invoices here.
            var alertChannel = new NotificationChannel(AlertChannelID, GetString(Resource.String.alert_channel_name), NotificationImportance.Max);

            alertChannel.LightColor = (int)global::Android.Graphics.Color.Red;
            alertChannel.LockscreenVisibility = NotificationVisibility.Private;
            Manager.CreateNotificationChannel(alertChannel);

            // General is the fallback channel for types without their own mapping and for unparsed
            // alerts.
            var generalChannel = new NotificationChannel(GeneralChannelID, GetString(Resource.String.general_channel_name), NotificationImportance.Default);

            generalChannel.LightColor = (int)global::Android.Graphics.Color.White;
            generalChannel.LockscreenVisibility = NotificationVisibility.Private;
            Manager.CreateNotificationChannel(generalChannel);

        }

        /// <summary>
        /// Fetched from the wrapped context on first access and cached in manager for the later
        /// channel calls.
        /// </summary>
        NotificationManager Manager
        {
            get
            {
                if (manager == null)
                {

                    manager = (NotificationManager)GetSystemService(Context.NotificationService);

                }
                return manager;
            }
        }
    }
}
