/*
 * Builds the fitness section of the player profile in code: a coloured header for gamification
 * groups, a physical-testing block and a list of tracker uploads. Each template is a DataTemplate
 * whose factory creates new controls every time it is realised and binds them to the current
 * item's properties. Colours, fonts and the gamification converter are fetched by key through
 * FindResource, so those keys must exist in the page's or the application's resources before any
 * template is realised.
 */
using FFImageLoading.Forms;
using FenbeTo.Mobile.Controls;
using Prism.Navigation;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FenbeTo.Mobile.Views.Home
{
    public partial class PlayerProfilePage : ContentPage
    {
        /// <summary>
        /// Looks in the page's own dictionary first, then falls back to the application-wide one,
        /// so a page resource overrides an app resource with the same key. A key missing from both
        /// goes to the application dictionary's indexer, and nothing here catches the result.
        /// </summary>
        private object FindResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;
            return Application.Current.Resources[key];
        }

        private DataTemplate CreateGamificationHeaderTemplate()
        {
            return new DataTemplate(() =>
            {
                // Fetched each time a header is built. All four bindings below read the same Key,
                // and the converter parameter tells the converter which of background colour,
                // text, text colour or icon to return.
                var converter = (IValueConverter)FindResource("GamificationConverter");

                var grid = new Grid { HeightRequest = 60d };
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
                // The icon is placed in column 1, while the label stays in the default column 0.
                Grid.SetColumn(icon, 1);
                icon.SetBinding(CachedImage.SourceProperty,
                    new Binding("Key", converter: converter, converterParameter: "HeaderIcon"));
                grid.Children.Add(icon);

                // This template returns a ViewCell, whereas the other two return bare views.
                return new ViewCell { View = grid };
            });
        }

        private DataTemplate CreatePhysicalTestingTemplate()
        {
            return new DataTemplate(() =>
            {
                var testBlock = new TestBlock();
                // The TestBlock's rows come from the PhysicalTesting property of the item this
                // template is bound to.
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
                // A bindable layout builds one row per upload through LoadTrackerUploadTemplate,
                // and all rows are added to the StackLayout at once.
                BindableLayout.SetItemTemplate(uploads, new DataTemplate(LoadTrackerUploadTemplate));
                return uploads;
            });
        }
    
        /// <summary>
        /// One fitness-tracker upload: its name and date over distance, sprints and top speed; a tap
        /// opens the upload's performance.
        /// </summary>
        private object LoadTrackerUploadTemplate()
        {
            var row = new StackLayout { Spacing = 2 };
            var tap = new TapGestureRecognizer();
            // The row's binding context is the upload item, so the command is read from
            // fitnessView's binding context instead. The item's UploadID goes along as the command
            // parameter.
            tap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.OpenPerformanceCommand", source: fitnessView));
            tap.SetBinding(TapGestureRecognizer.CommandParameterProperty, "UploadID");
            row.GestureRecognizers.Add(tap);
            // An empty stack 20 units high acts as a gap above each upload.
            row.Children.Add(new StackLayout { HeightRequest = 20 });

            var header = new StackLayout { Padding = new Thickness(10, 0), BackgroundColor = (Color)FindResource("GrayColor"), HeightRequest = 50, Orientation = StackOrientation.Horizontal };
            var name = new Label { FontAttributes = FontAttributes.Bold, HorizontalOptions = LayoutOptions.StartAndExpand, TextColor = (Color)FindResource("RedColor"), VerticalOptions = LayoutOptions.Center };
            name.SetBinding(Label.TextProperty, "UploadName");
            header.Children.Add(name);
            header.Children.Add(new Label { FontFamily = (OnPlatform<string>)FindResource("FontAwesomeSolid"), FontSize = 20, HorizontalOptions = LayoutOptions.EndAndExpand, Text = "\uf133", TextColor = (Color)FindResource("BlackColor"), VerticalOptions = LayoutOptions.CenterAndExpand });
            var date = new Label { HorizontalOptions = LayoutOptions.End, TextColor = (Color)FindResource("BlackColor"), VerticalOptions = LayoutOptions.CenterAndExpand };
            // The format has a leading space and uses the 12-hour hh, so 14:05 shows as 02:05 with
            // no AM/PM marker.
            date.SetBinding(Label.TextProperty, "UploadDate", stringFormat: "{0: yyyy/MM/dd, hh:mm}");
            header.Children.Add(date);
            row.Children.Add(header);

            var figures = new Grid { Padding = new Thickness(5), BackgroundColor = (Color)FindResource("GrayColor"), RowSpacing = 10 };
            // Each row pairs an icon source with the name of the property bound beside it. The
            // loop's count of 3 must match the number of rows here.
            string[,] cells = { { "distance_track", "DistanceCovered" }, { "sprint_track", "NumberOfSprints" }, { "maxspeed_track", "MaxSpeed" } };
            for (int i = 0; i < 3; i++)
            {
                figures.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                var cell = new StackLayout { Orientation = StackOrientation.Horizontal, HorizontalOptions = LayoutOptions.CenterAndExpand, VerticalOptions = LayoutOptions.CenterAndExpand };
                cell.Children.Add(new CachedImage { HeightRequest = 25, WidthRequest = 25, Source = cells[i, 0] });
                var value = new Label { TextColor = (Color)FindResource("BlackColor"), VerticalOptions = LayoutOptions.CenterAndExpand };
                value.SetBinding(Label.TextProperty, cells[i, 1]);
                cell.Children.Add(value);
                // Cell i goes in column i, so for i = 1 the sprint icon and NumberOfSprints sit in
                // the middle. The three star columns share the width equally.
                Grid.SetColumn(cell, i);
                figures.Children.Add(cell);
            }
            row.Children.Add(figures);
            return row;
        }
    }
}
