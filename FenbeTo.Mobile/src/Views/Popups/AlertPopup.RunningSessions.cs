/*
 * Builds the row template for the popup's list of running sessions: each row is a 100-high grid
 * with a round icon, a red warning label, a continue button and a divider line. The button's
 * command is taken from the binding context of `listView`, and its parameter is the row's own
 * item, so a tap passes that session to one shared command. Texts come from the translation
 * extension, and styles and colors come from the page's resources or else the application's.
 */
using FFImageLoading.Forms;
using FFImageLoading.Transformations;
using FenbeTo.Mobile.i18n;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FenbeTo.Mobile.Views.Popups
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AlertPopup : PopupPage
    {
        private DataTemplate CreateSessionRunningTemplate()
        {
            return new DataTemplate(() =>
            {
                var grid = new Grid
                {
                    Padding = new Thickness(5),
                    HeightRequest = 100
                };
                // The 1* and 3* widths split the row one quarter to three quarters; a 400-wide row
                // less 10 of padding gives 97.5 and 292.5.
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(3, GridUnitType.Star) });
                // Row zero takes whatever height the auto-sized button row and the one-unit
                // divider row leave free.
                grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Absolute) });

                var image = new CachedImage
                {
                    WidthRequest = 50,
                    HeightRequest = 50,
                    Aspect = Aspect.AspectFit,
                    Source = "sessions",
                    VerticalOptions = LayoutOptions.Center
                };
                image.Transformations.Add(new CircleTransformation());
                // No row or column is set, so the image sits in row 0, column 0.
                grid.Children.Add(image);

                var label = new Label
                {
                    HorizontalTextAlignment = TextAlignment.Start,
                    Text = Translate("SessionRunning"),
                    TextColor = (Color)FindResource("RedColor"),
                    VerticalTextAlignment = TextAlignment.Center
                };
                Grid.SetColumn(label, 1);
                grid.Children.Add(label);

                var button = new Button
                {
                    HeightRequest = 30,
                    Style = (Style)FindResource("FLRedButton"),
                    Text = Translate("Continue"),
                    HorizontalOptions = LayoutOptions.End
                };
                Grid.SetRow(button, 1);
                Grid.SetColumn(button, 1);
                // A row's binding context is its session item, so the command is read from the
                // list view's context.
                button.SetBinding(Button.CommandProperty, new Binding("BindingContext.OpenRunningSessionCommand", source: listView));
                // The "." path passes the whole item as the parameter.
                button.SetBinding(Button.CommandParameterProperty, new Binding("."));
                grid.Children.Add(button);

                var divider = new BoxView
                {
                    Style = (Style)FindResource("LineDivider")
                };
                Grid.SetRow(divider, 2);
                Grid.SetColumnSpan(divider, 2);
                grid.Children.Add(divider);

                return new ViewCell { View = grid };
            });
        }

        private static string Translate(string key)
        {
            return (string)((IMarkupExtension)new TranslateExtension { Text = key }).ProvideValue(null);
        }

        private object FindResource(string key)
        {
            // A key found in the page's resources wins, and the application dictionary is read
            // only when it is missing there.
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;

            return Application.Current.Resources[key];
        }
    }
}
