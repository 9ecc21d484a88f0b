// The headless Xamarin.Forms platform of the Android stand-in: platform services on the main loop, the screen
// (which pages are shown, modal stack, appearing/disappearing as the device's renderers would cause), and dialogs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms.Internals;
using Loop = Android.Host.MainLoop;

namespace Xamarin.Forms.Platform.Android
{
    sealed class HeadlessPlatformServices : IPlatformServices
    {
        static readonly HttpClient http = new HttpClient();

        public bool IsInvokeRequired => !Loop.IsMainThread;
        /// <summary>
        /// Always Light here, whereas on a device it follows the system's dark theme setting.
        /// </summary>
        public OSAppTheme RequestedTheme => OSAppTheme.Light;
        public string RuntimePlatform => Device.Android;

        public void BeginInvokeOnMainThread(Action action) => Loop.Post(action);

        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            void Tick() { if (callback()) Loop.PostDelayed(interval, Tick); }
            Loop.PostDelayed(interval, Tick);
        }

        public Ticker CreateTicker() => new LoopTicker();

        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

        public string GetHash(string input) => Hex(SHA256.HashData(Encoding.UTF8.GetBytes(input)));

        public string GetMD5Hash(string input) => Hex(MD5.HashData(Encoding.UTF8.GetBytes(input)));

        static string Hex(byte[] bytes) => Convert.ToHexString(bytes).ToLowerInvariant();

        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => size switch
        {
            NamedSize.Micro => 10,
            NamedSize.Small => 12,
            NamedSize.Medium => 18,
            NamedSize.Large => 22,
            NamedSize.Body => 16,
            NamedSize.Header => 96,
            NamedSize.Title => 24,
            NamedSize.Subtitle => 16,
            NamedSize.Caption => 12,
            _ => typeof(Button).IsAssignableFrom(targetElementType) ? 14 : 16,
        };

        public Color GetNamedColor(string name) => Color.Default;

