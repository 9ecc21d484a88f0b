// Stand-in for Syncfusion.SfListView.XForms (not served here): written from the app's calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Syncfusion.DataSource;
using ListDataSource = Syncfusion.DataSource.DataSource;
using Xamarin.Forms;

namespace Syncfusion.ListView.XForms
{
    // A headless list: one view per shown entry (header, group headers, items, footer), built from the
    // templates over DataSource.DisplayItems. RaiseItemTapped/RaiseSwipeEnded are the hooks a host or
    // test calls in place of a finger.
    public class SfListView : ContentView
    {
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(
            nameof(ItemsSource), typeof(IEnumerable), typeof(SfListView), null,
            propertyChanged: (b, o, n) => ((SfListView)b).FeedDataSource());

        public static readonly BindableProperty DataSourceProperty = BindableProperty.Create(
            "DataSource", typeof(ListDataSource), typeof(SfListView), null,
            propertyChanged: (b, o, n) => ((SfListView)b).OnDataSourceChanged((ListDataSource)o, (ListDataSource)n),
            defaultValueCreator: b => ((SfListView)b).CreateDefaultDataSource());

        public static readonly BindableProperty TapCommandProperty = BindableProperty.Create(
            nameof(TapCommand), typeof(ICommand), typeof(SfListView));

        public static readonly BindableProperty SelectedItemProperty = BindableProperty.Create(
            nameof(SelectedItem), typeof(object), typeof(SfListView), null, BindingMode.TwoWay);

        readonly ExtendedScrollView scroll = new ExtendedScrollView();
        readonly List<object> shown = new List<object>();
        DataTemplate itemTemplate, headerTemplate, footerTemplate, groupHeaderTemplate;
        LayoutManager layoutManager;
        Orientation orientation;
        bool loaded;

        public SfListView()
        {
            Content = scroll;
        }

        public event EventHandler<ItemTappedEventArgs> ItemTapped;
        public event EventHandler<SwipeEndedEventArgs> SwipeEnded;
        public event EventHandler Loaded;

