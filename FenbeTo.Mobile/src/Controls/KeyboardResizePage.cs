using System;
using Xamarin.Forms;

namespace FenbeTo.Mobile.Controls
{
    /// <summary>
    /// Page that is told when the soft keyboard opens or closes, with the keyboard's height.
    /// </summary>
    public class KeyboardResizePage : ContentPage
    {
        public Action<double> KeyboardShownAction { get; set; }
        public Action<double> KeyboardHiddenAction { get; set; }
    }
}
