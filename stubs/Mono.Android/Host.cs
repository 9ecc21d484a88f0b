// The Android stand-in's side towards the host and the tests: the main thread and its loop, what the screen showed,
// the notification shade, push delivery and activity start.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;

namespace Android.Host
{
    // The device's main (UI) thread: one thread running queued work in order, with a SynchronizationContext so that
    // awaits made on it come back to it. Exceptions that escape a queued item are written out and kept in Errors.
    public static class MainLoop
    {
        static readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();
        static readonly ManualResetEventSlim stopped = new ManualResetEventSlim();
        static readonly List<Exception> errors = new List<Exception>();
        static readonly Thread thread;

        public static SynchronizationContext Context { get; } = new LoopContext();

        static MainLoop()
        {
            thread = new Thread(() =>
            {
                SynchronizationContext.SetSynchronizationContext(Context);
                foreach (var action in queue.GetConsumingEnumerable())
                    Execute(action);
            }) { IsBackground = true, Name = "main" };
            thread.Start();
        }

        public static bool IsMainThread => Thread.CurrentThread == thread;

        public static Exception[] Errors { get { lock (errors) return errors.ToArray(); } }

        public static void Post(Action action) => queue.Add(action);

        public static void PostDelayed(TimeSpan delay, Action action) => Task.Delay(delay).ContinueWith(_ => Post(action));

        // Blocks the caller until Stop() (the launcher's wait).
        public static void Run() => stopped.Wait();

        public static void Stop() => stopped.Set();

        // Blocks the caller (not the main thread) until the condition, checked on the main thread, holds.
        public static bool RunUntil(Func<bool> condition, TimeSpan timeout)
        {
            if (IsMainThread) throw new InvalidOperationException("RunUntil would block the main loop");
            var deadline = DateTime.UtcNow + timeout;
            while (true)
            {
                if (InvokeAsync(condition).GetAwaiter().GetResult()) return true;
                if (DateTime.UtcNow > deadline) return false;
                Thread.Sleep(20);
            }
        }

        public static Task InvokeAsync(Action action) => InvokeAsync(() => { action(); return true; });

        public static Task<T> InvokeAsync<T>(Func<T> func) => InvokeAsync(() => Task.FromResult(func()));

        public static Task InvokeAsync(Func<Task> func) => InvokeAsync(async () => { await func(); return true; });

        public static Task<T> InvokeAsync<T>(Func<Task<T>> func)
        {
            if (IsMainThread)
                return func();
            var done = new TaskCompletionSource<T>(TaskCreationOptions.RunContinuationsAsynchronously);
            Post(async () =>
            {
                try { done.SetResult(await func()); }
                catch (Exception e) { done.SetException(e); }
            });
            return done.Task;
        }

        internal static void Report(Exception e)
        {
            lock (errors) errors.Add(e);
            Console.WriteLine("UNHANDLED EXCEPTION: " + e);
        }

        static void Execute(Action action)
        {
            try { action(); }
            catch (Exception e) { Report(e); }
        }

        sealed class LoopContext : SynchronizationContext
        {
            public override void Post(SendOrPostCallback d, object state) => MainLoop.Post(() => d(state));

            public override void Send(SendOrPostCallback d, object state)
            {
                if (IsMainThread) d(state);
                else InvokeAsync(() => d(state)).GetAwaiter().GetResult();
            }

            public override SynchronizationContext CreateCopy() => this;
        }
    }

    // Work the device runs off the main thread (services, jobs), on the thread pool; what escapes a posted item (or an
    // async void continuation) is written out as on the loop.
    static class Background
    {
        static readonly SynchronizationContext context = new WorkerContext();

        internal static void Post(Action action) => context.Post(_ => action(), null);

        internal static Task Run(Action action)
        {
            var done = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
            context.Post(_ =>
            {
                try { action(); done.SetResult(true); }
                catch (Exception e) { done.SetException(e); }
            }, null);
            return done.Task;
        }

        sealed class WorkerContext : SynchronizationContext
        {
            public override void Post(SendOrPostCallback d, object state) => ThreadPool.QueueUserWorkItem(_ =>
            {
                SetSynchronizationContext(this);
                try { d(state); }
                catch (Exception e) { MainLoop.Report(e); }
            });

            public override SynchronizationContext CreateCopy() => this;
        }
    }

