// Stand-in for Syncfusion.DataSource.Portable (not served here): written from the app's calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;

namespace Syncfusion.DataSource
{
    public enum ListSortDirection { Ascending, Descending }

    public class SortDescriptor
    {
        public string PropertyName { get; set; }
        public ListSortDirection Direction { get; set; }
    }

    public class GroupDescriptor
    {
        public string PropertyName { get; set; }
    }

    // One group in DisplayItems: its key (group header templates bind {Binding Key}) and its items.
    public class GroupResult
    {
        public object Key { get; internal set; }
        public IReadOnlyList<object> Items { get; internal set; }
    }

    // Filters, sorts and groups Source; DisplayItems holds, in display order, each group's
    // GroupResult followed by its items (nested groups follow their parent's header).
    public class DataSource
    {
        IEnumerable source;

        public DataSource()
        {
            SortDescriptors.CollectionChanged += (s, e) => Refresh();
            GroupDescriptors.CollectionChanged += (s, e) => Refresh();
        }

        public ObservableCollection<SortDescriptor> SortDescriptors { get; } = new ObservableCollection<SortDescriptor>();
        public ObservableCollection<GroupDescriptor> GroupDescriptors { get; } = new ObservableCollection<GroupDescriptor>();
        public Predicate<object> Filter { get; set; }
        public IReadOnlyList<object> DisplayItems { get; private set; } = Array.Empty<object>();
        public event EventHandler DisplayItemsChanged;

        public IEnumerable Source
        {
            get => source;
            set
            {
                if (source is INotifyCollectionChanged oldList) oldList.CollectionChanged -= OnSourceChanged;
                source = value;
                if (source is INotifyCollectionChanged newList) newList.CollectionChanged += OnSourceChanged;
                Refresh();
            }
        }

        public void RefreshFilter() => Refresh();

        void OnSourceChanged(object sender, NotifyCollectionChangedEventArgs e) => Refresh();

        void Refresh()
        {
            var items = source == null ? new List<object>() : source.Cast<object>().Where(i => Filter == null || Filter(i)).ToList();
            IOrderedEnumerable<object> sorted = null;
            foreach (var d in SortDescriptors)
                sorted = ThenBy(sorted, items, i => ValueOf(i, d.PropertyName), d.Direction);
            var display = new List<object>();
            AddGroups(display, sorted?.ToList() ?? items, 0);
            DisplayItems = display;
            DisplayItemsChanged?.Invoke(this, EventArgs.Empty);
        }

        void AddGroups(List<object> display, List<object> items, int level)
        {
            if (level >= GroupDescriptors.Count)
            {
                display.AddRange(items);
                return;
            }
            var name = GroupDescriptors[level].PropertyName;
            var direction = SortDescriptors.FirstOrDefault(d => d.PropertyName == name)?.Direction ?? ListSortDirection.Ascending;
            var groups = items.GroupBy(i => ValueOf(i, name)).ToList();
            foreach (var g in ThenBy(null, groups, g => g.Key, direction))
            {
                var members = g.ToList();
                display.Add(new GroupResult { Key = g.Key, Items = members });
                AddGroups(display, members, level + 1);
            }
        }

        static IOrderedEnumerable<T> ThenBy<T>(IOrderedEnumerable<T> sorted, IEnumerable<T> items, Func<T, object> key, ListSortDirection direction)
        {
            var comparer = Comparer<object>.Default;
            if (sorted == null)
                return direction == ListSortDirection.Ascending ? items.OrderBy(key, comparer) : items.OrderByDescending(key, comparer);
            return direction == ListSortDirection.Ascending ? sorted.ThenBy(key, comparer) : sorted.ThenByDescending(key, comparer);
        }

        static object ValueOf(object item, string propertyName) =>
            item?.GetType().GetProperty(propertyName)?.GetValue(item);
    }
}
