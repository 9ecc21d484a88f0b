// Stand-in for Firebase messaging/instance id and Play services tasks as the app calls them. The device token is made
// once per app data folder; messages reach the app's messaging service through Android.Host.Push, as the push
// service would deliver them, and once Firebase starts, so do those that the server's outbox holds for the token.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Android.Content;

namespace Firebase
{
    public class FirebaseApp : Java.Lang.Object
    {
        static FirebaseApp instance;

        public static FirebaseApp InitializeApp(Context context)
        {
            lock (typeof(FirebaseApp))
            {
                if (instance == null) System.Threading.Tasks.Task.Run(Firebase.Messaging.Delivery.Run);
                return instance ??= new FirebaseApp();
            }
        }
    }
}

namespace Firebase.Iid
{
    public interface IInstanceIdResult : Android.Runtime.IJavaObject
    {
        string Id { get; }
        string Token { get; }
    }

    public class FirebaseInstanceId : Java.Lang.Object
    {
        static readonly object gate = new object();
        public static FirebaseInstanceId Instance { get; } = new FirebaseInstanceId();

        static string TokenFile => Path.Combine(Android.Host.AppStorage.Folder, ".fcm_token");

        public string Token
        {
            get
            {
                bool created = false;
                string token;
                lock (gate)
                {
                    token = File.Exists(TokenFile) ? File.ReadAllText(TokenFile).Trim() : null;
                    if (string.IsNullOrEmpty(token))
                    {
                        // The token is a 64-character lowercase hex string from 32 random bytes,
                        // made on this machine and kept in the app folder, whereas Firebase gets
                        // its tokens from its servers.
                        token = Convert.ToHexString(System.Security.Cryptography.RandomNumberGenerator.GetBytes(32)).ToLowerInvariant();
                        Directory.CreateDirectory(Path.GetDirectoryName(TokenFile));
                        File.WriteAllText(TokenFile, token);
                        created = true;
                    }
                }
                if (created)
                    Firebase.Messaging.FirebaseMessagingService.SendNewToken(token);
                return token;
            }
        }

        /// <summary>
        /// The task is already complete and successful when returned, while in Play services it may
        /// still be running or may fail.
        /// </summary>
        public Android.Gms.Tasks.Task GetInstanceId() => Android.Gms.Tasks.Task.FromResult(new Result(Token));

        sealed class Result : Java.Lang.Object, IInstanceIdResult
        {
            public Result(string token) { Token = token; }
            public string Id => Token.Substring(0, 11);
            public string Token { get; }
        }
    }
}

namespace Firebase.Messaging
{
    public class RemoteMessage : Java.Lang.Object
    {
        public RemoteMessage(IDictionary<string, string> data) { Data = new Dictionary<string, string>(data); }
        public IDictionary<string, string> Data { get; }
    }

    // The push service's side: once Firebase starts, the messages the server's push sender holds for this device's
    // token (FENBETO_SERVER/outbox?handle=token) reach the app's messaging service, in order and each once.
    static class Delivery
    {
        internal static async System.Threading.Tasks.Task Run()
        {
            var server = Environment.GetEnvironmentVariable("FENBETO_SERVER");
            if (string.IsNullOrEmpty(server)) return;
            using var http = new System.Net.Http.HttpClient { BaseAddress = new Uri(server.TrimEnd('/') + "/") };
            int last = 0;
            while (true)
            {
                System.Text.Json.JsonElement[] items = null;
                try { items = System.Text.Json.JsonDocument.Parse(await http.GetStringAsync("outbox?handle=" + Uri.EscapeDataString(Iid.FirebaseInstanceId.Instance.Token))).RootElement.EnumerateArray().ToArray(); }
                catch (Exception) { }
                foreach (var item in items?.Where(i => i.GetProperty("id").GetInt32() > last) ?? Enumerable.Empty<System.Text.Json.JsonElement>())
                {
                    last = item.GetProperty("id").GetInt32();
                    try { await Android.Host.Push.DeliverAsync(item.GetProperty("data").EnumerateObject().ToDictionary(p => p.Name, p => p.Value.GetString())); }
                    catch (Exception e) { Console.WriteLine("PUSH NOT HANDLED: " + e.Message); }
                }
                await System.Threading.Tasks.Task.Delay(500);
            }
        }
    }

    // The app's messaging service is the subclass that declares the MESSAGING_EVENT intent filter.
    public class FirebaseMessagingService : Android.App.Service
    {
        const string MessagingEvent = "com.google.firebase.MESSAGING_EVENT";
        static FirebaseMessagingService service;

        public virtual void OnMessageReceived(RemoteMessage message) { }
        public virtual void OnNewToken(string token) { }

        internal static FirebaseMessagingService Find()
        {
            lock (typeof(FirebaseMessagingService))
            {
                if (service != null) return service;
                var type = Android.Host.AppTypes.All().FirstOrDefault(t => typeof(FirebaseMessagingService).IsAssignableFrom(t) && !t.IsAbstract
                    && t.GetCustomAttributes<Android.App.IntentFilterAttribute>().Any(f => f.Actions.Contains(MessagingEvent)));
                // One instance, made with the parameterless constructor and never given OnCreate,
                // serves every later message and token, while Android creates the service and
                // calls OnCreate before any callback.
                return service = type == null ? null : (FirebaseMessagingService)Activator.CreateInstance(type);
            }
        }

        internal static void SendNewToken(string token)
        {
            var target = Find();
            if (target != null)
                Android.Host.Background.Post(() => target.OnNewToken(token));
        }
    }
}

namespace Android.Gms.Tasks
{
    public interface IOnCompleteListener : Android.Runtime.IJavaObject
    {
        void OnComplete(Task task);
    }

    // A finished task: listeners are called on the main thread, as Play services does.
    public class Task : Java.Lang.Object
    {
        Task() { }
        public bool IsSuccessful { get; private set; }
        public Java.Lang.Object Result { get; private set; }

        internal static Task FromResult(Java.Lang.Object result) => new Task { IsSuccessful = true, Result = result };

        public Task AddOnCompleteListener(IOnCompleteListener listener)
        {
            Android.Host.MainLoop.Post(() => listener.OnComplete(this));
            return this;
        }
    }
}

namespace Android.Gms.Common
{
    static class GooglePlayServicesUtil { }
}