    // The app's private files folder (Android's files dir): where the app's own Path.Combine(GetFolderPath(Personal), f)
    // puts files, i.e. ~/Documents when it exists, else the current directory.
    public static class AppStorage
    {
        public static string Folder
        {
            get
            {
                var personal = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                return personal.Length > 0 ? personal : System.IO.Directory.GetCurrentDirectory();
            }
        }
    }

    static class AppTypes
    {
        // Types of the loaded assemblies built against this stand-in (the app's).
        internal static IEnumerable<Type> All()
        {
            var self = typeof(AppTypes).Assembly.GetName().Name;
            foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (asm.IsDynamic || !asm.GetReferencedAssemblies().Any(n => n.Name == self)) continue;
                Type[] types;
                try { types = asm.GetTypes(); }
                catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
                foreach (var t in types) yield return t;
            }
        }
    }

    public static class Activities
    {
        // Starts the activity that the assembly marks MainLauncher, as the home screen does; returns its type.
        public static Type StartMainLauncher(Assembly app)
        {
            var type = app.GetTypes().Single(t => typeof(App.Activity).IsAssignableFrom(t)
                && t.GetCustomAttribute<App.ActivityAttribute>()?.MainLauncher == true);
            App.Activity.Launch(new Content.Intent(null, type));
            return type;
        }

        // The activities alive, oldest first.
        public static App.Activity[] Stack => App.Activity.Stack;
    }

    public sealed record Dialog(string Kind, string Title, string Message, string[] Buttons, string Answer);

    // Alerts, action sheets and prompts the app shows. One is answered with the next queued answer (the text of the
    // button to press, or the text to type) when it offers a choice, else it is cancelled.
    public static class Dialogs
    {
        static readonly List<Dialog> shown = new List<Dialog>();

        public static ConcurrentQueue<string> Answers { get; } = new ConcurrentQueue<string>();

        public static Dialog[] Shown { get { lock (shown) return shown.ToArray(); } }

        public static void Clear() { lock (shown) shown.Clear(); }

        internal static void Add(Dialog dialog)
        {
            lock (shown) shown.Add(dialog);
            Console.WriteLine($"{dialog.Kind.ToUpperInvariant()}: \"{dialog.Title}\"{(dialog.Message == null ? "" : $" \"{dialog.Message}\"")} [{string.Join(" | ", dialog.Buttons)}] -> {dialog.Answer ?? "(none)"}");
        }
    }

    public sealed record ShownPage(Xamarin.Forms.Page Page, string Type, string Title);

    // Every page that appeared, in order, and what the screen shows now.
    public static class PageLog
    {
        static readonly List<ShownPage> shown = new List<ShownPage>();

        public static ShownPage[] Shown { get { lock (shown) return shown.ToArray(); } }

        // The pages on screen, outermost first (the last is what the user sees); read it on the main loop.
        public static Xamarin.Forms.Page[] Visible => Xamarin.Forms.Platform.Android.HeadlessScreen.Current?.Visible ?? new Xamarin.Forms.Page[0];

        public static Xamarin.Forms.Page Current => Visible.LastOrDefault();

        public static void Clear() { lock (shown) shown.Clear(); }

        internal static void Add(Xamarin.Forms.Page page)
        {
            var entry = new ShownPage(page, page.GetType().Name, page.Title);
            lock (shown) shown.Add(entry);
            Console.WriteLine($"PAGE: {entry.Type} \"{entry.Title}\"");
        }
    }

    // The notification shade: every notification posted, in order.
    public static class Notifications
    {
        static readonly List<App.Notification> posted = new List<App.Notification>();

        public static App.Notification[] Posted { get { lock (posted) return posted.ToArray(); } }

        public static void Clear() { lock (posted) posted.Clear(); }

        internal static void Add(App.Notification n)
        {
            lock (posted) posted.Add(n);
            Console.WriteLine($"NOTIFICATION [{n.ChannelId}] {n.Tag}#{n.Id}: \"{n.Title}\" \"{n.Text}\"");
        }
    }

    // What the push service does for this device.
    public static class Push
    {
        public static string Token => Firebase.Iid.FirebaseInstanceId.Instance.Token;

        // Hands a data message to the app's messaging service, off the main thread; completes when the service returns.
        public static Task DeliverAsync(IDictionary<string, string> data)
        {
            var service = Firebase.Messaging.FirebaseMessagingService.Find()
                ?? throw new InvalidOperationException("No service handles com.google.firebase.MESSAGING_EVENT");
            return Background.Run(() => service.OnMessageReceived(new Firebase.Messaging.RemoteMessage(data)));
        }
    }
}
