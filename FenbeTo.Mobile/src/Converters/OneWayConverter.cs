using System;
using System.Globalization;
using Xamarin.Forms;

namespace FenbeTo.Mobile.Converters
{
    /// <summary>
    /// Base of the display-only converters: bindings that write back through them are refused.
    /// </summary>
    public abstract class OneWayConverter : IValueConverter
    {
        public abstract object Convert(object value, Type targetType, object parameter, CultureInfo culture);

        public virtual object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
            => throw new NotSupportedException(GetType().Name + " converts one way only.");

        /// <summary>
        /// A colour from App.xaml's resources.
        /// </summary>
        protected static Color AppColor(string key)
            => Application.Current != null && Application.Current.Resources.TryGetValue(key, out var value) && value is Color color
                ? color
                : Color.Default;
    }
}
