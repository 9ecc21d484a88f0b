/*
 * Builds, in code, a list cell with two stacked rows: one for a start time and one for a distance.
 * Each row pairs a fixed caption from the app's localized resources with a right-aligned value
 * label. The value label is bound to a property of the cell's binding context. Row colors are
 * looked up by key in App.Current.Resources, so those keys must be defined before any cell is
 * built.
 */
using FenbeTo.Mobile.Resources;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FenbeTo.Mobile.Views.Home.Templates
{
    public class SprintListViewCell : ViewCell
    {
        public SprintListViewCell()
        {
            var startTimeLabel = new Label
            {
                HorizontalOptions = LayoutOptions.EndAndExpand,
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.End
            };
            // The path is resolved against whatever object the cell receives as its
            // BindingContext, with no converter or string format applied.
            startTimeLabel.SetBinding(Label.TextProperty, "StartTime");
            // The value label uses EndAndExpand, so it takes the leftover width and sits at the
            // right edge, while the caption stays at the start.
            var timeRow = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                BackgroundColor = (Color)App.Current.Resources["WhiteColor"],
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(10, 2),
                HeightRequest = 50,

                Children =
                {
                    new Label
                    {
                        HorizontalOptions = LayoutOptions.Start,
                        VerticalOptions = LayoutOptions.Center,
                        Text=AppResources.Time,
                      
                    },
                    startTimeLabel
                }
            };
            var distanceLabel = new Label
            {
                HorizontalOptions = LayoutOptions.EndAndExpand,
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.End
            };
            // Same binding pattern as the time row, on the "DistanceM" property.
            distanceLabel.SetBinding(Label.TextProperty, "DistanceM");
            var distanceRow = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                BackgroundColor = (Color)App.Current.Resources["GrayColor"],
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(10, 2),
                HeightRequest = 50,

                Children =
                {
                    new Label
                    {
                        HorizontalOptions = LayoutOptions.Start,
                        VerticalOptions = LayoutOptions.Center,
                        Text=AppResources.DistanceM,
                      
                    },
                    distanceLabel
                }
            };
            // Spacing 0 keeps the rows flush, so their backgrounds touch, and the two 50-unit rows
            // ask for about 100 units of height.
            var stackLayout = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                BackgroundColor = (Color)App.Current.Resources["WhiteColor"],
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Spacing = 0,
                Children =
                {
                   timeRow,
                   distanceRow
                }
            };
            // The ViewCell renders whatever is assigned to View.
            View = stackLayout;
        }
    }
}
