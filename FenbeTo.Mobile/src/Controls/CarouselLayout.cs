/*
 * Shows one item of ItemsSource at a time in a two-row grid, with the item view in one row and a
 * row of dots in the other. Changes to the source, its collection, SelectedIndex, the indicator
 * colours or the template all lead to Refresh. Refresh rebuilds the item view only when the shown
 * item changes, then resizes and recolours the dots. Swipes go through Move, which only sets
 * SelectedIndex and lets that property's callback run Refresh. Position swaps the two rows through
 * Place.
 */
using System.Collections;
using System.Collections.Specialized;
using System.Linq;
using Xamarin.Forms;

namespace FenbeTo.Mobile.Controls
{
    /// <summary>
    /// Shows one item of ItemsSource at a time (made from ItemTemplate) with a row of dots; a swipe
    /// left or right moves SelectedIndex (two-way) to the next or previous item.
    /// </summary>
    public class CarouselLayout : Grid
    {
        public enum IndicatorPosition { Top, Bottom }

        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(
            nameof(ItemsSource), typeof(IEnumerable), typeof(CarouselLayout), propertyChanged: OnItemsSourceChanged);
        /// <summary>
        /// Two-way, so an index changed by a swipe flows back to the bound source. Refresh clamps
        /// the index for display but never writes the clamped value back.
        /// </summary>
        public static readonly BindableProperty SelectedIndexProperty = BindableProperty.Create(
            nameof(SelectedIndex), typeof(int), typeof(CarouselLayout), 0, BindingMode.TwoWay, propertyChanged: (b, o, n) => ((CarouselLayout)b).Refresh());
        public static readonly BindableProperty SelectedIndicatorColorProperty = BindableProperty.Create(
            nameof(SelectedIndicatorColor), typeof(Color), typeof(CarouselLayout), Color.Black, propertyChanged: (b, o, n) => ((CarouselLayout)b).Refresh());
        public static readonly BindableProperty UnSelectedIndicatorColorProperty = BindableProperty.Create(
            nameof(UnSelectedIndicatorColor), typeof(Color), typeof(CarouselLayout), Color.Gray, propertyChanged: (b, o, n) => ((CarouselLayout)b).Refresh());

        readonly ContentView current = new ContentView();
        readonly StackLayout dots = new StackLayout { Orientation = StackOrientation.Horizontal, HorizontalOptions = LayoutOptions.Center, Padding = 5 };
        /// <summary>
        /// One delegate instance, so the handler added to a collection is the same one removed when
        /// ItemsSource changes.
        /// </summary>
        readonly NotifyCollectionChangedEventHandler itemsChanged;
        IndicatorPosition position = IndicatorPosition.Bottom;
        DataTemplate itemTemplate;
        /// <summary>
        /// The item whose view is currently shown. Refresh compares it by reference and skips
        /// recreating the view when the selected item is unchanged.
        /// </summary>
        object shownItem;

        public CarouselLayout()
        {
            itemsChanged = (s, e) => Refresh();
            RowSpacing = 0;
            RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            Children.Add(current);
            Children.Add(dots);
            Place();
            var left = new SwipeGestureRecognizer { Direction = SwipeDirection.Left };
            // A left swipe advances to the next item and a right swipe goes back to the previous
            // one.
            left.Swiped += (s, e) => Move(1);
            var right = new SwipeGestureRecognizer { Direction = SwipeDirection.Right };
            right.Swiped += (s, e) => Move(-1);
            current.GestureRecognizers.Add(left);
            current.GestureRecognizers.Add(right);
        }

        public IEnumerable ItemsSource
        {
            get => (IEnumerable)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public int SelectedIndex
        {
            get => (int)GetValue(SelectedIndexProperty);
            set => SetValue(SelectedIndexProperty, value);
        }

        public Color SelectedIndicatorColor
        {
            get => (Color)GetValue(SelectedIndicatorColorProperty);
            set => SetValue(SelectedIndicatorColorProperty, value);
        }

        public Color UnSelectedIndicatorColor
        {
            get => (Color)GetValue(UnSelectedIndicatorColorProperty);
            set => SetValue(UnSelectedIndicatorColorProperty, value);
        }

        public IndicatorPosition Position
        {
            get => position;
            set { position = value; Place(); }
        }

        public DataTemplate ItemTemplate
        {
            get => itemTemplate;
            // Clearing shownItem forces Refresh to build a view from the new template even when
            // the selected item is the same.
            set { itemTemplate = value; shownItem = null; Refresh(); }
        }

        static void OnItemsSourceChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var carousel = (CarouselLayout)bindable;
            // Unhooks the old collection first, so a replaced source no longer triggers Refresh.
            if (oldValue is INotifyCollectionChanged oldItems)
                oldItems.CollectionChanged -= carousel.itemsChanged;
            if (newValue is INotifyCollectionChanged newItems)
                newItems.CollectionChanged += carousel.itemsChanged;
            carousel.Refresh();
        }

        void Place()
        {
            SetRow(current, position == IndicatorPosition.Top ? 1 : 0);
            SetRow(dots, position == IndicatorPosition.Top ? 0 : 1);
            RowDefinitions[0].Height = position == IndicatorPosition.Top ? GridLength.Auto : GridLength.Star;
            RowDefinitions[1].Height = position == IndicatorPosition.Top ? GridLength.Star : GridLength.Auto;
        }

        void Move(int step)
        {
            int count = ItemsSource?.Cast<object>().Count() ?? 0;
            int index = SelectedIndex + step;
            // Swipes stop at the ends: from index 0 a right swipe gives -1 and is ignored, and on
            // the last item a left swipe is ignored.
            if (index >= 0 && index < count)
                SelectedIndex = index;
        }

        void Refresh()
        {
            var items = ItemsSource?.Cast<object>().ToList();
            int count = items?.Count ?? 0;
            // The index is clamped for display only. With 3 items, an index of 5 shows item 2 and
            // -1 shows item 0. An empty or null source gives -1, meaning nothing is shown.
            int index = count == 0 ? -1 : System.Math.Clamp(SelectedIndex, 0, count - 1);
            object item = index < 0 ? null : items[index];
            if (item == null || itemTemplate == null)
                current.Content = null;
            else if (!ReferenceEquals(item, shownItem) || current.Content == null)
            {
                // When ItemTemplate is a DataTemplateSelector, it is asked for the concrete
                // template for this item. The new view's BindingContext is the item itself.
                var view = (itemTemplate is DataTemplateSelector selector ? selector.SelectTemplate(item, this) : itemTemplate).CreateContent() as View;
                if (view != null)
                    view.BindingContext = item;
                current.Content = view;
            }
            shownItem = item;

            // Dots are reused: surplus ones are removed from the end and missing ones are
            // appended, so going from 4 items to 2 removes two dots. Every dot is then recoloured,
            // with the one at the clamped index in SelectedIndicatorColor.
            while (dots.Children.Count > count)
                dots.Children.RemoveAt(dots.Children.Count - 1);
            while (dots.Children.Count < count)
                dots.Children.Add(new BoxView { WidthRequest = 8, HeightRequest = 8, CornerRadius = 4 });
            for (int i = 0; i < count; i++)
                ((BoxView)dots.Children[i]).Color = i == index ? SelectedIndicatorColor : UnSelectedIndicatorColor;
        }
    }
}
