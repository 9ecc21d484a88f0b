// Stand-in for Mono.Android's Android.App (activities, services, notifications): written from the app's calls.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.Content;
using Android.OS;

namespace Android.App
{
    // Activities live on the main loop: Launch creates the activity named by the intent and runs
    // OnCreate, OnStart and OnResume; the one below pauses and stops, and is finished if NoHistory.
    public class Activity : ContextWrapper
    {
        static readonly List<Activity> stack = new List<Activity>();

        public Intent Intent { get; private set; }
        public bool IsFinishing { get; private set; }

        internal static Activity[] Stack { get { lock (stack) return stack.ToArray(); } }

        protected virtual void OnCreate(Bundle savedInstanceState) { }
        protected virtual void OnStart() { }
        protected virtual void OnResume() { }
        protected virtual void OnPause() { }
        protected virtual void OnStop() { }
        protected virtual void OnDestroy() { }

        internal void PerformPause() { OnPause(); OnStop(); }
        internal void PerformResume() { OnStart(); OnResume(); }

        // The device's back button: by default the activity goes away.
        public virtual void OnBackPressed() { PerformPause(); Finish(); }

        /// <summary>
        /// Only OnDestroy runs here, and the activity below is not resumed, unlike Android, which
        /// pauses and stops a resumed activity before destroying it and then resumes the one below.
        /// </summary>
        public void Finish()
        {
            if (IsFinishing) return;
            IsFinishing = true;
            Android.Host.MainLoop.Post(() =>
            {
                lock (stack) stack.Remove(this);
                OnDestroy();
            });
        }

        /// <summary>
        /// Intent flags are never read here, so ClearTop leaves the activities above the target in
        /// place, unlike Android, which finishes them.
        /// </summary>
        internal static void Launch(Intent intent)
        {
            if (!typeof(Activity).IsAssignableFrom(intent.Component))
                throw new ArgumentException($"{intent.Component} is not an activity");
            Android.Host.MainLoop.Post(() =>
            {
                var below = Stack.LastOrDefault(a => !a.IsFinishing);
                below?.OnPause();
                var activity = (Activity)Activator.CreateInstance(intent.Component);
                activity.Intent = intent;
                lock (stack) stack.Add(activity);
                Console.WriteLine($"ACTIVITY: {intent.Component.Name}");
                activity.OnCreate(null);
                activity.OnStart();
                activity.OnResume();
                if (below == null) return;
                below.OnStop();
                if (below.GetType().GetCustomAttribute<ActivityAttribute>()?.NoHistory == true)
                    below.Finish();
            });
        }
    }

