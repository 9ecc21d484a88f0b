// Stand-in for Mono.Android's views, widgets, graphics and input types, and AndroidX input helpers: written from the
// app's renderer code. Nothing draws on this machine; these only carry the values the renderers set.
using System;
using Android.Content;
using Android.OS;

namespace Android.Views
{
    public interface IViewParent : Android.Runtime.IJavaObject
    {
        void RequestDisallowInterceptTouchEvent(bool disallowIntercept);
    }

    public class View : Java.Lang.Object
    {
        IOnTouchListener touchListener;

        public View(Context context) { Context = context; }

        public Context Context { get; }
        public IViewParent Parent { get; internal set; }
        public int Width { get; internal set; }
        public OverScrollMode OverScrollMode { get; set; }
        public ScrollbarStyles ScrollBarStyle { get; set; }
        public bool VerticalScrollBarEnabled { get; set; }
        public Android.Graphics.Color BackgroundColor { get; private set; }

        public void SetOnTouchListener(IOnTouchListener listener) => touchListener = listener;
        public virtual void SetBackgroundColor(Android.Graphics.Color color) => BackgroundColor = color;
        public virtual Android.Views.InputMethods.IInputConnection OnCreateInputConnection(Android.Views.InputMethods.EditorInfo outAttrs) => null;
        protected virtual void DispatchDraw(Android.Graphics.Canvas canvas) { }
        /// <summary>
        /// Empty; Android reads the view's scrollbar attributes from the array here.
        /// </summary>
        protected void InitializeScrollbars(Android.Content.Res.TypedArray a) { }

        public interface IOnTouchListener : Android.Runtime.IJavaObject
        {
            bool OnTouch(View v, MotionEvent e);
        }
    }

    public class ViewGroup : View, IViewParent
    {
        public ViewGroup(Context context) : base(context) { }
        public bool DisallowIntercept { get; private set; }
        /// <summary>
        /// Only records the flag; Android's ViewGroup also passes the request up to its own parent.
        /// </summary>
        public void RequestDisallowInterceptTouchEvent(bool disallowIntercept) => DisallowIntercept = disallowIntercept;
    }

    public class MotionEvent : Java.Lang.Object
    {
        public MotionEventActions Action { get; set; }
        public MotionEventActions ActionMasked => Action & MotionEventActions.Mask;
    }

    public enum MotionEventActions { Down = 0, Up = 1, Move = 2, Cancel = 3, Mask = 0xff }

    public enum OverScrollMode { Always = 0, IfContentScrolls = 1, Never = 2 }

    public enum ScrollbarStyles { InsideOverlay = 0, InsideInset = 0x1000000 }
}

namespace Android.Views.InputMethods
{
    public enum ImeAction { Done = 6 }

    public interface IInputConnection : Android.Runtime.IJavaObject { }

    public class EditorInfo : Java.Lang.Object
    {
        public string[] ContentMimeTypes { get; set; }
    }
}

namespace Android.Text.Method
{
    public interface IMovementMethod : Android.Runtime.IJavaObject { }

    public class ScrollingMovementMethod : Java.Lang.Object, IMovementMethod
    {
        public static IMovementMethod Instance { get; } = new ScrollingMovementMethod();
    }
}

namespace Android.Widget
{
    public class TextView : Android.Views.View
    {
        public TextView(Context context) : base(context) { }
        public Android.Text.Method.IMovementMethod MovementMethod { get; set; }
        public Android.Views.InputMethods.ImeAction ImeOptions { get; set; }
    }

    /// <summary>
    /// Keeps View's null input connection; Android's EditText creates one.
    /// </summary>
    public class EditText : TextView
    {
        public EditText(Context context) : base(context) { }
    }
}

namespace Android.Graphics
{
    public struct Color
    {
        public Color(byte r, byte g, byte b, byte a) { R = r; G = g; B = b; A = a; }
        public byte R { get; }
        public byte G { get; }
        public byte B { get; }
        public byte A { get; }
        public int ToArgb() => A << 24 | R << 16 | G << 8 | B;
        public static explicit operator int(Color color) => color.ToArgb();

        public static Color Red => new Color(255, 0, 0, 255);
        public static Color Orange => new Color(255, 165, 0, 255);
        public static Color Blue => new Color(0, 0, 255, 255);
        public static Color White => new Color(255, 255, 255, 255);
        public static Color Transparent => new Color(0, 0, 0, 0);
    }

    public class Shader : Java.Lang.Object
    {
        public enum TileMode { Clamp, Repeat, Mirror }
    }

    public class LinearGradient : Shader
    {
        /// <summary>
        /// Keeps only the two colours and ignores the coordinates and tile mode, which shape the
        /// gradient on Android.
        /// </summary>
        public LinearGradient(float x0, float y0, float x1, float y1, Color color0, Color color1, TileMode tile)
        {
            Start = color0;
            End = color1;
        }
        public Color Start { get; }
        public Color End { get; }
    }

    public class Paint : Java.Lang.Object
    {
        public bool Dither { get; set; }
        public Shader Shader { get; private set; }
        public Shader SetShader(Shader shader) => Shader = shader;
    }

    public class Canvas : Java.Lang.Object
    {
        /// <summary>
        /// Draws nothing; Android fills the canvas with the paint.
        /// </summary>
        public void DrawPaint(Paint paint) { }
    }
}

namespace AndroidX.Core.View.InputMethod
{
    using Android.Views.InputMethods;

    public static class EditorInfoCompat
    {
        public static void SetContentMimeTypes(EditorInfo editorInfo, string[] contentMimeTypes) => editorInfo.ContentMimeTypes = contentMimeTypes;
    }

    public class InputContentInfoCompat : Java.Lang.Object
    {
        public InputContentInfoCompat(Android.Net.Uri contentUri, ClipDescription description) { ContentUri = contentUri; Description = description; }
        public Android.Net.Uri ContentUri { get; }
        public ClipDescription Description { get; }
        /// <summary>
        /// Grants nothing; the AndroidX call grants temporary read access to the content URI.
        /// </summary>
        public void RequestPermission() { }
    }

    public static class InputConnectionCompat
    {
        public const int InputContentGrantReadUriPermission = 1;

        /// <summary>
        /// Returns the connection unwrapped and ignores the listener; AndroidX wraps it so that
        /// committed content reaches the listener.
        /// </summary>
        public static IInputConnection CreateWrapper(IInputConnection inputConnection, EditorInfo editorInfo, IOnCommitContentListener onCommitContentListener)
            => inputConnection;

        public interface IOnCommitContentListener : Android.Runtime.IJavaObject
        {
            bool OnCommitContent(InputContentInfoCompat inputContentInfo, int flags, Bundle opts);
        }
    }
}
