// Stand-in for Syncfusion.SfListView.XForms (not served here): written from the app's calls.
using System;
using Xamarin.Forms;

namespace Syncfusion.ListView.XForms
{
    public enum AutoFitMode { None, Height, DynamicHeight }
    public enum SelectionMode { None, Single, SingleDeselect, Multiple }
    public enum Orientation { Vertical, Horizontal }

    public class ItemTappedEventArgs : EventArgs
    {
        public ItemTappedEventArgs(object itemData) { ItemData = itemData; }
        public object ItemData { get; }
    }

    public class SwipeEndedEventArgs : EventArgs
    {
        public SwipeEndedEventArgs(object itemData, double swipeOffset) { ItemData = itemData; SwipeOffset = swipeOffset; }
        public object ItemData { get; }
        public double SwipeOffset { get; }
    }

    public abstract class LayoutManager { }

    public class GridLayout : LayoutManager
    {
        public int SpanCount { get; set; } = 1;
    }

    public class ExtendedScrollView : ScrollView { }
}

namespace Syncfusion.ListView.XForms.Control { internal static class NamespaceMarker { } }
namespace Syncfusion.ListView.XForms.Helpers { internal static class NamespaceMarker { } }
