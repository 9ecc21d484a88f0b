/*
 * Builds, in code, the visual for one player row of the event page and hands it to a data
 * template. A three-column grid holds a circular avatar with an overlaid icon glyph, the bold
 * player name, and horizontal stacks of yellow-card, red-card and goal icons. Each stack is a
 * bindable layout whose items are produced by a small nested template class. Font resources are
 * looked up on the owning page first and then on the application.
 */
namespace FenbeTo.Mobile.Views.Events
{
    using FFImageLoading.Forms;
    using FFImageLoading.Transformations;
    using Xamarin.Forms;

    public partial class EventViewPage : ContentPage
    {
        private sealed partial class PlayerRowTemplate
        {
            internal object[] parentValues;
            internal EventViewPage root;

            internal object LoadDataTemplate()
            {
                // Column 0 is Auto for the avatar, column 1 is Auto for the name, and column 2
                // (Star) takes the remaining width for the stats.
                var grid = new Grid
                {
                    Padding = new Thickness(10, 2, 5, 2),
                    ColumnDefinitions =
                    {
                        new ColumnDefinition { Width = GridLength.Auto },
                        new ColumnDefinition { Width = GridLength.Auto },
                        new ColumnDefinition { Width = GridLength.Star }
                    },
                    ColumnSpacing = 3
                };

                var userImage = new CachedImage
                {
                    Aspect = Aspect.AspectFit,
                    HeightRequest = 40,
                    WidthRequest = 40
                };
                // When UserImage is null, the binding falls back to the "defaultuser" image
                // source.
                userImage.SetBinding(CachedImage.SourceProperty, new Binding("UserImage") { TargetNullValue = "defaultuser" });
                userImage.Transformations.Add(new CircleTransformation { BorderHexColor = "#ff0022", BorderSize = 2 });
                grid.Children.Add(userImage);

                // No column is set, so this label shares column 0 with the avatar and End
                // alignment pins it to the avatar's bottom-right corner. The font cast to
                // OnPlatform<string> throws if the resource has another type.
                var manOfTheMatch = new Label
                {
                    FontFamily = (OnPlatform<string>)FindResource("FontAwesomeSolid"),
                    FontSize = 14,
                    HorizontalOptions = LayoutOptions.End,
                    Text = "\uF091",
                    TextColor = Color.DarkGoldenrod,
                    VerticalOptions = LayoutOptions.End
                };
                // The icon shows only while the bound ManOfTheMatch value is true.
                manOfTheMatch.SetBinding(VisualElement.IsVisibleProperty, "ManOfTheMatch");
                grid.Children.Add(manOfTheMatch);

                var fullName = new Label
                {
                    FontAttributes = FontAttributes.Bold,
                    FontSize = Device.GetNamedSize(NamedSize.Default, typeof(Label)),
                    VerticalTextAlignment = TextAlignment.Center
                };
                Grid.SetColumn(fullName, 1);
                fullName.SetBinding(Label.TextProperty, "FullName");
                grid.Children.Add(fullName);

                var stats = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    Spacing = 10
                };
                Grid.SetColumn(stats, 2);
                // Each item in the bound collection renders as one icon, so three yellow cards
                // give three icons; the item's own data is not read by these templates.
                stats.Children.Add(CreateItemsStack("YellowCards", new DataTemplate(new YellowCardTemplate().LoadDataTemplate)));
                stats.Children.Add(CreateItemsStack("RedCards", new DataTemplate(new RedCardTemplate().LoadDataTemplate)));
                // Unlike the card templates, the goal template receives the page reference.
                stats.Children.Add(CreateItemsStack("Goals", new DataTemplate(new GoalTemplate { root = root }.LoadDataTemplate)));
                grid.Children.Add(stats);

                return grid;
            }

            private object FindResource(string key)
            {
                // The page's own dictionary wins; a key missing there falls through to the
                // application dictionary, whose indexer throws if the key is absent too.
                if (root != null && root.Resources != null && root.Resources.TryGetValue(key, out var value))
                {
                    return value;
                }

                return Application.Current.Resources[key];
            }

            private static StackLayout CreateItemsStack(string itemsPath, DataTemplate itemTemplate)
            {
                var stack = new StackLayout { Orientation = StackOrientation.Horizontal };
                // The path resolves against the row's BindingContext, so it names a collection
                // property of the player item.
                stack.SetBinding(BindableLayout.ItemsSourceProperty, itemsPath);
                BindableLayout.SetItemTemplate(stack, itemTemplate);
                return stack;
            }

            private static CachedImage CreateCardIcon(string imageName)
            {
                // A fixed 15×15 icon loaded by file name through ImageSource.FromFile.
                return new CachedImage
                {
                    Aspect = Aspect.AspectFit,
                    HeightRequest = 15,
                    Source = ImageSource.FromFile(imageName),
                    WidthRequest = 15
                };
            }

            internal sealed class YellowCardTemplate
            {
                internal object LoadDataTemplate()
                {
                    return CreateCardIcon("yellow_card_icon");
                }
            }

            internal sealed class RedCardTemplate
            {
                internal object LoadDataTemplate()
                {
                    return CreateCardIcon("red_card_icon");
                }
            }

            internal sealed partial class GoalTemplate
            {
                internal EventViewPage root;

                internal object LoadDataTemplate()
                {
                    // Builds the goal DataTemplate and returns one materialised instance of its
                    // content.
                    return CreateGoalIconTemplate().CreateContent();
                }
            }
        }
    }
}
