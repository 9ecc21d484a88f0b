using System;
using FenbeTo.DTO.Core;
using Xamarin.Forms;

namespace FenbeTo.Mobile.Controls
{
    /// <summary>
    /// Editor that also takes images committed by the keyboard (the platform renderer hands them to
    /// LoadImage); the open chat listens on the static ImageAdded.
    /// </summary>
    public class ChatEditor : Editor
    {
        public static event EventHandler<ImageKeyboardArgs> ImageAdded;

        public void LoadImage(string path, string caption)
            => ImageAdded?.Invoke(this, new ImageKeyboardArgs { Path = path, Caption = caption });
    }

    /// <summary>
    /// The chat bar's editor, drawn by its own platform renderer.
    /// </summary>
    public class ChatBar : ChatEditor
    {
    }

    public class ChatButton : Button
    {
    }

    public class CustomEditor : Editor
    {
    }

    /// <summary>
    /// StackLayout that the platform renderer paints with a horizontal gradient.
    /// </summary>
    public class GradientStack : StackLayout
    {
        public Color StartColor { get; set; }
        public Color EndColor { get; set; }
    }
}
