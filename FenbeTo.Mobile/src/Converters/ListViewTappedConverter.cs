using System;
using System.Globalization;
using Syncfusion.ListView.XForms;

namespace FenbeTo.Mobile.Converters
{
    /// <summary>
    /// Hands a list command the tapped item instead of the tap's event args.
    /// </summary>
    public class ListViewTappedConverter : OneWayConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            => value is ItemTappedEventArgs args ? args.ItemData : value;
    }
}
