// Stand-in for Syncfusion.SfTabView.XForms (not served here): written from the app's calls.
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using Xamarin.Forms;

namespace Syncfusion.XForms.TabView
{
    public enum TabDisplayMode { Text }
    public enum OverflowMode { Scroll }

    public class SelectionIndicatorSettings
    {
        public double StrokeThickness { get; set; }
        public Color Color { get; set; }
    }

    // One tab: its header text and the view it shows (the XAML child).
    public class SfTabItem : ContentView
    {
        public string Title { get; set; }
    }

    public class TabItemCollection : ObservableCollection<SfTabItem> { }

    // Holds every tab's view in one grid, so bindings reach all of them, and shows only the selected
    // one. SelectedIndex is how a host or test taps a tab header.
    [ContentProperty(nameof(Items))]
    public class SfTabView : ContentView
    {
        readonly Grid body = new Grid();
        TabItemCollection items;
        int selectedIndex;

        public SfTabView()
        {
            Content = body;
            Items = new TabItemCollection();
        }

        public TabItemCollection Items
        {
            get => items;
            set
            {
                if (items != null) items.CollectionChanged -= OnItemsChanged;
                items = value ?? new TabItemCollection();
                items.CollectionChanged += OnItemsChanged;
                Arrange();
            }
        }

        public int SelectedIndex { get => selectedIndex; set { selectedIndex = value; Arrange(); } }

        // Header looks only matter to a drawn tab strip; they are kept as set.
        public TabDisplayMode DisplayMode { get; set; }
        public bool EnableSwiping { get; set; }
        public OverflowMode OverflowMode { get; set; }
        public Color TabHeaderBackgroundColor { get; set; }
        public int VisibleHeaderCount { get; set; }
        public SelectionIndicatorSettings SelectionIndicatorSettings { get; set; }

        void OnItemsChanged(object sender, NotifyCollectionChangedEventArgs e) => Arrange();

        void Arrange()
        {
            body.Children.Clear();
            if (selectedIndex >= items.Count) selectedIndex = items.Count - 1;
            if (selectedIndex < 0) selectedIndex = 0;
            for (var i = 0; i < items.Count; i++)
            {
                items[i].IsVisible = i == selectedIndex;
                body.Children.Add(items[i]);
            }
        }
    }
}
