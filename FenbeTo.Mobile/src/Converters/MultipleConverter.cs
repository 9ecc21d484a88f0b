using System;
using System.Collections.Generic;
using System.Globalization;
using Xamarin.Forms;

namespace FenbeTo.Mobile.Converters
{
    /// <summary>
    /// Runs the value through its child converters in the order they are declared (backwards when
    /// converting back), each one's output feeding the next.
    /// </summary>
    [ContentProperty(nameof(Converters))]
    public class MultipleConverter : IValueConverter
    {
        public IList<IValueConverter> Converters { get; } = new List<IValueConverter>();

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            foreach (var converter in Converters)
                value = converter.Convert(value, targetType, parameter, culture);
            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            for (int i = Converters.Count - 1; i >= 0; i--)
                value = Converters[i].ConvertBack(value, targetType, parameter, culture);
            return value;
        }
    }
}
