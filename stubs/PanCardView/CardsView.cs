// Stand-in for PanCardView (not served here): written from the app's calls.
using System.Collections;
using System.Collections.Specialized;
using System.Linq;
using Xamarin.Forms;

namespace PanCardView
{
    // Shows the item at SelectedIndex of ItemsSource through ItemTemplate (a DataTemplateSelector is
    // asked for each item). Other children, such as an IndicatorsControl, stay on top of the card.
    public class CardsView : AbsoluteLayout
    {
        public static readonly BindableProperty ItemsSourceProperty =
            BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(CardsView),
                propertyChanged: (b, o, n) => ((CardsView)b).OnItemsSourceChanged(o as INotifyCollectionChanged, n as INotifyCollectionChanged));

        public static readonly BindableProperty ItemTemplateProperty =
            BindableProperty.Create(nameof(ItemTemplate), typeof(DataTemplate), typeof(CardsView),
                propertyChanged: (b, o, n) => ((CardsView)b).ShowCurrent());

        public static readonly BindableProperty SelectedIndexProperty =
            BindableProperty.Create(nameof(SelectedIndex), typeof(int), typeof(CardsView), 0, BindingMode.TwoWay,
                propertyChanged: (b, o, n) => ((CardsView)b).ShowCurrent());

        public static readonly BindableProperty IsCyclicalProperty =
            BindableProperty.Create(nameof(IsCyclical), typeof(bool), typeof(CardsView), false);

        View current;

        public IEnumerable ItemsSource
        {
            get => (IEnumerable)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public DataTemplate ItemTemplate
        {
            get => (DataTemplate)GetValue(ItemTemplateProperty);
            set => SetValue(ItemTemplateProperty, value);
        }

        public int SelectedIndex
        {
            get => (int)GetValue(SelectedIndexProperty);
            set => SetValue(SelectedIndexProperty, value);
        }

        public bool IsCyclical
        {
            get => (bool)GetValue(IsCyclicalProperty);
            set => SetValue(IsCyclicalProperty, value);
        }

        int ItemsCount => ItemsSource?.Cast<object>().Count() ?? 0;

        // The card on show (what a test reads).
        public View CurrentView => current;

        // What a swipe does: moves to the next (+1) or previous (-1) card, wrapping round when cyclical.
        public void Swipe(int step)
        {
            int count = ItemsCount;
            if (count == 0)
                return;
            int index = SelectedIndex + step;
            if (IsCyclical)
                index = ((index % count) + count) % count;
            if (index >= 0 && index < count)
                SelectedIndex = index;
        }

        void OnItemsSourceChanged(INotifyCollectionChanged oldItems, INotifyCollectionChanged newItems)
        {
            if (oldItems != null)
                oldItems.CollectionChanged -= OnItemsChanged;
            if (newItems != null)
                newItems.CollectionChanged += OnItemsChanged;
            ShowCurrent();
        }

        void OnItemsChanged(object sender, NotifyCollectionChangedEventArgs e) => ShowCurrent();

        void ShowCurrent()
        {
            if (current != null)
                Children.Remove(current);
            current = null;

            var item = ItemsSource?.Cast<object>().ElementAtOrDefault(SelectedIndex);
            if (item != null && ItemTemplate != null)
            {
                var template = ItemTemplate is DataTemplateSelector selector ? selector.SelectTemplate(item, this) : ItemTemplate;
                current = (View)template.CreateContent();
                current.BindingContext = item;
                SetLayoutBounds(current, new Rectangle(0, 0, 1, 1));
                SetLayoutFlags(current, AbsoluteLayoutFlags.All);
                Children.Insert(0, current);
            }
            foreach (var indicators in Children.OfType<Controls.IndicatorsControl>())
                indicators.Update(SelectedIndex, ItemsCount);
        }

        protected override void OnChildAdded(Element child)
        {
            base.OnChildAdded(child);
            if (child is Controls.IndicatorsControl indicators)
                indicators.Update(SelectedIndex, ItemsCount);
        }
    }

    public class CarouselView : CardsView
    {
    }
}

namespace PanCardView.Controls
{
    // One dot per card; the selected one is drawn opaque, the others faded.
    public class IndicatorsControl : StackLayout
    {
        public IndicatorsControl()
        {
            Orientation = StackOrientation.Horizontal;
            HorizontalOptions = LayoutOptions.Center;
            VerticalOptions = LayoutOptions.End;
            AbsoluteLayout.SetLayoutBounds(this, new Rectangle(0.5, 1, -1, -1));
            AbsoluteLayout.SetLayoutFlags(this, AbsoluteLayoutFlags.PositionProportional);
        }

        /// <summary>
        /// Never applied here: the dots are fixed white boxes and opacity marks the selected one,
        /// while PanCardView styles its indicators with these.
        /// </summary>
        public Style SelectedIndicatorStyle { get; set; }
        public Style UnselectedIndicatorStyle { get; set; }
        /// <summary>
        /// Unused; PanCardView fades the indicators out after this time.
        /// </summary>
        public int ToFadeDuration { get; set; }

        internal void Update(int selectedIndex, int count)
        {
            while (Children.Count > count)
                Children.RemoveAt(Children.Count - 1);
            while (Children.Count < count)
                Children.Add(new BoxView { WidthRequest = 10, HeightRequest = 10, CornerRadius = 5, Color = Color.White });
            for (int i = 0; i < count; i++)
                Children[i].Opacity = i == selectedIndex ? 1 : 0.4;
        }
    }
}

namespace PanCardView.Processors
{
    // The app imports this namespace without using a member from it.
    internal static class ProcessorsNamespace
    {
    }
}
