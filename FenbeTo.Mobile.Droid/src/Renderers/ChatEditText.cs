/*
 * A native text field for the chat editor. It tells the soft keyboard it accepts gif, png and jpeg
 * content and reports committed images through a static ImageSelected event. The assembly
 * attribute maps ChatEditor to ChatBarRenderer, which creates this control and subscribes to the
 * event, so each image is forwarded to the element.
 */
using Android.Content;
using Android.OS;
using Android.Text.Method;
using Android.Views.InputMethods;
using AndroidX.Core.View.InputMethod;
using FenbeTo.DTO.Core;
using FenbeTo.Mobile.Controls;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(ChatEditor), typeof(FenbeTo.Mobile.Droid.Renderers.ChatBarRenderer))]
namespace FenbeTo.Mobile.Droid.Renderers
{
    public class ChatEditText : FormsEditText
    {
        public static string[] supportedTypes = new[] { "image/gif", "image/png", "image/jpeg" };
        /// <summary>
        /// Static, so all ChatEditText instances raise the same event and every subscriber hears
        /// images from any of them.
        /// </summary>
        public static event System.EventHandler<ImageKeyboardArgs> ImageSelected;
        public ChatEditText(Context context) : base(context)
        {
        }

        public override IInputConnection OnCreateInputConnection(EditorInfo outAttrs)
        {
            IInputConnection inputConnection = base.OnCreateInputConnection(outAttrs);
            // The MIME types go into outAttrs before the wrapper is created from them.
            EditorInfoCompat.SetContentMimeTypes(outAttrs, supportedTypes);
            var callback = new InputConnectionListener();
            return InputConnectionCompat.CreateWrapper(inputConnection, outAttrs, callback);
        }

        class InputConnectionListener : Java.Lang.Object, InputConnectionCompat.IOnCommitContentListener
        {
            public bool OnCommitContent(InputContentInfoCompat inputContentInfo, int flags, Bundle opts)
            {
                var supported = false;

                // From API 25, read access granted by the keyboard is requested first, and a
                // failure refuses the content.
                if (Android.OS.Build.VERSION.SdkInt >= BuildVersionCodes.NMr1 && (flags & InputConnectionCompat.InputContentGrantReadUriPermission) != 0)
                {
                    try
                    {
                        inputContentInfo.RequestPermission();
                    }
                    catch (System.Exception exc)
                    {
                        return false;
                    }
                }


                // The first matching type wins, so the event fires at most once per commit.
                foreach (var mime in supportedTypes)
                {
                    if (inputContentInfo.Description.HasMimeType(mime))
                    {
                        supported = true;
                        // Path is decoded: %20 arrives here as a space.
                        ImageSelected?.Invoke(this, new ImageKeyboardArgs
                        {
                            Path = inputContentInfo.ContentUri.Path,
                            Caption = inputContentInfo.Description.Label

                        });
                        break;
                    }
                }

                // Unmatched types, for example image/webp, are reported as not accepted.
                if (!supported)
                {
                    return false;
                }

                return true;
            }
        }
    }
}
