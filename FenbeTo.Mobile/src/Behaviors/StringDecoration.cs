/*
 * Declares an attached bindable property, TextToUpper, whose change callback continues only for a
 * Label that has non-blank text.
 */
using Xamarin.Forms;

namespace FenbeTo.Mobile.Behaviors
{

    public class StringDecoration
    {
        /// <summary>
        /// Its default is an empty string, it binds one way, and each change of value calls
        /// OnTextChanged.
        /// </summary>
        public static readonly BindableProperty ToUpperProperty = BindableProperty.CreateAttached("TextToUpper", typeof(string), typeof(StringDecoration), string.Empty, BindingMode.OneWay, propertyChanged: OnTextChanged);

        public string TextToUpper { get; set; }

        static void OnTextChanged(BindableObject bindable, object oldValue, object newValue)
        {
            // The cast gives null for any bindable that is not a Label, and such objects are
            // ignored.
            var lbl = bindable as Label;

            if (lbl == null)
                return;

            if (string.IsNullOrWhiteSpace(lbl.Text))
                return;
        }
    }
}
