/*
 * Builds the view for one match row on the player profile page. A tappable outer stack holds a
 * gray horizontal bar showing the opponent name, an icon glyph and the start date. Most bindings
 * use the row's own BindingContext. The tap command instead comes from the element named
 * fitnessView.
 */
using Xamarin.Forms;

namespace FenbeTo.Mobile.Views.Home
{
    public partial class PlayerProfilePage : ContentPage
    {
        private View CreateMatchItemView()
        {
            StackLayout stackLayout = new StackLayout(){Spacing = 2.0};
            {
                TapGestureRecognizer tapGestureRecognizer = new TapGestureRecognizer();
                // FindByName runs once when the row is created, so the command path is read from
                // that element's BindingContext rather than from the match item.
                tapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandProperty, new Binding(){Path = "BindingContext.OpenMatchReportCommand", Source = FindByName("fitnessView")});
                // Passes the tapped row's MatchID to the command so it knows which match to open.
                tapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding(){Path = "MatchID"});
                stackLayout.GestureRecognizers.Add(tapGestureRecognizer);
                StackLayout itemLayout = new StackLayout();
                itemLayout.SetValue(Xamarin.Forms.Layout.PaddingProperty, new Thickness(10 ,5));
                // A dynamic resource lets the bar's color follow runtime changes to the GrayColor
                // resource.
                itemLayout.SetDynamicResource(VisualElement.BackgroundColorProperty, "GrayColor");
                itemLayout.SetValue(VisualElement.HeightRequestProperty, 50.0);
                itemLayout.SetValue(StackLayout.OrientationProperty, StackOrientation.Horizontal);
                {
                    // StartAndExpand takes the leftover width, which pushes the icon and date to
                    // the right end.
                    Label label = new Label(){FontAttributes = (FontAttributes)new FontAttributesConverter().ConvertFromInvariantString("Bold"),HorizontalOptions = LayoutOptions.StartAndExpand};
                    label.SetBinding(Label.TextProperty, new Binding(){Path = "OpponentName"});
                    label.SetDynamicResource(Label.TextColorProperty, "RedColor");
                    label.SetValue(View.VerticalOptionsProperty, LayoutOptions.Center);
                    itemLayout.Children.Add(label);
                    Label calendarIconLabel = new Label{FontSize   = (double)new FontSizeConverter().ConvertFromInvariantString("15"),HorizontalOptions  = LayoutOptions.EndAndExpand,HorizontalTextAlignment = (TextAlignment)new TextAlignmentConverter().ConvertFromInvariantString("End"),VerticalOptions = LayoutOptions.CenterAndExpand,Text     = "\uF133"};
                    // The glyph only renders as an icon when this font family resolves.
                    calendarIconLabel.SetDynamicResource(Label.FontFamilyProperty, "FontAwesomeSolid");
                    calendarIconLabel.SetDynamicResource(Label.TextColorProperty, "BlackColor");
                    itemLayout.Children.Add(calendarIconLabel);
                    var secondRowLabel = new Label{VerticalOptions = LayoutOptions.CenterAndExpand,HorizontalOptions = LayoutOptions.End,HorizontalTextAlignment = (TextAlignment)new TextAlignmentConverter().ConvertFromInvariantString("End"),FontSize = (double)new FontSizeConverter().ConvertFromInvariantString("15"),};
                    secondRowLabel.SetDynamicResource(Label.TextColorProperty, "BlackColor");
                    // The space after the colon is printed literally before the date, and '/'
                    // becomes the current culture's date separator.
                    secondRowLabel.SetBinding(Label.TextProperty, new Binding{Path = "StartDateTime",StringFormat = "{0: yyyy/MM/dd}",});
                    itemLayout.Children.Add(secondRowLabel);
                }
                stackLayout.Children.Add(itemLayout);
                return stackLayout;
            }
        }
    }
}
