/*
 * Builds in code a list cell for one tracked upload. It stacks an empty spacer, a gray header row
 * and a gray three-column stats grid. The header holds the upload name, an icon label and the
 * upload date. The grid shows distance, sprint count and top speed, each as an icon next to a
 * bound label. Colors are looked up by key in the running Prism application's resources and cast
 * to Color. Those keys must therefore exist, and hold Color values, when the cell is built. Every
 * label binds by property name against the item the list sets as the cell's BindingContext.
 */
using Xamarin.Forms;
namespace FenbeTo.Mobile.Controls
{
    /// <summary>
    /// Tracker ViewCell.
    /// </summary>
    public class TrackerListViewCell : ViewCell
    {
        public TrackerListViewCell()
        {
            // Outer vertical stack: the spacer, then the header, then the stats grid, with 2 units
            // between them.
            StackLayout main = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                Spacing = 2
            };

            // Empty strip 20 units high with no color, so it only adds space above the header.
            var background = new StackLayout
            {
                HeightRequest = 20,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };

            // Header row 50 high with 10 units of padding on the left and right.
            var header = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                BackgroundColor = (Color)Prism.PrismApplicationBase.Current.Resources["GrayColor"],
                HeightRequest = 50,
                Padding = new Thickness(10, 0, 10, 0)
            };


            Label uploadNameLabel = new Label
            {
                TextColor = (Color)Prism.PrismApplicationBase.Current.Resources["RedColor"],
                FontAttributes = FontAttributes.Bold,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.Center
            };

            // The path is resolved against whatever BindingContext the list gives the cell, so the
            // item needs an UploadName property.
            uploadNameLabel.SetBinding(Label.TextProperty, "UploadName");

            // Uses the FontAwesome family and is pushed toward the right end of the header by
            // EndAndExpand.
            Label iconLabel = new Label
            {
                TextColor = (Color)Prism.PrismApplicationBase.Current.Resources["BlackColor"],
                FontFamily = "FontAwesome",
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalTextAlignment = TextAlignment.End,
                HorizontalOptions = LayoutOptions.EndAndExpand
            };

            Label uploadDateLabel = new Label
            {
                TextColor = (Color)Prism.PrismApplicationBase.Current.Resources["BlackColor"],
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.End,
                HorizontalTextAlignment = TextAlignment.End,
            };
            // The space after the colon is part of the custom format, so the text starts with a
            // space. "/" and ":" take the current culture's separators. hh is the 12-hour hour
            // with no AM/PM marker.
            uploadDateLabel.SetBinding(Label.TextProperty, "UploadDate", stringFormat: "{0: yyyy/MM/dd, hh:mm}");

            // The order in which children are added sets their left-to-right order: name, icon,
            // date.
            header.Children.Add(uploadNameLabel);
            header.Children.Add(iconLabel);
            header.Children.Add(uploadDateLabel);

            // A single auto-height row split into three equal star-width columns, one column per
            // statistic.
            var statsGrid = new Grid();

            statsGrid.Padding = new Thickness(5);
            statsGrid.RowDefinitions.Add(
                            new RowDefinition
                            {
                                Height = GridLength.Auto
                            }
                            );

            statsGrid.ColumnDefinitions.Add(
                        new ColumnDefinition
                        {
                            Width = GridLength.Star
                        });
            statsGrid.ColumnDefinitions.Add(
                        new ColumnDefinition
                        {
                            Width = GridLength.Star
                        });

            statsGrid.ColumnDefinitions.Add(
                        new ColumnDefinition
                        {
                            Width = GridLength.Star
                        });

            statsGrid.RowSpacing = 10;

            statsGrid.BackgroundColor = (Color)Prism.PrismApplicationBase.Current.Resources["GrayColor"];
            statsGrid.HorizontalOptions = LayoutOptions.FillAndExpand;


            // Each statistic is a horizontal pair, a 25 by 25 icon followed by its bound text,
            // centered in its column.
            StackLayout distancetracked = new StackLayout
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                Orientation = StackOrientation.Horizontal,
                VerticalOptions = LayoutOptions.CenterAndExpand,
            };


            // The string converts to a file image source, so each platform must provide an image
            // with this name.
            Image distanceicon = new Image
            {
                HeightRequest = 25,
                WidthRequest = 25,
                HorizontalOptions = LayoutOptions.Start,
                Source = "distancetrack",

            };

            Label distancetext = new Label
            {
                TextColor = (Color)Prism.PrismApplicationBase.Current.Resources["BlackColor"],
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalTextAlignment = TextAlignment.Start
            };
            // Shows the default string conversion of DistanceCovered, with no format or units
            // added.
            distancetext.SetBinding(Label.TextProperty, "DistanceCovered");

            distancetracked.Children.Add(distanceicon);
            distancetracked.Children.Add(distancetext);
            // Children.Add without coordinates places this block at column 0, row 0, the left
            // third.
            statsGrid.Children.Add(distancetracked);


            StackLayout numberofsprints = new StackLayout
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                Orientation = StackOrientation.Horizontal,
                VerticalOptions = LayoutOptions.CenterAndExpand,
            };


            Image sprinticon = new Image
            {
                HeightRequest = 25,
                WidthRequest = 25,
                HorizontalOptions = LayoutOptions.Start,
                Source = "sprinttrack",

            };

            Label sprinttext = new Label
            {
                TextColor = (Color)Prism.PrismApplicationBase.Current.Resources["BlackColor"],
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalTextAlignment = TextAlignment.Start
            };

            sprinttext.SetBinding(Label.TextProperty, "NumberOfSprints");

            numberofsprints.Children.Add(sprinticon);
            numberofsprints.Children.Add(sprinttext);
            // Column 1, row 0: the middle third of the grid.
            statsGrid.Children.Add(numberofsprints, 1, 0);


            StackLayout maxspeed = new StackLayout
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                Orientation = StackOrientation.Horizontal,
                VerticalOptions = LayoutOptions.CenterAndExpand,
            };


            Image maxspeedicon = new Image
            {
                HeightRequest = 25,
                WidthRequest = 25,
                HorizontalOptions = LayoutOptions.Start,
                Source = "maxspeedtrack",
            };

            Label maxspeedtext = new Label
            {
                TextColor = (Color)Prism.PrismApplicationBase.Current.Resources["BlackColor"],
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalTextAlignment = TextAlignment.Start
            };

            maxspeedtext.SetBinding(Label.TextProperty, "MaxSpeed");

            maxspeed.Children.Add(maxspeedicon);
            maxspeed.Children.Add(maxspeedtext);
            // Column 2, row 0: the right third of the grid.
            statsGrid.Children.Add(maxspeed, 2, 0);

            main.Children.Add(background);
            main.Children.Add(header);
            main.Children.Add(statsGrid);

            // Assigning View hands the finished tree to the cell. The bindings set above take
            // effect once the list sets BindingContext.
            this.View = main;
        }
    }
}
