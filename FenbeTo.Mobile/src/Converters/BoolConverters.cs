using System;
using System.Collections;
using System.Globalization;
using Xamarin.Forms;

namespace FenbeTo.Mobile.Converters
{
    public class NegateBoolConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => !(value is bool b && b);

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => !(value is bool b && b);
    }

    /// <summary>
    /// True for a positive count (unread messages).
    /// </summary>
    public class IntToBoolConverter : OneWayConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            => value != null && System.Convert.ToInt32(value, culture) > 0;
    }

    /// <summary>
    /// True when the text is neither null nor empty.
    /// </summary>
    public class EmptyStringBoolConverter : OneWayConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            => !string.IsNullOrEmpty(value?.ToString());
    }

    /// <summary>
    /// True when the collection holds at least one item.
    /// </summary>
    public class ListHasItemConverter : OneWayConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is ICollection collection)
                return collection.Count > 0;
            return value is IEnumerable items && items.GetEnumerator().MoveNext();
        }
    }
}
