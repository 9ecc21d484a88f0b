using System;
using System.Globalization;
using System.IO;
using FenbeTo.DTO.Shared;

namespace FenbeTo.Mobile.Converters
{
    /// <summary>
    /// The black variant of an icon: "name.png" becomes "name_black.png" (also for URLs).
    /// </summary>
    public class BlackImageConverter : OneWayConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var image = value as string;
            if (string.IsNullOrEmpty(image))
                return null;
            string extension = Path.GetExtension(image);
            return image.Substring(0, image.Length - extension.Length) + "_black" + extension;
        }
    }

    /// <summary>
    /// An award's icon when the player holds it (IsSelected), else its placeholder.
    /// </summary>
    public class AwardIconConverter : OneWayConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is not AwardDTO award)
                return null;
            return award.IsSelected ? award.IconV1 ?? award.IconV2 : award.PlaceholderIcon ?? award.IconV1;
        }
    }

    public class MatchEventIconConverter : OneWayConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            => value is EventDTO e && e.IsMatch ? "match_icon" : "event_icon";
    }

    /// <summary>
    /// The events toolbar button offers the view that is not shown: the list while the calendar is.
    /// </summary>
    public class CalendarToggleConverter : OneWayConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            => value is bool b && b ? "list_icon" : "calendar_icon";
    }

    public class SelectedCheckConverter : OneWayConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            => value is bool b && b ? "checked_icon" : "unchecked_icon";
    }

    /// <summary>
    /// The session toolbar button saves while editing, else starts editing.
    /// </summary>
    public class SessionIconStateConverter : OneWayConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            => value is bool b && b ? "save_icon" : "edit_icon";
    }
}
