/*
 * Loads the page's XAML, binds three named controls to fields, and builds a row template for
 * lists: a 50-unit grid with a large black label bound to Name above a divider. Each time the
 * template creates a row, the divider's style is looked up in page resources, then application
 * resources, and stays null if neither has it.
 */
namespace FenbeTo.Mobile.Views.Sessions
{
    using Syncfusion.XForms.TabView;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    public partial class SessionsLandingPage : ContentPage
    {
        /// <summary>
        /// Run this before reading mainTabView, deliveredTab or practiceListView, since they stay
        /// unset until LoadFromXaml builds the tree.
        /// </summary>
        private void __InitComponentRuntime()
        {
            Extensions.LoadFromXaml(this, typeof(SessionsLandingPage));
            mainTabView = this.FindByName<SfTabView>("mainTabView");
            deliveredTab = this.FindByName<SfTabItem>("deliveredTab");
            practiceListView = this.FindByName<Syncfusion.ListView.XForms.SfListView>("practiceListView");
        }

        private DataTemplate CreateNameRowTemplate()
        {
            return new DataTemplate(() =>
            {
                var grid = new Grid
                {
                    Padding = new Thickness(10, 0),
                    HeightRequest = 50,
                    RowSpacing = 0
                };
                // The star row takes whatever height the Auto divider row leaves, so the label
                // centers in the rest.
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

                var nameLabel = new Label
                {
                    FontSize = Device.GetNamedSize(NamedSize.Large, typeof(Label)),
                    TextColor = Color.Black,
                    VerticalTextAlignment = TextAlignment.Center
                };
                nameLabel.SetBinding(Label.TextProperty, "Name");
                grid.Children.Add(nameLabel);

                var divider = new BoxView();
                Grid.SetRow(divider, 1);
                divider.Style = FindLineDividerStyle();
                grid.Children.Add(divider);

                return grid;
            });
        }

        private Style FindLineDividerStyle()
        {
            // Page resources win when both define LineDivider, and the cast throws if the entry is
            // not a Style.
            if (Resources != null && Resources.TryGetValue("LineDivider", out var pageStyle))
            {
                return (Style)pageStyle;
            }

            if (Application.Current != null && Application.Current.Resources.TryGetValue("LineDivider", out var appStyle))
            {
                return (Style)appStyle;
            }

            return null;
        }
    }
}