    public class Service : ContextWrapper { }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public string Theme { get; set; }
        public string Icon { get; set; }
        public bool MainLauncher { get; set; }
        public bool NoHistory { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ServiceAttribute : Attribute
    {
        public string Permission { get; set; }
        public bool Exported { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class IntentFilterAttribute : Attribute
    {
        public IntentFilterAttribute(string[] actions) { Actions = actions; }
        public string[] Actions { get; }
    }

    [Flags]
    public enum PendingIntentFlags { UpdateCurrent = 0x8000000 }

    public sealed class PendingIntent : Java.Lang.Object
    {
        PendingIntent(Intent intent) { Intent = intent; }
        public Intent Intent { get; }
        /// <summary>
        /// The context, request code and flags are ignored and a new object is always returned,
        /// unlike Android, which matches existing pending intents by request code and with
        /// UpdateCurrent replaces their extras.
        /// </summary>
        public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, PendingIntentFlags flags) => new PendingIntent(intent);
    }

    public enum NotificationImportance { Default = 3, High = 4, Max = 5 }

    public enum NotificationVisibility { Private = 0, Public = 1 }

    public class NotificationChannelGroup : Java.Lang.Object
    {
        public NotificationChannelGroup(string id, string name) { Id = id; Name = name; }
        public string Id { get; }
        public string Name { get; }
    }

    public class NotificationChannel : Java.Lang.Object
    {
        public NotificationChannel(string id, string name, NotificationImportance importance) { Id = id; Name = name; Importance = importance; }
        public string Id { get; }
        public string Name { get; }
        public NotificationImportance Importance { get; }
        public int LightColor { get; set; }
        public NotificationVisibility LockscreenVisibility { get; set; }
        public string Group { get; set; }
        public bool ShouldVibrate() => false;
    }

    public class Notification : Java.Lang.Object
    {
        internal Notification() { }
        public string ChannelId { get; internal set; }
        public string Group { get; internal set; }
        public int SmallIcon { get; internal set; }
        public string Title { get; internal set; }
        public string Text { get; internal set; }
        public bool AutoCancel { get; internal set; }
        public PendingIntent ContentIntent { get; internal set; }
        public string Tag { get; internal set; }
        public int Id { get; internal set; }
    }

    // The one notification service of the device. Since Android 8 a notification whose channel was
    // never created is not shown.
    public class NotificationManager : Java.Lang.Object
    {
        internal static readonly NotificationManager Instance = new NotificationManager();
        readonly Dictionary<string, NotificationChannel> channels = new Dictionary<string, NotificationChannel>();
        readonly Dictionary<string, NotificationChannelGroup> groups = new Dictionary<string, NotificationChannelGroup>();

        public static NotificationManager FromContext(Context context) => Instance;

        public void CreateNotificationChannelGroup(NotificationChannelGroup group)
        {
            lock (groups) groups[group.Id] = group;
        }

        public void CreateNotificationChannel(NotificationChannel channel)
        {
            lock (channels) channels[channel.Id] = channel;
        }

        public void Notify(string tag, int id, Notification notification)
        {
            bool known;
            lock (channels) known = notification.ChannelId != null && channels.ContainsKey(notification.ChannelId);
            if (!known && Build.VERSION.SdkInt >= BuildVersionCodes.O)
            {
                Console.WriteLine($"NOTIFICATION DROPPED: no channel \"{notification.ChannelId}\" (tag {tag}, id {id})");
                return;
            }
            notification.Tag = tag;
            notification.Id = id;
            Android.Host.Notifications.Add(notification);
        }
    }
}

namespace AndroidX.Core.App
{
    using Android.App;

    public static class NotificationCompat
    {
        public class Builder : Java.Lang.Object
        {
            readonly Notification notification = new Notification();

            public Builder(Context context, string channelId) { notification.ChannelId = channelId; }

            public Builder SetGroup(string groupKey) { notification.Group = groupKey; return this; }
            public Builder SetSmallIcon(int icon) { notification.SmallIcon = icon; return this; }
            public Builder SetContentTitle(string title) { notification.Title = title; return this; }
            public Builder SetContentText(string text) { notification.Text = text; return this; }
            public Builder SetAutoCancel(bool autoCancel) { notification.AutoCancel = autoCancel; return this; }
            public Builder SetContentIntent(PendingIntent intent) { notification.ContentIntent = intent; return this; }

            public Notification Build() => new Notification
            {
                ChannelId = notification.ChannelId, Group = notification.Group, SmallIcon = notification.SmallIcon,
                Title = notification.Title, Text = notification.Text, AutoCancel = notification.AutoCancel,
                ContentIntent = notification.ContentIntent,
            };
        }
    }

    // Work for one service class is handled one item at a time, off the main thread.
    public abstract class JobIntentService : Service
    {
        static readonly Dictionary<Type, JobIntentService> services = new Dictionary<Type, JobIntentService>();

        protected abstract void OnHandleWork(Intent intent);

        /// <summary>
        /// The job id is ignored and one instance per class is kept for the whole process, unlike
        /// AndroidX, which uses the id for JobScheduler and creates and destroys the service around
        /// each run of queued work.
        /// </summary>
        public static void EnqueueWork(Context context, Java.Lang.Class cls, int jobId, Intent work)
        {
            JobIntentService service;
            lock (services)
                if (!services.TryGetValue(cls.Type, out service))
                    services[cls.Type] = service = (JobIntentService)Activator.CreateInstance(cls.Type);
            Android.Host.Background.Post(() => { lock (service) service.OnHandleWork(work); });
        }
    }
}
