/*
 * Builds the row template for profile entries, where each row shows an icon, a name and a score
 * bound to the Image, Name and CurrentScore properties of the row's data item. Converters and
 * colors are looked up by key, first in the page's own resources and then in the application's, so
 * this page can override a shared value.
 */
using System.Collections.Generic;
using System.Linq;
using FFImageLoading.Transformations;
using FenbeTo.Mobile.ViewModels;
using Syncfusion.DataSource;
using Xamarin.Forms;
using Rectangle = Xamarin.Forms.Rectangle;

namespace FenbeTo.Mobile.Views.Home
{
    public partial class PlayerProfilePage : ContentPage
    {
        DataTemplate CreateProfileEntryTemplate()
        {
            // The factory runs once for each row it creates, so every row gets its own grid and
            // controls.
            return new DataTemplate(() =>
            {
                // The first column is 40 wide to fit the 22-unit icon, the Auto column shrinks to
                // the score text, and the name takes the remaining width.
                var grid = new Grid
                {
                    HeightRequest = 40,
                    ColumnDefinitions =
                    {
                        new ColumnDefinition { Width = new GridLength(40) },
                        new ColumnDefinition { Width = GridLength.Star },
                        new ColumnDefinition { Width = GridLength.Auto }
                    },
                    RowDefinitions =
                    {
                        new RowDefinition { Height = GridLength.Star }
                    }
                };

                var image = new FFImageLoading.Forms.CachedImage
                {
                    Aspect = Aspect.AspectFit,
                    HeightRequest = 22,
                    WidthRequest = 22,
                    VerticalOptions = LayoutOptions.Center
                };
                // BlackImageConverter turns the item's Image value into the icon source.
                image.SetBinding(FFImageLoading.Forms.CachedImage.SourceProperty,
                    new Binding("Image", converter: (IValueConverter)GetResource("BlackImageConverter")));
                grid.Children.Add(image);

                var nameLabel = new Label
                {
                    FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label)),
                    TextColor = (Color)GetResource("BlackColor"),
                    VerticalTextAlignment = TextAlignment.Center
                };
                Grid.SetColumn(nameLabel, 1);
                nameLabel.SetBinding(Label.TextProperty, new Binding("Name"));
                grid.Children.Add(nameLabel);

                var scoreLabel = new Label
                {
                    FontAttributes = FontAttributes.Bold,
                    FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label)),
                    HorizontalTextAlignment = TextAlignment.Center
                };
                Grid.SetColumn(scoreLabel, 2);
                scoreLabel.SetBinding(Label.TextProperty, new Binding("CurrentScore"));
                // The score is bound twice, once for its text and once for its color through
                // ScoreColorConverter, so both follow the same CurrentScore value.
                scoreLabel.SetBinding(Label.TextColorProperty,
                    new Binding("CurrentScore", converter: (IValueConverter)GetResource("ScoreColorConverter")));
                grid.Children.Add(scoreLabel);

                return grid;
            });
        }

        /// <summary>
        /// Returns the page resource when it exists; otherwise the application dictionary indexer
        /// is used, which throws when the key is missing there too.
        /// </summary>
        object GetResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;

            return Application.Current.Resources[key];
        }
    }
}
