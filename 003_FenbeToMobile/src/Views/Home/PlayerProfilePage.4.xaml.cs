using FFImageLoading.Forms;
using FenbeTo.Mobile.Controls;
using FenbeTo.Mobile.EF.Models;
using Prism.Navigation;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FenbeTo.Mobile.Views.Home
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PlayerProfilePage : ContentPage
    {
        public PlayerProfilePage()
        {
            InitializeComponent();
        }

        private object FindResource(string key)
        {
            // Page-level resources take precedence; the application dictionary is the fallback.
            // Its indexer throws KeyNotFoundException when the key is missing there too, so every
            // key used here must exist in one of the two.
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;
            return Application.Current.Resources[key];
        }

        private DataTemplate CreateGamificationHeaderTemplate()
        {
            return new DataTemplate(() =>
            {
                // Resolved inside the factory, so the lookup runs each time a header is built, not
                // once when the template is created.
                var converter = (IValueConverter)FindResource("GamificationConverter");

                var grid = new Grid { HeightRequest = 60d };
                // Background, text, text colour and icon all bind to the group's Key and go
                // through the same converter; only the converter parameter chooses which value is
                // produced.
                grid.SetBinding(VisualElement.BackgroundColorProperty,
                    new Binding("Key", converter: converter, converterParameter: "BackgroundColor"));

                var label = new Label
                {
                    FontAttributes = FontAttributes.Bold,
                    HorizontalTextAlignment = TextAlignment.End,
                    VerticalTextAlignment = TextAlignment.Center
                };
                label.SetBinding(Label.TextProperty,
                    new Binding("Key", converter: converter, converterParameter: "HeaderText"));
                label.SetBinding(Label.TextColorProperty,
                    new Binding("Key", converter: converter, converterParameter: "HeaderTextColor"));
                grid.Children.Add(label);

                var icon = new CachedImage
                {
                    Aspect = Aspect.AspectFit,
                    HeightRequest = 30d,
                    WidthRequest = 30d,
                    HorizontalOptions = LayoutOptions.Start,
                    VerticalOptions = LayoutOptions.Center
                };
                // The icon goes in column 1, but the grid declares no column definitions. Column 1
                // exists only because Grid adds columns implicitly for it.
                Grid.SetColumn(icon, 1);
                icon.SetBinding(CachedImage.SourceProperty,
                    new Binding("Key", converter: converter, converterParameter: "HeaderIcon"));
                grid.Children.Add(icon);

                return new ViewCell { View = grid };
            });
        }

        private DataTemplate CreatePhysicalTestingTemplate()
        {
            return new DataTemplate(() =>
            {
                var testBlock = new TestBlock();
                // The binding path is resolved against the cell's BindingContext, so each item
                // must expose a PhysicalTesting property.
                testBlock.SetBinding(TestBlock.ItemsSourceProperty, "PhysicalTesting");
                return testBlock;
            });
        }

        private DataTemplate CreateTrackerUploadsTemplate()
        {
            return new DataTemplate(() =>
            {
                var uploads = new StackLayout();
                uploads.SetBinding(BindableLayout.ItemsSourceProperty, "TrackerUploads");
                // Each upload row is built by LoadTrackerUploadTemplate, and TrackerUploads must
                // be a property of the bound item.
                BindableLayout.SetItemTemplate(uploads, new DataTemplate(LoadTrackerUploadTemplate));
                return uploads;
            });
        }
    }
}
