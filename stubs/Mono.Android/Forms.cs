// Stand-in for Xamarin.Forms.Platform.Android: Forms.Init installs a headless platform (no renderer runs here),
// LoadApplication starts the app as the activity would. Renderer base classes only carry what the app's renderers set.
using System;
using Android.Content;
using Android.OS;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.Android;

namespace Xamarin.Forms
{
    public static class Forms
    {
        public static bool IsInitialized { get; private set; }

        public static void Init(Context activity, Bundle bundle)
        {
            if (IsInitialized) return;
            Device.PlatformServices = new HeadlessPlatformServices();
            Device.Info = new HeadlessDeviceInfo();
            Device.SetIdiom(TargetIdiom.Phone);
            DependencyService.Register<ISystemResourcesProvider, HeadlessSystemResources>();
            Registrar.RegisterAll(new[] { typeof(ExportRendererAttribute) });
            IsInitialized = true;
        }
    }

    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class ExportRendererAttribute : HandlerAttribute
    {
        public ExportRendererAttribute(Type handler, Type target) : base(handler, target) { }
    }
}

namespace Xamarin.Forms.Platform.Android
{
    public class FormsAppCompatActivity : global::Android.App.Activity
    {
        HeadlessScreen screen;

        protected void LoadApplication(Application application) => screen = HeadlessScreen.Load(application);

        protected override void OnPause() { base.OnPause(); screen?.Sleep(); }

        protected override void OnResume() { base.OnResume(); screen?.Resume(); }

        // Xamarin.Forms takes the back press first (it pops the top page); at the root the activity ends.
        public override void OnBackPressed()
        {
            if (screen?.SendBackButtonPressed() != true) base.OnBackPressed();
        }

        // The user leaves the app (home button) or comes back to it.
        public void SimulateSleep() => global::Android.Host.MainLoop.InvokeAsync(PerformPause).GetAwaiter().GetResult();

        public void SimulateResume() => global::Android.Host.MainLoop.InvokeAsync(PerformResume).GetAwaiter().GetResult();
    }

    public class FormsApplicationActivity : FormsAppCompatActivity { }

    public class ElementChangedEventArgs<TElement> : EventArgs where TElement : Element
    {
        public ElementChangedEventArgs(TElement oldElement, TElement newElement) { OldElement = oldElement; NewElement = newElement; }
        public TElement OldElement { get; }
        public TElement NewElement { get; }
    }

    public class VisualElementRenderer<TElement> : global::Android.Views.ViewGroup where TElement : VisualElement
    {
        public VisualElementRenderer(Context context) : base(context) { }
        /// <summary>
        /// Nothing here sets Element or calls OnElementChanged, so a renderer's Element stays null,
        /// whereas in Xamarin.Forms the platform assigns it and raises OnElementChanged.
        /// </summary>
        public TElement Element { get; private set; }

        protected virtual void OnElementChanged(ElementChangedEventArgs<TElement> e) { }
    }

    public class ViewRenderer<TView, TNativeView> : VisualElementRenderer<TView> where TView : View where TNativeView : global::Android.Views.View
    {
        public ViewRenderer(Context context) : base(context) { }
        public TNativeView Control { get; protected set; }
    }

    public class FormsEditText : global::Android.Widget.EditText
    {
        public FormsEditText(Context context) : base(context) { }
    }

    public class EditorRenderer : ViewRenderer<Editor, FormsEditText>
    {
        public EditorRenderer(Context context) : base(context) { }
        /// <summary>
        /// Nothing in this stub calls CreateNativeControl, so Control stays unset unless a subclass
        /// sets it, while Xamarin.Forms' EditorRenderer calls it when its element is first set.
        /// </summary>
        protected virtual FormsEditText CreateNativeControl() => new FormsEditText(Context);
    }

    public static class ColorExtensions
    {
        public static global::Android.Graphics.Color ToAndroid(this Color color)
        {
            if (color.IsDefault) return global::Android.Graphics.Color.Transparent;
            static byte B(double v) => (byte)Math.Round(v * 255);
            return new global::Android.Graphics.Color(B(color.R), B(color.G), B(color.B), B(color.A));
        }
    }
}
