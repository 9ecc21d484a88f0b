/*
 * Registered for every Editor, this renderer makes the native field transparent and lets it scroll
 * vertically inside its own bounds. It also keeps parent containers from intercepting its drags.
 * Its setup matches ChatBarRenderer's, without any image handling.
 */
using Android.Content;
using Android.Text.Method;
using Android.Views.InputMethods;
using FenbeTo.Mobile.Droid.Renderers;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer (typeof (Editor), typeof (CustomEditorRenderer))]

namespace FenbeTo.Mobile.Droid.Renderers
{
    public class CustomEditorRenderer : EditorRenderer
    {
        public CustomEditorRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Editor> e)
        {
            base.OnElementChanged(e);

            // Runs only when no earlier element was attached, so the touch listener and scrollbar
            // setup are applied once.
            if (e.OldElement == null)
            {
                var editText = Control;

                editText.OverScrollMode = Android.Views.OverScrollMode.Always;
                editText.ScrollBarStyle = Android.Views.ScrollbarStyles.InsideInset;
                editText.SetOnTouchListener(new DroidTouchListener());

                Control.SetBackgroundColor(Android.Graphics.Color.Transparent);
                Control.VerticalScrollBarEnabled = true;
                Control.MovementMethod = ScrollingMovementMethod.Instance;
                Control.ScrollBarStyle = Android.Views.ScrollbarStyles.InsideInset;
                Control.ImeOptions = ImeAction.Done;
                // An empty attribute array is enough to initialize the scrollbars, and the
                // TypedArray is then recycled.
                var ta = Control.Context.Theme.ObtainStyledAttributes(new int[0]);
                InitializeScrollbars(ta);
                ta.Recycle();

            }
        }
    }
}
