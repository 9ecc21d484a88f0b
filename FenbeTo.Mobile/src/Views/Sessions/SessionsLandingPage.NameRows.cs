/*
 * Builds the row template for a list of named items: each row is a 50-unit-high grid with a large,
 * vertically centred label bound to Name and a divider beneath it. The divider's style comes from
 * FindStyle, which checks the page's resources before the application's.
 */
using Xamarin.Forms;

namespace FenbeTo.Mobile.Views.Sessions
{
    public partial class SessionsLandingPage : ContentPage
    {
        private DataTemplate CreateNameItemTemplate()
        {
            // The factory runs for each row the list creates, so every row gets its own controls
            // and repeats the style lookup.
            return new DataTemplate(() =>
            {
                var grid = new Grid
                {
                    Padding = new Thickness(10d, 0d),
                    HeightRequest = 50d,
                    RowSpacing = 0d
                };
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
                // The Auto row is sized by the divider, and the star row gives the label the rest
                // of the height.
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

                var label = new Label
                {
                    FontSize = Device.GetNamedSize(NamedSize.Large, typeof(Label))
                };
                label.SetBinding(Label.TextProperty, "Name");
                label.VerticalTextAlignment = TextAlignment.Center;
                grid.Children.Add(label);

                var divider = new BoxView();
                Grid.SetRow(divider, 1);
                divider.Style = FindStyle("LineDivider");
                grid.Children.Add(divider);

                return grid;
            });
        }

        private Style FindStyle(string key)
        {
            // A page value that isn't a Style returns null rather than falling back to application
            // resources.
            if (Resources != null && Resources.TryGetValue(key, out var pageValue))
            {
                return pageValue as Style;
            }

            if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out var appValue))
            {
                return appValue as Style;
            }

            return null;
        }
    }
}
