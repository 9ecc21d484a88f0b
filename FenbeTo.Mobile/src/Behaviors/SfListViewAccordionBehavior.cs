/*
 * Attaches to an SfListView and, on each tap, uses reflection to read and write a bool IsExpanded
 * property on the tapped item and on every item in ItemsSource.
 */
using System.Collections;
using Syncfusion.ListView.XForms;
using Xamarin.Forms;

namespace FenbeTo.Mobile.Behaviors
{
    /// <summary>
    /// Accordion list: tapping an item expands it (its IsExpanded turns true) and collapses every
    /// other item; tapping the expanded item collapses it.
    /// </summary>
    public class SfListViewAccordionBehavior : Behavior<SfListView>
    {
        protected override void OnAttachedTo(SfListView bindable)
        {
            base.OnAttachedTo(bindable);
            // Subscribed here and removed in OnDetachingFrom, so a detached list no longer calls
            // this behavior.
            bindable.ItemTapped += OnItemTapped;
        }

        protected override void OnDetachingFrom(SfListView bindable)
        {
            bindable.ItemTapped -= OnItemTapped;
            base.OnDetachingFrom(bindable);
        }

        static void OnItemTapped(object sender, Syncfusion.ListView.XForms.ItemTappedEventArgs e)
        {
            // Leaves the list as it is when ItemsSource is not enumerable or the tap carried no
            // item data.
            if (((SfListView)sender).ItemsSource is not IEnumerable items || e.ItemData == null)
                return;
            var property = e.ItemData.GetType().GetProperty("IsExpanded");
            if (property == null)
                return;
            // The tapped item's new state is the inverse of its current one; a non-bool IsExpanded
            // makes this cast throw.
            bool expand = !(bool)property.GetValue(e.ItemData);
            foreach (var item in items)
            {
                var itemProperty = item?.GetType().GetProperty("IsExpanded");
                // Only the tapped item can end up true. Example: tapping an already expanded item
                // gives expand false, so every item, that one included, ends false.
                bool expanded = ReferenceEquals(item, e.ItemData) && expand;
                // Skips null items and items without IsExpanded, and calls the setter only when
                // the value changes, so unchanged items are left alone.
                if (itemProperty != null && (bool)itemProperty.GetValue(item) != expanded)
                    itemProperty.SetValue(item, expanded);
            }
        }
    }
}
