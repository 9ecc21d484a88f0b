/*
 * Builds in code the list cell for one friend request in the AlertPopup's list view: a grid with a
 * round avatar, a name label, accept and decline buttons and a divider line. Styles and colors are
 * looked up first in the resources of the elements in parentValues, then in the application's
 * resources. Texts are localized through TranslateExtension. root must be set before
 * LoadDataTemplate runs, since it reads root.listView.
 */
using FFImageLoading.Forms;
using FFImageLoading.Transformations;
using FenbeTo.Mobile.i18n;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace FenbeTo.Mobile.Views.Popups
{
    public partial class AlertPopup : Rg.Plugins.Popup.Pages.PopupPage
    {
        sealed partial class FriendRequestTemplate
        {
            /// <summary>
            /// Elements searched in array order for resources and named references; the first match
            /// wins.
            /// </summary>
            internal object[] parentValues;
            internal AlertPopup root;

            internal object LoadDataTemplate()
            {
                var listView = root.listView;

                // Column 1 gets three times the width of column 0 (on 100 units of width, 25 and
                // 75). Row 0 takes the space left over, row 1 fits the buttons, and row 2 is one
                // unit high for the divider.
                var grid = new Grid
                {
                    Padding = new Thickness(5.0),
                    HeightRequest = 100.0,
                    ColumnDefinitions =
                    {
                        new ColumnDefinition { Width = GridLength.Star },
                        new ColumnDefinition { Width = new GridLength(3, GridUnitType.Star) }
                    },
                    RowDefinitions =
                    {
                        new RowDefinition { Height = GridLength.Star },
                        new RowDefinition { Height = GridLength.Auto },
                        new RowDefinition { Height = new GridLength(1) }
                    }
                };

                // Has no row or column set, so it sits in row 0, column 0, clipped to a circle.
                var image = new CachedImage
                {
                    WidthRequest = 50.0,
                    HeightRequest = 50.0,
                    Aspect = Aspect.AspectFit,
                    VerticalOptions = LayoutOptions.Center,
                    Transformations = { new CircleTransformation() }
                };
                // When the item's Image is null, the string defaultuser is used as the source
                // instead.
                image.SetBinding(CachedImage.SourceProperty, new Binding("Image") { TargetNullValue = "defaultuser" });
                grid.Children.Add(image);

                var label = new Label
                {
                    HorizontalTextAlignment = TextAlignment.Start,
                    TextColor = (Color)GetResource("RedColor"),
                    VerticalTextAlignment = TextAlignment.Center
                };
                Grid.SetColumn(label, 1);
                // The translated text is the format string, and the item's Name is inserted into
                // it.
                label.SetBinding(Label.TextProperty, new Binding("Name", stringFormat: Translate("FriendRequest")));
                grid.Children.Add(label);

                var acceptButton = new Button
                {
                    HeightRequest = 30.0,
                    Style = (Style)GetResource("FLYellowButton"),
                    Text = Translate("Accept"),
                    HorizontalOptions = LayoutOptions.Start
                };
                Grid.SetRow(acceptButton, 1);
                Grid.SetColumn(acceptButton, 1);
                // The command is bound through the list view's binding context, not the item's, so
                // one command serves every row.
                acceptButton.SetBinding(Button.CommandProperty, new Binding("BindingContext.AcceptFriendCommand", source: listView));
                // "." passes the whole bound item to the command.
                acceptButton.SetBinding(Button.CommandParameterProperty, new Binding("."));
                grid.Children.Add(acceptButton);

                var declineButton = new Button
                {
                    HeightRequest = 30.0,
                    Style = (Style)GetResource("FLRedButton"),
                    Text = Translate("Decline"),
                    HorizontalOptions = LayoutOptions.End
                };
                Grid.SetRow(declineButton, 1);
                // Shares row 1, column 1 with the accept button; Start and End options keep them
                // at opposite edges.
                Grid.SetColumn(declineButton, 1);
                declineButton.SetBinding(Button.CommandProperty, new Binding("BindingContext.DeclineFriendCommand", source: listView));
                declineButton.SetBinding(Button.CommandParameterProperty, new Binding("."));
                grid.Children.Add(declineButton);

                var divider = new BoxView
                {
                    Style = (Style)GetResource("LineDivider")
                };
                Grid.SetRow(divider, 2);
                // Spans both columns so the line runs the full width of the cell.
                Grid.SetColumnSpan(divider, 2);
                grid.Children.Add(divider);

                return new ViewCell { View = grid };
            }

            static string Translate(string text)
            {
                // Called with no service provider, so the text is resolved without any XAML
                // context.
                return (string)((IMarkupExtension)new TranslateExtension { Text = text }).ProvideValue(null);
            }

            /// <summary>
            /// Returns the first element registered under the name in a parent's name scope, or
            /// null if no parent has one.
            /// </summary>
            object FindReference(string name)
            {
                foreach (var parent in parentValues)
                {
                    var scope = parent is BindableObject bindable ? NameScope.GetNameScope(bindable) : null;
                    var found = scope?.FindByName(name);
                    if (found != null)
                        return found;
                }
                return null;
            }

            object GetResource(string key)
            {
                foreach (var parent in parentValues)
                {
                    // Parents without a resource dictionary or without the key are skipped.
                    if (parent is VisualElement element && element.Resources != null && element.Resources.TryGetValue(key, out var value))
                        return value;
                }
                return Application.Current.Resources[key];
            }
        }
    }
}
