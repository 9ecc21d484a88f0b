using System;
using System.Globalization;
using System.Linq;
using FenbeTo.Mobile.Helpers;
using FenbeTo.Mobile.Resources;
using Humanizer;
using Xamarin.Forms;

namespace FenbeTo.Mobile.Converters
{
    /// <summary>
    /// A UTC time as "3 hours ago".
    /// </summary>
    public class DateTimeAgoConverter : OneWayConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            => value is DateTime date ? DateTimeLocalConverter.AsUtc(date).Humanize(utcDate: true, culture: culture) : null;
    }

    /// <summary>
    /// A UTC time in the device's time zone; stays a DateTime so the binding's StringFormat applies.
    /// </summary>
    public class DateTimeLocalConverter : OneWayConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            => value is DateTime date ? AsUtc(date).ToLocalTime() : value;

        // The server sends UTC times without a zone, so an unspecified kind is read as UTC.
        internal static DateTime AsUtc(DateTime date)
            => date.Kind == DateTimeKind.Local ? date.ToUniversalTime() : DateTime.SpecifyKind(date, DateTimeKind.Utc);
    }

    /// <summary>
    /// The day header of a conversation: "Today", "Yesterday", else the date.
    /// </summary>
    public class ChatDateConverter : OneWayConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is not DateTime day)
                return value?.ToString();
            if (day.Date == DateTime.Today)
                return "Today";
            if (day.Date == DateTime.Today.AddDays(-1))
                return "Yesterday";
            return day.ToString("d MMMM yyyy", culture);
        }
    }

    /// <summary>
    /// Friends list group header: groups (key true) or friends.
    /// </summary>
    public class GroupKeyBoolConverter : OneWayConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            => value is bool isGroup && isGroup ? "Groups" : AppResources.Friends;
    }

    public class StringToUpperConverter : OneWayConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            => value?.ToString().ToUpper(culture);
    }

    /// <summary>
    /// The academy's currency symbol shown beside an amount: Settings.Currency, turned into its
    /// symbol when it is an ISO code ("GBP" gives "£"); the pound sign when none is set.
    /// </summary>
    public class CurrencyConverter : OneWayConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string currency = Settings.Currency;
            if (string.IsNullOrWhiteSpace(currency))
                return AppResources.PoundSign;
            if (currency.Length != 3)
                return currency;
            if (currency != code)
            {
                var region = CultureInfo.GetCultures(CultureTypes.SpecificCultures)
                    .Select(c => new RegionInfo(c.Name))
                    .FirstOrDefault(r => string.Equals(r.ISOCurrencySymbol, currency, StringComparison.OrdinalIgnoreCase));
                symbol = region?.CurrencySymbol ?? currency;
                code = currency;
            }
            return symbol;
        }

        static string code, symbol;
    }

    /// <summary>
    /// int? shown and edited as text: null is an empty text, and text that is not a number is null.
    /// </summary>
    public class NullableIntConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            => value == null ? string.Empty : System.Convert.ToString(value, culture);

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
            => int.TryParse(value as string, NumberStyles.Integer, culture, out int number) ? number : (int?)null;
    }

    /// <summary>
    /// A missing number (a score not yet entered) shows as 0.
    /// </summary>
    public class NullableIntToZeroConverter : OneWayConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            => value ?? 0;
    }
}
