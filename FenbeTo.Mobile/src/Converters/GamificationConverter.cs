/*
 * Turns a category key into one header property chosen by the converter parameter. The key is read
 * as an int and cast to GamificationCategory, and null stays null. Colours come from the app
 * resources through AppColor, which gives Color.Default for a missing key.
 */
using System;
using System.Globalization;
using FenbeTo.DTO.Core;

namespace FenbeTo.Mobile.Converters
{
    /// <summary>
    /// Group header of a profile category (the key is the GamificationCategoryID); the parameter
    /// asks for its BackgroundColor, HeaderText, HeaderTextColor or HeaderIcon.
    /// </summary>
    public class GamificationConverter : OneWayConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A number with no named member is still cast: 7 gives a gray background, white text,
            // header "7" and icon "7_icon".
            var category = value == null ? (GamificationCategory?)null : (GamificationCategory)System.Convert.ToInt32(value, culture);
            switch (parameter as string)
            {
                case "BackgroundColor":
                    return AppColor(category switch
                    {
                        GamificationCategory.Technical => "BlueColor",
                        GamificationCategory.Physical => "RedColor",
                        GamificationCategory.Psychological => "LemonColor",
                        GamificationCategory.Social => "PurpleColor",
                        _ => "GrayColor",
                    });
                case "HeaderTextColor":
                    return AppColor(category == GamificationCategory.Psychological || category == null ? "BlackColor" : "WhiteColor");
                case "HeaderText":
                    return category?.ToString();
                case "HeaderIcon":
                    // Physical gives "physical_icon".
                    return category == null ? null : category.ToString().ToLowerInvariant() + "_icon";
                // An unknown parameter, or one that is not a string, gives null.
                default:
                    return null;
            }
        }
    }
}
