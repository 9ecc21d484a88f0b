/*
 * Builds a statistics card as a vertical stack: a header grid (icon and title) over a body view.
 * Rebuild produces the body and reruns when the source, its collection, the template, the chart
 * type, the maximum or the header colour changes. Header icon, text and text colour only update
 * the header controls. A set ItemTemplate takes precedence over the chart. Otherwise the
 * ProfileChartDTO entries become vertical bars or horizontal rows, filled in
 * HeaderBackgroundColor.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Linq;
using FenbeTo.DTO.Core;
using Xamarin.Forms;

namespace FenbeTo.Mobile.Controls
{
    /// <summary>
    /// A statistics card of the player profile: a coloured header (icon and text) over either the
    /// chart of ItemsSource (ProfileChartDTO entries, Percentage out of MaxValue) or, when
    /// ItemTemplate is set, that template's view on the card's own binding context.
    /// </summary>
    public class StatsChartGroup : StackLayout
    {
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(
            nameof(ItemsSource), typeof(IEnumerable), typeof(StatsChartGroup), propertyChanged: OnItemsSourceChanged);

        readonly Grid header = new Grid { Padding = new Thickness(10, 5), ColumnSpacing = 10 };
        readonly Image icon = new Image { HeightRequest = 30, WidthRequest = 30 };
        readonly Label title = new Label { FontAttributes = FontAttributes.Bold, VerticalTextAlignment = TextAlignment.Center };
        readonly ContentView body = new ContentView { Padding = new Thickness(0, 5) };
        /// <summary>
        /// One delegate instance, so the handler added to a collection is the same one removed when
        /// ItemsSource changes.
        /// </summary>
        readonly NotifyCollectionChangedEventHandler itemsChanged;
        StatsChartType chartType;
        float maxValue = 100f;
        DataTemplate itemTemplate;
        string headerIcon;

        public StatsChartGroup()
        {
            Spacing = 0;
            itemsChanged = (s, e) => Rebuild();
            header.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            header.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            Grid.SetColumn(title, 1);
            header.Children.Add(icon);
            header.Children.Add(title);
            Children.Add(header);
            Children.Add(body);
        }

        public IEnumerable ItemsSource
        {
            get => (IEnumerable)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public Color HeaderBackgroundColor
        {
            get => header.BackgroundColor;
            // Rebuild is needed because the drawn bars copy this colour when they are created and
            // do not follow later changes.
            set { header.BackgroundColor = value; Rebuild(); }
        }

        public string HeaderIcon
        {
            get => headerIcon;
            set { headerIcon = value; icon.Source = value; }
        }

        public string HeaderText
        {
            get => title.Text;
            set => title.Text = value;
        }

        public Color TextColor
        {
            get => title.TextColor;
            set => title.TextColor = value;
        }

        public float MaxValue
        {
            get => maxValue;
            set { maxValue = value; Rebuild(); }
        }

        public StatsChartType ChartType
        {
            get => chartType;
            set { chartType = value; Rebuild(); }
        }

        public DataTemplate ItemTemplate
        {
            get => itemTemplate;
            set { itemTemplate = value; Rebuild(); }
        }

        static void OnItemsSourceChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var chart = (StatsChartGroup)bindable;
            if (oldValue is INotifyCollectionChanged oldItems)
                oldItems.CollectionChanged -= chart.itemsChanged;
            if (newValue is INotifyCollectionChanged newItems)
                newItems.CollectionChanged += chart.itemsChanged;
            chart.Rebuild();
        }

        void Rebuild()
        {
            if (itemTemplate != null)
            {
                // The template view gets no BindingContext of its own here, so it inherits the
                // card's context. A new view is created on every Rebuild.
                body.Content = itemTemplate.CreateContent() as View;
                return;
            }
            // Items that are not ProfileChartDTO are skipped. A null or empty source, or one with
            // no such items, leaves the body empty.
            var entries = ItemsSource?.OfType<ProfileChartDTO>().ToList();
            if (entries == null || entries.Count == 0)
            {
                body.Content = null;
                return;
            }
            var grid = new Grid { ColumnSpacing = 8, RowSpacing = 6 };
            for (int i = 0; i < entries.Count; i++)
            {
                // Only the drawn length is clamped; the number label shows the raw Percentage. A
                // value of 130 with MaxValue 100 draws a full bar labelled 130.
                double value = Math.Clamp(entries[i].Percentage, 0, maxValue);
                var name = new Label { Text = entries[i].Name, FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)) };
                var number = new Label { Text = entries[i].Percentage.ToString("0.#"), FontSize = name.FontSize };
                if (chartType == StatsChartType.Bar)
                {
                    var column = new Grid { HeightRequest = 120, RowSpacing = 0 };
                    // Two star rows split the fixed 120 height by proportion. With MaxValue 100
                    // and value 30, the empty top row gets 70* and the filled bottom row 30*, so
                    // the box fills 30% from the bottom.
                    column.RowDefinitions.Add(new RowDefinition { Height = new GridLength(maxValue - value, GridUnitType.Star) });
                    column.RowDefinitions.Add(new RowDefinition { Height = new GridLength(value, GridUnitType.Star) });
                    column.Children.Add(new BoxView { Color = HeaderBackgroundColor }, 0, 1);
                    grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                    name.HorizontalTextAlignment = number.HorizontalTextAlignment = TextAlignment.Center;
                    // Each entry is one column of the outer grid, with the number on row 0, the
                    // bar on row 1 and the name on row 2.
                    grid.Children.Add(number, i, 0);
                    grid.Children.Add(column, i, 1);
                    grid.Children.Add(name, i, 2);
                }
                else
                {
                    var bar = new Grid { ColumnSpacing = 0, HeightRequest = 14, VerticalOptions = LayoutOptions.Center, BackgroundColor = Color.FromRgba(0, 0, 0, 0.08) };
                    // The horizontal version works the same way: value 30 of 100 gives a 30*
                    // filled column and a 70* column over a faint grey track. The BoxView sits in
                    // column 0, the filled part.
                    bar.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(value, GridUnitType.Star) });
                    bar.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(maxValue - value, GridUnitType.Star) });
                    bar.Children.Add(new BoxView { Color = HeaderBackgroundColor });
                    // The three outer columns (name 2*, bar 3*, number auto) are defined only
                    // once, on the first entry. Every entry then takes its own row.
                    if (i == 0)
                    {
                        grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(2, GridUnitType.Star) });
                        grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(3, GridUnitType.Star) });
                        grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                    }
                    grid.Children.Add(name, 0, i);
                    grid.Children.Add(bar, 1, i);
                    grid.Children.Add(number, 2, i);
                }
            }
            body.Content = grid;
        }
    }
}
