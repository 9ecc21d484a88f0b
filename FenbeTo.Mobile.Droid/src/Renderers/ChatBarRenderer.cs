/*
 * Renders the chat bar as a transparent text field that scrolls inside itself, and turns images
 * committed by a soft keyboard into calls to the ChatEditor element's LoadImage. There are two
 * input-connection listeners: this renderer's and the one inside ChatEditText. Each tells the
 * keyboard it accepts gif, png and jpeg, checks the MIME type of committed content and raises a
 * static ImageSelected event. Because both events are static, every renderer instance that has
 * subscribed receives every image. Dispose must therefore remove the handlers.
 */
using System;
using Android.Content;
using Android.OS;
using Android.Text.Method;
using Android.Views.InputMethods;
using AndroidX.Core.View.InputMethod;
using FenbeTo.Mobile.Droid.Renderers;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using FenbeTo.DTO.Core;
using FenbeTo.Mobile.Controls;
using Android.Graphics;

[assembly: ExportRenderer (typeof (ChatBar), typeof (ChatBarRenderer))]

namespace FenbeTo.Mobile.Droid.Renderers
{
    public class ChatBarRenderer : EditorRenderer
    {
        /// <summary>
        /// The list is handed to the keyboard as the accepted content types, and its order decides
        /// which MIME type is checked first.
        /// </summary>
        public static string[] supportedTypes = new[] { "image/gif", "image/png", "image/jpeg" };
        /// <summary>
        /// Static, so it is shared by all instances and keeps each subscriber referenced until that
        /// subscriber unsubscribes.
        /// </summary>
        public static event EventHandler<ImageKeyboardArgs> ImageSelected;
        public ChatBarRenderer(Context context) : base(context)
        {
        }

        /// <summary>
        /// Replaces the stock text field with ChatEditText, whose own input connection can also
        /// raise image events.
        /// </summary>
        protected override FormsEditText CreateNativeControl() => new ChatEditText(Context);

        /// <summary>
        /// The MIME types are written into outAttrs before the wrapper is built, so content the
        /// keyboard commits reaches InputConnectionListener.OnCommitContent.
        /// </summary>
        public override IInputConnection OnCreateInputConnection(EditorInfo outAttrs)
        {
            var inputConnection = base.OnCreateInputConnection(outAttrs);

            EditorInfoCompat.SetContentMimeTypes(outAttrs, supportedTypes);

            InputConnectionListener callback = new InputConnectionListener();

            return InputConnectionCompat.CreateWrapper(inputConnection, outAttrs, callback);
        }
        
        protected override void OnElementChanged(ElementChangedEventArgs<Editor> e)
        {
            base.OnElementChanged(e);

            // Setup runs only when no earlier element was attached, so the control is not
            // configured twice.
            if (e.OldElement == null)
            {
                var editText = Control;

                editText.OverScrollMode = Android.Views.OverScrollMode.Always;
                editText.ScrollBarStyle = Android.Views.ScrollbarStyles.InsideInset;
                // Keeps parent scroll views from taking over drags, so the text itself can scroll.
                editText.SetOnTouchListener(new DroidTouchListener());
                // On nougat any image can be pasted to the input field,
                ImageSelected -= EditText_ImageSelected;
                // Removing the handler before adding it leaves exactly one subscription from this
                // instance on each static event, even if setup repeats.
                ImageSelected += EditText_ImageSelected;
                ChatEditText.ImageSelected -= EditText_ImageSelected;
                ChatEditText.ImageSelected += EditText_ImageSelected;
                Control.SetBackgroundColor(Android.Graphics.Color.Transparent);
                Control.VerticalScrollBarEnabled = true;
                Control.MovementMethod = ScrollingMovementMethod.Instance;
                Control.ScrollBarStyle = Android.Views.ScrollbarStyles.InsideInset;
                // Gives the keyboard a Done action key.
                Control.ImeOptions = ImeAction.Done;
                // An empty styled-attribute set is enough to initialize the scrollbars, and the
                // TypedArray is recycled right after.
                var ta = Control.Context.Theme.ObtainStyledAttributes(new int[0]);
                InitializeScrollbars(ta);
                ta.Recycle();


            }
        }

        /// <summary>
        /// Unhooks from both static events; otherwise the static delegates would keep the disposed
        /// renderer reachable.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                ImageSelected -= EditText_ImageSelected;
                ChatEditText.ImageSelected -= EditText_ImageSelected;
            }
            base.Dispose(disposing);
        }

        void EditText_ImageSelected(object sender, ImageKeyboardArgs e)
        {
            // Element can be null after detachment, and the image is then ignored.
            if (Element != null)
            {
                // The cast assumes the element is a ChatEditor. It passes the decoded path and the
                // description label as the caption.
                var chatEditor = (ChatEditor)Element;
                chatEditor.LoadImage(e.Path, e.Caption);
            }
        }
        /// <summary>
        /// Holds no reference to a renderer and reaches subscribers only through the static
        /// ImageSelected event.
        /// </summary>
        class InputConnectionListener : Java.Lang.Object, InputConnectionCompat.IOnCommitContentListener
        {
            public bool OnCommitContent(InputContentInfoCompat inputContentInfo, int flags, Bundle opts)
            {
                var supported = false;

                // On API 25 and later, when the keyboard grants temporary read access, the
                // permission is requested before the URI is used; if that throws, the content is
                // refused.
                if (Android.OS.Build.VERSION.SdkInt >= BuildVersionCodes.NMr1 && (flags & InputConnectionCompat.InputContentGrantReadUriPermission) != 0)
                {
                    try
                    {
                        inputContentInfo.RequestPermission();
                    }
                    catch (Exception exc)
                    {
                        return false;
                    }
                }


                // Example: an image/png item fails the gif check, matches png, raises the event
                // once and stops, while an image/webp item matches nothing and leads to false.
                foreach (var mime in supportedTypes)
                {
                    if (inputContentInfo.Description.HasMimeType(mime))
                    {
                        supported = true;
                        // Path is decoded, as ChatEditText's: %20 arrives as a space.
                        ImageSelected?.Invoke(this, new ImageKeyboardArgs
                        {
                            Path = inputContentInfo.ContentUri.Path,
                            Caption = inputContentInfo.Description.Label

                        });
                        break;
                    }
                }

                // Returning false tells the input method that the content was not accepted.
                if (!supported)
                {
                    return false;
                }

                return true;
            }
        }
    }
}