        public IEnumerable ItemsSource { get => (IEnumerable)GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
        public ListDataSource DataSource { get => (ListDataSource)GetValue(DataSourceProperty); set => SetValue(DataSourceProperty, value); }
        public ICommand TapCommand { get => (ICommand)GetValue(TapCommandProperty); set => SetValue(TapCommandProperty, value); }
        public object SelectedItem { get => GetValue(SelectedItemProperty); set => SetValue(SelectedItemProperty, value); }
        public object TapCommandParameter { get; set; }

        public DataTemplate ItemTemplate { get => itemTemplate; set { itemTemplate = value; Rebuild(); } }
        public DataTemplate HeaderTemplate { get => headerTemplate; set { headerTemplate = value; Rebuild(); } }
        public DataTemplate FooterTemplate { get => footerTemplate; set { footerTemplate = value; Rebuild(); } }
        public DataTemplate GroupHeaderTemplate { get => groupHeaderTemplate; set { groupHeaderTemplate = value; Rebuild(); } }
        public DataTemplate RightSwipeTemplate { get; set; }
        public LayoutManager LayoutManager { get => layoutManager; set { layoutManager = value; Rebuild(); } }
        public Orientation Orientation { get => orientation; set { orientation = value; Rebuild(); } }
        public bool IsScrollBarVisible
        {
            get => scroll.VerticalScrollBarVisibility != ScrollBarVisibility.Never;
            set => scroll.VerticalScrollBarVisibility = scroll.HorizontalScrollBarVisibility = value ? ScrollBarVisibility.Default : ScrollBarVisibility.Never;
        }

        public SelectionMode SelectionMode { get; set; } = SelectionMode.Single;
        public Color SelectionBackgroundColor { get; set; }
        public bool AllowSwiping { get; set; }
        public double SwipeOffset { get; set; } = 100;

        // Sizing and stickiness matter only to a drawn list; they are kept as set.
        public AutoFitMode AutoFitMode { get; set; }
        public bool AllowGroupExpandCollapse { get; set; }
        public bool IsStickyHeader { get; set; }
        public bool IsStickyGroupHeader { get; set; }
        public double ItemSize { get; set; }
        public double GroupHeaderSize { get; set; }
        public Thickness ItemSpacing { get; set; }

        // Taps a shown entry (an item, or a group's GroupResult): selects it as SelectionMode says,
        // raises ItemTapped and runs TapCommand with TapCommandParameter, else with the same event args.
        public void RaiseItemTapped(object item)
        {
            if (!shown.Contains(item))
                throw new InvalidOperationException("The item is not shown in this list.");
            if (SelectionMode == SelectionMode.SingleDeselect && Equals(SelectedItem, item))
                SelectedItem = null;
            else if (SelectionMode != SelectionMode.None)
                SelectedItem = item;
            var args = new ItemTappedEventArgs(item);
            ItemTapped?.Invoke(this, args);
            var parameter = TapCommandParameter ?? args;
            if (TapCommand != null && TapCommand.CanExecute(parameter))
                TapCommand.Execute(parameter);
        }

        // Swipes a shown item by the given distance (never past SwipeOffset) and raises SwipeEnded.
        public void RaiseSwipeEnded(object item, double offset)
        {
            if (!shown.Contains(item))
                throw new InvalidOperationException("The item is not shown in this list.");
            if (AllowSwiping)
                SwipeEnded?.Invoke(this, new SwipeEndedEventArgs(item, Math.Min(offset, SwipeOffset)));
        }

        // No swipe view is drawn here, so there is nothing to close.
        public void ResetSwipe(bool animated) { }

        public void ScrollTo(double offset, bool animated)
        {
            // The animated argument is ignored here and the position is set at once. Syncfusion's
            // list animates the scroll when it is true.
            var controller = (IScrollViewController)scroll;
            if (Orientation == Orientation.Horizontal) controller.SetScrolledPosition(offset, 0);
            else controller.SetScrolledPosition(0, offset);
        }

        protected override void OnParentSet()
        {
            base.OnParentSet();
            if (Parent != null && !loaded)
            {
                loaded = true;
                Device.BeginInvokeOnMainThread(() => Loaded?.Invoke(this, EventArgs.Empty));
            }
        }

        ListDataSource CreateDefaultDataSource()
        {
            var dataSource = new ListDataSource { Source = ItemsSource };
            dataSource.DisplayItemsChanged += OnDisplayItemsChanged;
            return dataSource;
        }

        void OnDataSourceChanged(ListDataSource oldSource, ListDataSource newSource)
        {
            if (oldSource != null) oldSource.DisplayItemsChanged -= OnDisplayItemsChanged;
            if (newSource != null) newSource.DisplayItemsChanged += OnDisplayItemsChanged;
            FeedDataSource(newSource);
        }

        void FeedDataSource() => FeedDataSource(this.DataSource);

        void FeedDataSource(ListDataSource dataSource)
        {
            if (dataSource != null) dataSource.Source = ItemsSource;
            else Rebuild();
        }

        void OnDisplayItemsChanged(object sender, EventArgs e) => Rebuild();

        void Rebuild()
        {
            var dataSource = (ListDataSource)GetValue(DataSourceProperty);
            shown.Clear();
            // This stub builds a view for every shown entry, and builds them all again on each
            // change. Syncfusion's list creates views only for the rows in view and reuses them
            // while scrolling.
            shown.AddRange(dataSource != null ? dataSource.DisplayItems : ItemsSource?.Cast<object>() ?? Enumerable.Empty<object>());
            var cells = new List<(View view, bool fullRow)>();
            AddCell(cells, HeaderTemplate, null, true);
            foreach (var entry in shown)
            {
                if (entry is GroupResult) AddCell(cells, GroupHeaderTemplate, entry, true);
                else AddCell(cells, ItemTemplate, entry, false);
            }
            AddCell(cells, FooterTemplate, null, true);
            scroll.Orientation = Orientation == Orientation.Horizontal ? ScrollOrientation.Horizontal : ScrollOrientation.Vertical;
            scroll.Content = LayoutManager is GridLayout grid ? GridBody(cells, Math.Max(1, grid.SpanCount)) : StackBody(cells);
        }

        // A template's view; entries get their own binding context, headers and footers inherit the list's.
        void AddCell(List<(View, bool)> cells, DataTemplate template, object entry, bool fullRow)
        {
            if (template is DataTemplateSelector selector) template = selector.SelectTemplate(entry, this);
            if (template == null) return;
            var content = template.CreateContent();
            var view = content is ViewCell cell ? cell.View : content as View;
            if (view == null) return;
            if (entry != null) { if (content is ViewCell c) c.BindingContext = entry; view.BindingContext = entry; }
            cells.Add((view, fullRow));
        }

        View StackBody(List<(View view, bool fullRow)> cells)
        {
            var stack = new StackLayout
            {
                Spacing = 0,
                Orientation = Orientation == Orientation.Horizontal ? StackOrientation.Horizontal : StackOrientation.Vertical
            };
            foreach (var c in cells) stack.Children.Add(c.view);
            return stack;
        }

        static View GridBody(List<(View view, bool fullRow)> cells, int span)
        {
            var grid = new Grid { RowSpacing = 0, ColumnSpacing = 0 };
            for (var i = 0; i < span; i++) grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            int row = 0, column = 0;
            foreach (var (view, fullRow) in cells)
            {
                if (fullRow && column > 0) { row++; column = 0; }
                Grid.SetRow(view, row);
                Grid.SetColumn(view, column);
                if (fullRow) Grid.SetColumnSpan(view, span);
                if (fullRow || ++column == span) { row++; column = 0; }
                grid.Children.Add(view);
            }
            return grid;
        }
    }
}
