/*
 * Builds the row template for a list of alert items: each row shows a circular icon, a message
 * formatted with the item's recipient first name, a fill button and a divider. Text bindings read
 * from each row's item, while the button's command comes from the binding context of the listView
 * field, so that field must be set before rows are created.
 */
using FFImageLoading.Forms;
using FFImageLoading.Transformations;
using FenbeTo.Mobile.i18n;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FenbeTo.Mobile.Views.Popups
{
    public partial class AlertPopup : PopupPage
    {
        private DataTemplate CreateAlertItemTemplate()
        {
            // The factory runs once per created cell, so each row gets its own grid and views
            // rather than sharing instances.
            return new DataTemplate(() =>
            {
                // The 1:3 star columns give the icon a quarter of the usable width; row 0 takes
                // whatever height remains after the auto-sized button row and the one-unit divider
                // row.
                var grid = new Grid
                {
                    Padding = new Thickness(5),
                    HeightRequest = 100,
                    ColumnDefinitions =
                    {
                        new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) },
                        new ColumnDefinition { Width = new GridLength(3, GridUnitType.Star) }
                    },
                    RowDefinitions =
                    {
                        new RowDefinition { Height = new GridLength(1, GridUnitType.Star) },
                        new RowDefinition { Height = GridLength.Auto },
                        new RowDefinition { Height = new GridLength(1) }
                    }
                };

                var icon = new CachedImage
                {
                    WidthRequest = 50,
                    HeightRequest = 50,
                    Aspect = Aspect.AspectFit,
                    Source = ImageSource.FromFile("psychometric_icon"),
                    VerticalOptions = LayoutOptions.Center
                };
                icon.Transformations.Add(new CircleTransformation());
                grid.Children.Add(icon);

                var messageLabel = new Label
                {
                    HorizontalTextAlignment = TextAlignment.Start,
                    TextColor = (Color)FindResource("RedColor"),
                    VerticalTextAlignment = TextAlignment.Center
                };
                Grid.SetColumn(messageLabel, 1);
                // The translated text is used as a String.Format pattern with the first name as
                // argument 0, so it needs a {0} placeholder for the name to appear.
                messageLabel.SetBinding(Label.TextProperty, new Binding("RecipientFirstName", stringFormat: Translate("QuestionnaireFill")));
                grid.Children.Add(messageLabel);

                var fillButton = new Button
                {
                    HeightRequest = 30,
                    Style = (Style)FindResource("FLYellowButton"),
                    Text = Translate("Fill"),
                    HorizontalOptions = LayoutOptions.End
                };
                Grid.SetRow(fillButton, 1);
                Grid.SetColumn(fillButton, 1);
                // A cell's binding context is its row item, so the command is reached through the
                // listView's own context, and the "." binding passes the row item as the command
                // parameter.
                fillButton.SetBinding(Button.CommandProperty, new Binding("BindingContext.FillQuestionnaireCommand", source: listView));
                fillButton.SetBinding(Button.CommandParameterProperty, new Binding("."));
                grid.Children.Add(fillButton);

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
    }
}
