/*
 * Builds attendee list rows in code rather than XAML. The user row template lays out a circular
 * avatar beside a bold full name, and the goal icon template supplies a small fixed-size image.
 * AttendeeTemplate produces one row view by creating the user template and instantiating it. The
 * page constructor only loads the compiled XAML.
 */
namespace FenbeTo.Mobile.Views.Events
{
    using FFImageLoading.Forms;
    using FFImageLoading.Transformations;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EventViewPage : ContentPage
    {
        public EventViewPage()
        {
            // Loads the compiled XAML, so named elements are not set until this returns.
            InitializeComponent();
        }

        internal static DataTemplate CreateGoalIconTemplate()
        {
            // The factory runs once per item, so each item gets its own 15 by 15 image.
            return new DataTemplate(() => new CachedImage
            {
                Aspect = Aspect.AspectFit,
                HeightRequest = 15,
                Source = "goal_icon",
                WidthRequest = 15
            });
        }

        private sealed class AttendeeTemplate
        {
            internal object[] parentValues;
            internal EventViewPage root;

            internal object LoadDataTemplate()
            {
                // A new DataTemplate is built on every call and one view is created from it, so
                // each call returns a separate Grid.
                return CreateUserTemplate().CreateContent();
            }
        }

        internal static DataTemplate CreateUserTemplate()
        {
            return new DataTemplate(() =>
            {
                // The first column sizes to the 60-wide avatar, and the star column gives the name
                // all remaining width.
                var grid = new Grid
                {
                    Padding = new Thickness(10, 2),
                    ColumnDefinitions =
                    {
                        new ColumnDefinition { Width = GridLength.Auto },
                        new ColumnDefinition { Width = GridLength.Star }
                    },
                    ColumnSpacing = 10
                };

                var userImage = new CachedImage
                {
                    Aspect = Aspect.AspectFit,
                    HeightRequest = 60,
                    WidthRequest = 60
                };
                // Binds to the item's userImage property, and a null value shows the defaultuser
                // image instead.
                userImage.SetBinding(CachedImage.SourceProperty, new Binding("userImage") { TargetNullValue = "defaultuser" });
                // Crops the square avatar into a circle after loading.
                userImage.Transformations.Add(new CircleTransformation());
                grid.Children.Add(userImage);

                var nameLabel = new Label
                {
                    FontAttributes = FontAttributes.Bold,
                    FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label)),
                    VerticalTextAlignment = TextAlignment.Center
                };
                // The name goes into the second column, and the avatar stays in column 0 by
                // default.
                Grid.SetColumn(nameLabel, 1);

                var firstName = new Span();
                firstName.SetBinding(Span.TextProperty, "FirstName");
                var lastName = new Span();
                lastName.SetBinding(Span.TextProperty, "LastName");

                // Joins the two bound names with a literal space, so FirstName "Sam" and LastName
                // "Lee" display as "Sam Lee".
                nameLabel.FormattedText = new FormattedString
                {
                    Spans =
                    {
                        firstName,
                        new Span { Text = " " },
                        lastName
                    }
                };
                grid.Children.Add(nameLabel);

                return grid;
            });
        }
    }
}
