using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading.Tasks;
using Android.Host;
using Newtonsoft.Json.Linq;
using Xamarin.Forms;
using Xunit;

namespace FenbeTo.Tests
{
    [CollectionDefinition("app")]
    public class AppCollection : ICollectionFixture<AppHost> { }

    /// <summary>
    /// The server stand-in on a loopback port, and the app started from its launcher activity against it, as the
    /// start script does. One per test run: the app's main loop belongs to the process.
    /// </summary>
    public sealed class AppHost : IDisposable
    {
        static readonly TimeSpan Wait = TimeSpan.FromSeconds(20);
        readonly Process server;
        public string Server { get; }
        public HttpClient Http { get; }

        public AppHost()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            Server = "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            var appData = Path.Combine(Path.GetTempPath(), "fenbeto-tests-" + Guid.NewGuid());
            Environment.SetEnvironmentVariable("FENBETO_SERVER", Server);
            Environment.SetEnvironmentVariable("FENBETO_ONLINE", "1");
            Environment.SetEnvironmentVariable("FENBETO_APPDATA", appData);
            Directory.CreateDirectory(appData);
            Directory.SetCurrentDirectory(appData);

            string build = Path.GetDirectoryName(typeof(AppHost).Assembly.Location);
            string dll = Path.GetFullPath(Path.Combine(build, "../../../../../stubs/FenbeTo.Server/bin",
                new DirectoryInfo(build).Parent.Name, "net10.0/FenbeTo.Server.dll"));
            server = Process.Start(new ProcessStartInfo("dotnet", $"\"{dll}\" --urls {Server}") { RedirectStandardOutput = true, RedirectStandardError = true });
            Http = new HttpClient { BaseAddress = new Uri(Server + "/") };
            var until = DateTime.UtcNow + Wait;
            while (true)
            {
                try { Http.GetAsync("outbox/none").Wait(); break; }
                catch when (DateTime.UtcNow < until) { Task.Delay(200).Wait(); }
            }
        }

        /// <summary>Starts the app as the launcher does and waits for its first page.</summary>
        public Page Launch()
        {
            Close();
            Dialogs.Clear();
            PageLog.Clear();
            var before = Ui(() => Application.Current);
            Activities.StartMainLauncher(typeof(Mobile.Droid.MainActivity).Assembly);
            Assert.True(WaitUntil(() => Application.Current != before && Application.Current.MainPage != null), "the app did not start");
            return WaitForPage<Page>(p => !(p is NavigationPage));
        }

        /// <summary>Forgets every stored value, as a new install would.</summary>
        public void Reset()
        {
            Close();
            // The store's path is kept: the app sets it anew at every start, and work the closed app still has
            // pending must not open a store with no path.
            Ui(() =>
            {
                string store = Mobile.Helpers.Settings.DBPath;
                Xamarin.Essentials.Preferences.Clear();
                Mobile.Helpers.Settings.DBPath = store;
            });
        }

        /// <summary>The running app goes away as when its process ends: it sleeps (chat disconnects), its popups close.</summary>
        void Close()
        {
            Mobile.Droid.MainActivity.Instance?.SimulateSleep();
            Ui(() => Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAllAsync(false));
        }

        public T Ui<T>(Func<T> func) => MainLoop.InvokeAsync(func).GetAwaiter().GetResult();

        public T Ui<T>(Func<Task<T>> func) => MainLoop.InvokeAsync(func).GetAwaiter().GetResult();

        public void Ui(Action action) => MainLoop.InvokeAsync(action).GetAwaiter().GetResult();

        public bool WaitUntil(Func<bool> condition) => MainLoop.RunUntil(condition, Wait);

        public T WaitForPage<T>(Func<T, bool> match = null) where T : Page
        {
            T page = null;
            Assert.True(WaitUntil(() => (page = PageLog.Current as T) != null && (match == null || match(page))),
                $"{typeof(T).Name} did not show; the screen shows {Ui(() => PageLog.Current?.GetType().Name)}");
            return page;
        }

        /// <summary>The views of a page, in the order a reader meets them.</summary>
        public static IEnumerable<Element> Views(Element root)
        {
            foreach (var child in ((IElementController)root).LogicalChildren)
            {
                yield return child;
                foreach (var inner in Views(child))
                    yield return inner;
            }
        }

        public T Find<T>(Page page, Func<T, bool> match = null) where T : Element
            => Ui(() => Views(page).OfType<T>().FirstOrDefault(v => match == null || match(v)))
               ?? throw new Xunit.Sdk.XunitException($"no {typeof(T).Name} on {page.GetType().Name}");

        public void Type(Entry entry, string text) => Ui(() => entry.Text = text);

        public void Tap(Button button) => Ui(() => ((IButtonController)button).SendClicked());

        /// <summary>The device's back button, pressed on the app's activity.</summary>
        public void Back() => Ui(() => Mobile.Droid.MainActivity.Instance.OnBackPressed());

        /// <summary>Signs in through LoginPage as the user does, and waits for the tabs.</summary>
        public TabbedPage SignIn(string userName, string password)
        {
            Reset();
            var login = Launch();
            Type(Find<Entry>(login, e => !e.IsPassword), userName);
            Type(Find<Entry>(login, e => e.IsPassword), password);
            Tap(Find<Button>(login, b => b.Text == Mobile.Resources.AppResources.Login));
            return Tabs();
        }

        /// <summary>The tabbed page on screen, once it shows.</summary>
        public TabbedPage Tabs()
        {
            TabbedPage tabs = null;
            Assert.True(WaitUntil(() => (tabs = PageLog.Visible.OfType<TabbedPage>().FirstOrDefault()) != null),
                $"the tabs did not show; the screen shows {Ui(() => PageLog.Current?.GetType().Name)}");
            return tabs;
        }

        public JToken Get(string path, string token = null) => Call(HttpMethod.Get, path, token);

        /// <summary>A call on the server as the user whose token is given; an object body goes as JSON.</summary>
        public JToken Call(HttpMethod verb, string path, string token = null, object body = null)
        {
            var request = new HttpRequestMessage(verb, path)
            {
                Content = body as HttpContent ?? (body == null ? null : new StringContent(Newtonsoft.Json.JsonConvert.SerializeObject(body), System.Text.Encoding.UTF8, "application/json"))
            };
            if (token != null) request.Headers.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", token);
            var text = Http.SendAsync(request).Result.Content.ReadAsStringAsync().Result;
            return string.IsNullOrEmpty(text) ? null : JToken.Parse(text);
        }

        /// <summary>A bearer token from the sign-in server, or null when it refuses.</summary>
        public string Token(string user, string password) => (string)Call(HttpMethod.Post, "connect/token", null, new FormUrlEncodedContent(new Dictionary<string, string>
            { ["client_id"] = "tests", ["grant_type"] = "password", ["username"] = user, ["password"] = password }))["access_token"];

        public void Dispose()
        {
            try { server.Kill(true); } catch (InvalidOperationException) { }
            Http.Dispose();
        }
    }
}
