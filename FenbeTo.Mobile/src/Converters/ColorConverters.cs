using System;
using System.Globalization;
using Xamarin.Forms;

namespace FenbeTo.Mobile.Converters
{
    /// <summary>
    /// Selected tabs, buttons and tiles are yellow, the others gray.
    /// </summary>
    public class BoolSelectedColourConverter : OneWayConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            => AppColor(value is bool b && b ? "YellowColor" : "GrayColor");
    }

    /// <summary>
    /// A score out of 10 on the red-to-green scale.
    /// </summary>
    public class ScoreColorConverter : OneWayConverter
    {
        static readonly string[] Scale = { "GradRedColor", "GradOrangeColor", "GradLightOrangeColor", "GradYellowColor", "GradLightGreenColor", "GradGreenColor" };

        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            double score = value == null ? 0 : System.Convert.ToDouble(value, culture);
            return AppColor(Scale[Math.Clamp((int)(score * Scale.Length / 11), 0, Scale.Length - 1)]);
        }
    }

    /// <summary>
    /// RSVP marks: with parameter "Check" green when attending, with "Cross" red when not
    /// attending; gray otherwise, and both gray while the answer is unknown (null).
    /// </summary>
    public class EventAttendingConverter : OneWayConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is bool attending)
            {
                if (attending && "Check".Equals(parameter))
                    return AppColor("GreenColor");
                if (!attending && "Cross".Equals(parameter))
                    return AppColor("RedColor");
            }
            return AppColor("GrayColor");
        }
    }

    /// <summary>
    /// The Going / Not going buttons of an event, coloured by which attendee list is shown.
    /// </summary>
    public class EventViewAttendingConverter : EventAttendingConverter
    {
    }

    /// <summary>
    /// The run whose number is the parameter is red when it is the chosen result, else black.
    /// </summary>
    public class RunColorConverter : OneWayConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            => AppColor(value != null && parameter != null && System.Convert.ToInt32(value, culture) == System.Convert.ToInt32(parameter, culture)
                ? "RedColor" : "BlackColor");
    }

    /// <summary>
    /// The alert banner is red while there are alerts and invisible otherwise.
    /// </summary>
    public class AlertColorConverter : OneWayConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            => value is int count && count > 0 ? AppColor("RedColor") : Color.Transparent;
    }

    /// <summary>
    /// The alert banner takes no height when there is no alert.
    /// </summary>
    public class AlertHeightConverter : OneWayConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            => value is int count && count > 0 ? 50d : 0d;
    }
}
