/*
 * Builds two Xamarin.Forms item templates in code for the player profile page: one shows an award
 * icon, the other a gamification row whose background, header text, text color and icon all come
 * from one converter keyed on the item's Key. Converters are looked up by resource key, first on
 * the page and then in the application resources.
 */
namespace FenbeTo.Mobile.Views.Home;

using FFImageLoading.Forms;
using Xamarin.Forms;

public partial class PlayerProfilePage : ContentPage
{
    private DataTemplate CreateAwardTemplate()
    {
        return new DataTemplate(() =>
        {
            var grid = new Grid();

            var awardImage = new CachedImage
            {
                Aspect = Aspect.AspectFit,
                HeightRequest = 100d,
                VerticalOptions = LayoutOptions.Center,
                WidthRequest = 100d
            };
            // The path "." hands the whole item to the converter. If the key is not found, the
            // cast yields a null converter and the item binds to the source unconverted.
            awardImage.SetBinding(CachedImage.SourceProperty,
                new Binding(".", converter: (IValueConverter)FindTemplateResource("AwardIconConverter")));
            grid.Children.Add(awardImage);

            return grid;
        });
    }

    private DataTemplate CreateGamificationTemplate()
    {
        return new DataTemplate(() =>
        {
            var cell = new ViewCell();

            var grid = new Grid
            {
                HeightRequest = 60d
            };
            // The same converter serves four bindings; the converter parameter selects which value
            // it returns for the Key.
            grid.SetBinding(VisualElement.BackgroundColorProperty,
                new Binding("Key", converter: (IValueConverter)FindTemplateResource("GamificationConverter"), converterParameter: "BackgroundColor"));

            var headerLabel = new Label
            {
                FontAttributes = FontAttributes.Bold,
                HorizontalTextAlignment = TextAlignment.End,
                VerticalTextAlignment = TextAlignment.Center
            };
            headerLabel.SetBinding(Label.TextProperty,
                new Binding("Key", converter: (IValueConverter)FindTemplateResource("GamificationConverter"), converterParameter: "HeaderText"));
            headerLabel.SetBinding(Label.TextColorProperty,
                new Binding("Key", converter: (IValueConverter)FindTemplateResource("GamificationConverter"), converterParameter: "HeaderTextColor"));
            grid.Children.Add(headerLabel);

            var headerIcon = new CachedImage
            {
                Aspect = Aspect.AspectFit,
                HeightRequest = 30d,
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                WidthRequest = 30d
            };
            // The icon goes in column 1, while the label stays in column 0 with end alignment, so
            // the text sits against the icon.
            Grid.SetColumn(headerIcon, 1);
            headerIcon.SetBinding(CachedImage.SourceProperty,
                new Binding("Key", converter: (IValueConverter)FindTemplateResource("GamificationConverter"), converterParameter: "HeaderIcon"));
            grid.Children.Add(headerIcon);

            cell.View = grid;
            return cell;
        });
    }

    /// <summary>
    /// Page resources take precedence over application resources, so a page can override an
    /// app-wide converter with the same key; null means neither has it.
    /// </summary>
    private object FindTemplateResource(string key)
    {
        if (Resources != null && Resources.TryGetValue(key, out var value))
        {
            return value;
        }

        if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
        {
            return value;
        }

        return null;
    }
}
