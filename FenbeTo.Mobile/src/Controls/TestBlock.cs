/*
 * Lists test results in a StackLayout driven by BindableLayout. Setting ItemsSource hands the
 * collection to BindableLayout, which creates one row per item from the template set up in the
 * constructor.
 */
using System.Collections;
using Xamarin.Forms;

namespace FenbeTo.Mobile.Controls
{
    /// <summary>
    /// The player's physical test results (ProfileChartDTO: Image, Name, Percentage), one line each.
    /// </summary>
    public class TestBlock : StackLayout
    {
        /// <summary>
        /// Item generation is left to BindableLayout; this property only forwards each new value to
        /// it.
        /// </summary>
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(
            nameof(ItemsSource), typeof(IEnumerable), typeof(TestBlock),
            propertyChanged: (b, o, n) => BindableLayout.SetItemsSource(b, (IEnumerable)n));

        public TestBlock()
        {
            // Each row is a three-column grid: a fixed 30-wide image column, the name filling the
            // rest, and the result sized to its text. The bindings name properties that are
            // resolved against each item.
            BindableLayout.SetItemTemplate(this, new DataTemplate(() =>
            {
                var row = new Grid { ColumnSpacing = 10, Padding = new Thickness(0, 3) };
                row.ColumnDefinitions.Add(new ColumnDefinition { Width = 30 });
                row.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                row.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                var image = new Image { HeightRequest = 25, WidthRequest = 25 };
                image.SetBinding(Image.SourceProperty, "Image");
                var name = new Label { VerticalTextAlignment = TextAlignment.Center };
                name.SetBinding(Label.TextProperty, "Name");
                var result = new Label { FontAttributes = FontAttributes.Bold, VerticalTextAlignment = TextAlignment.Center };
                // Shows at most two decimals, so 72.5 reads 72.5 and 72.456 reads 72.46.
                result.SetBinding(Label.TextProperty, "Percentage", stringFormat: "{0:0.##}");
                row.Children.Add(image, 0, 0);
                row.Children.Add(name, 1, 0);
                row.Children.Add(result, 2, 0);
                return row;
            }));
        }

        public IEnumerable ItemsSource
        {
            get => (IEnumerable)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }
    }
}