        public async Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken)
        {
            var response = await http.GetAsync(uri, cancellationToken).ConfigureAwait(false);
            return response.IsSuccessStatusCode ? await response.Content.ReadAsStreamAsync(cancellationToken).ConfigureAwait(false) : null;
        }

        public IIsolatedStorageFile GetUserStoreForApplication() => new FolderStorage(Path.Combine(global::Android.Host.AppStorage.Folder, ".isolated"));

        /// <summary>
        /// This only prints the URI, while on Android it starts an activity to view it, so no
        /// browser or other app opens here.
        /// </summary>
        public void OpenUriAction(Uri uri) => Console.WriteLine($"OPEN URI: {uri}");

        public void QuitApplication()
        {
            Console.WriteLine("QUIT");
            Loop.Stop();
        }

        // No native views here: text takes about half its font size per character, on one line where it fits.
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint)
        {
            // Unlike Android, which measures the native view, the size is estimated from the text.
            // Label "Hello" at font 16 gives 5*16*0.55 = 44 wide and 16*1.4 = 22.4 high. 100
            // characters at 16 (880) in a 360 constraint wrap to 3 lines, 360 by 67.2. No text
            // gives 40 wide, and empty text counts as one character.
            var text = (view as Label)?.Text ?? (view as Button)?.Text ?? (view as InputView as Entry)?.Text ?? (view as Editor)?.Text;
            var font = (view as Label)?.FontSize ?? (view as Button)?.FontSize ?? 16;
            var width = text == null ? 40 : Math.Max(1, text.Length) * font * 0.55;
            var lines = double.IsInfinity(widthConstraint) || width <= widthConstraint ? 1 : Math.Ceiling(width / widthConstraint);
            var size = new Size(Math.Min(width, widthConstraint), Math.Min(lines * font * 1.4, heightConstraint));
            return new SizeRequest(size, size);
        }
    }

    sealed class HeadlessDeviceInfo : DeviceInfo
    {
        /// <summary>
        /// These screen metrics are fixed, not read from the display: 1080 by 1920 pixels at a
        /// factor of 3 give 360 by 640 units.
        /// </summary>
        public override Size PixelScreenSize => new Size(1080, 1920);
        public override Size ScaledScreenSize => new Size(360, 640);
        public override double ScalingFactor => 3;
    }

    sealed class HeadlessSystemResources : ISystemResourcesProvider
    {
        public IResourceDictionary GetSystemResources()
        {
            Style LabelStyle(NamedSize size, FontAttributes attributes = FontAttributes.None) => new Style(typeof(Label))
            {
                Setters =
                {
                    new Setter { Property = Label.FontSizeProperty, Value = Device.GetNamedSize(size, typeof(Label)) },
                    new Setter { Property = Label.FontAttributesProperty, Value = attributes },
                },
            };
            return new ResourceDictionary
            {
                [Device.Styles.TitleStyleKey] = LabelStyle(NamedSize.Title, FontAttributes.Bold),
                [Device.Styles.SubtitleStyleKey] = LabelStyle(NamedSize.Subtitle),
                [Device.Styles.BodyStyleKey] = LabelStyle(NamedSize.Body),
                [Device.Styles.CaptionStyleKey] = LabelStyle(NamedSize.Caption),
                [Device.Styles.ListItemTextStyleKey] = LabelStyle(NamedSize.Medium),
                [Device.Styles.ListItemDetailTextStyleKey] = LabelStyle(NamedSize.Small),
            };
        }
    }

    // Animation frames at about 60 a second, on the main loop.
    sealed class LoopTicker : Ticker
    {
        Timer timer;

        protected override void EnableTimer() => timer ??= new Timer(_ => Loop.Post(() => { if (timer != null) SendSignals(16); }), null, 16, 16);

        protected override void DisableTimer()
        {
            timer?.Dispose();
            timer = null;
        }
    }

    sealed class FolderStorage : IIsolatedStorageFile
    {
        readonly string root;
        public FolderStorage(string root) { this.root = root; Directory.CreateDirectory(root); }
        string Full(string path) => Path.Combine(root, path);

        public Task CreateDirectoryAsync(string path) => Task.FromResult(Directory.CreateDirectory(Full(path)));
        public Task<bool> GetDirectoryExistsAsync(string path) => Task.FromResult(Directory.Exists(Full(path)));
        public Task<bool> GetFileExistsAsync(string path) => Task.FromResult(File.Exists(Full(path)));
        public Task<DateTimeOffset> GetLastWriteTimeAsync(string path) => Task.FromResult(new DateTimeOffset(File.GetLastWriteTimeUtc(Full(path))));
        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access) => Task.FromResult<Stream>(File.Open(Full(path), mode, access));
        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share) => Task.FromResult<Stream>(File.Open(Full(path), mode, access, share));
    }

    // What the device's renderers do for the app's pages: every element gets a platform (so page dialogs run), the
    // shown pages (main page or top modal, into navigation, tabbed and master-detail pages) get Appearing, those that
    // leave the screen get Disappearing, and the top-level modal stack lives here.
    sealed class HeadlessScreen : INavigation
    {
        internal static HeadlessScreen Current { get; private set; }
        readonly Application app;
        readonly List<Page> modals = new List<Page>();
        readonly HashSet<Page> watched = new HashSet<Page>();
        bool sleeping;

        internal Page[] Visible { get; private set; } = new Page[0];

        HeadlessScreen(Application app) { this.app = app; }

        internal static HeadlessScreen Load(Application app)
        {
            if (!Forms.IsInitialized) throw new InvalidOperationException("Call Forms.Init() before LoadApplication()");
            Application.Current = app;
            var screen = Current = new HeadlessScreen(app);
            app.NavigationProxy.Inner = screen;
            app.PageAppearing += (s, page) => global::Android.Host.PageLog.Add(page);
            app.DescendantAdded += (s, e) => Enable(e.Element);
            app.PropertyChanged += (s, e) => { if (e.PropertyName == nameof(Application.MainPage)) screen.MainPageChanged(); };
            Enable(app);
            DialogAnswerer.Subscribe(app);
            app.SendStart();
            screen.Refresh();
            return screen;
        }

        static void Enable(Element element)
        {
            if (element is VisualElement visual) visual.IsPlatformEnabled = true;
            foreach (var child in ((IElementController)element).LogicalChildren.ToArray()) Enable(child);
        }

        void MainPageChanged()
        {
            foreach (var modal in modals) modal.Parent = null;
            modals.Clear();
            Enable(app);
            Refresh();
        }

        internal void Sleep()
        {
            if (sleeping) return;
            sleeping = true;
            app.SendSleep();
        }

        internal void Resume()
        {
            if (!sleeping) return;
            sleeping = false;
            app.SendResume();
        }

        // The top modal page (or the main page) is offered the press; a navigation page pops, a modal page closes.
        internal bool SendBackButtonPressed() => (modals.LastOrDefault() ?? app.MainPage)?.SendBackButtonPressed() == true;

        void Refresh()
        {
            var now = new List<Page>();
            void Add(Page page)
            {
                if (page == null) return;
                now.Add(page);
                switch (page)
                {
                    case IPageContainer<Page> container: Add(container.CurrentPage); break;
                    case FlyoutPage flyout: Add(flyout.Flyout); Add(flyout.Detail); break;
                }
            }
            Add(modals.LastOrDefault() ?? app.MainPage);
            var before = Visible;
            Visible = now.ToArray();
            foreach (var page in before.Reverse().Except(now)) page.SendDisappearing();
            foreach (var page in now) page.SendAppearing();
            foreach (var page in watched.Except(now).ToArray()) { page.PropertyChanged -= ContainerChanged; watched.Remove(page); }
            foreach (var page in now.Where(watched.Add)) page.PropertyChanged += ContainerChanged;
        }

        void ContainerChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName is "CurrentPage" or "Detail" or "Flyout") Refresh();
        }

        public IReadOnlyList<Page> ModalStack => modals.ToArray();
        public IReadOnlyList<Page> NavigationStack => new Page[0];

        public Task PushModalAsync(Page page) => PushModalAsync(page, true);

        public Task PushModalAsync(Page page, bool animated)
        {
            // The animated argument is ignored, and the task is already complete when returned,
            // with Appearing already sent, whereas on a device the modal animation runs first.
            modals.Add(page);
            Enable(page);
            Refresh();
            return Task.CompletedTask;
        }

        public Task<Page> PopModalAsync() => PopModalAsync(true);

        public Task<Page> PopModalAsync(bool animated)
        {
            var page = modals.LastOrDefault() ?? throw new InvalidOperationException("No modal page to pop");
            modals.Remove(page);
            Refresh();
            return Task.FromResult(page);
        }

        static Exception NeedsNavigationPage() => new InvalidOperationException("PushAsync is not supported globally on Android, please use a NavigationPage.");
        public void InsertPageBefore(Page page, Page before) => throw NeedsNavigationPage();
        public Task<Page> PopAsync() => throw NeedsNavigationPage();
        public Task<Page> PopAsync(bool animated) => throw NeedsNavigationPage();
        public Task PopToRootAsync() => throw NeedsNavigationPage();
        public Task PopToRootAsync(bool animated) => throw NeedsNavigationPage();
        public Task PushAsync(Page page) => throw NeedsNavigationPage();
        public Task PushAsync(Page page, bool animated) => throw NeedsNavigationPage();
        public void RemovePage(Page page) => throw NeedsNavigationPage();
    }

    // Page.DisplayAlert / DisplayActionSheet / DisplayPromptAsync reach the platform through MessagingCenter.
    static class DialogAnswerer
    {
        static readonly object subscriber = new object();
        static bool subscribed;

        internal static void Subscribe(Application app)
        {
            if (subscribed) return;
            subscribed = true;
            MessagingCenter.Subscribe<Page, AlertArguments>(subscriber, Page.AlertSignalName, (page, a) =>
            {
                var buttons = new[] { a.Accept, a.Cancel }.Where(b => b != null).ToArray();
                // With no Accept button, no queued answer is taken and the alert returns false at
                // once, while on a device it waits for the user's press.
                var answer = a.Accept != null ? Answer(buttons) : null;
                var accepted = answer != null && answer == a.Accept;
                Show("Alert", a.Title, a.Message, buttons, accepted ? a.Accept : a.Cancel);
                a.SetResult(accepted);
            });
            MessagingCenter.Subscribe<Page, ActionSheetArguments>(subscriber, Page.ActionSheetSignalName, (page, a) =>
            {
                var buttons = (a.Buttons ?? Enumerable.Empty<string>()).Append(a.Destruction).Append(a.Cancel).Where(b => b != null).ToArray();
                var answer = Answer(buttons) ?? a.Cancel;
                Show("Action sheet", a.Title, null, buttons, answer);
                a.SetResult(answer);
            });
            MessagingCenter.Subscribe<Page, PromptArguments>(subscriber, Page.PromptSignalName, (page, a) =>
            {
                var buttons = new[] { a.Accept, a.Cancel }.Where(b => b != null).ToArray();
                // Any queued text is taken as typed, with no button matched, and an empty queue
                // gives null, as cancelling does on a device.
                global::Android.Host.Dialogs.Answers.TryDequeue(out var text);
                Show("Prompt", a.Title, a.Message, buttons, text);
                a.SetResult(text);
            });
        }

        // The next queued answer if it names one of the buttons; one that names none cancels the dialog.
        static string Answer(string[] buttons)
        {
            if (!global::Android.Host.Dialogs.Answers.TryDequeue(out var answer)) return null;
            var button = buttons.FirstOrDefault(b => string.Equals(b, answer, StringComparison.OrdinalIgnoreCase));
            if (button == null) Console.WriteLine($"DIALOG: no button \"{answer}\"; cancelled");
            return button;
        }

        static void Show(string kind, string title, string message, string[] buttons, string answer)
            => global::Android.Host.Dialogs.Add(new global::Android.Host.Dialog(kind, title, message, buttons, answer));
    }
}
