// Stand-in for Xamarin.Forms.StateSquid (not served here): written from the app's calls.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Xamarin.Forms.StateSquid
{
    public enum State
    {
        None,
        Loading,
        Empty
    }

    // The view a layout shows instead of its own children while its CurrentState equals StateKey.
    public class StateView : ContentView
    {
        public static readonly BindableProperty StateKeyProperty =
            BindableProperty.Create(nameof(StateKey), typeof(State), typeof(StateView), State.None);

        public State StateKey
        {
            get => (State)GetValue(StateKeyProperty);
            set => SetValue(StateKeyProperty, value);
        }
    }

    // Attached to a layout: with CurrentState None the layout shows its own children; otherwise they
    // are hidden and the StateView whose StateKey matches is shown in their place (nothing if none matches).
    public static class StateLayout
    {
        public static readonly BindableProperty CurrentStateProperty =
            BindableProperty.CreateAttached("CurrentState", typeof(State), typeof(StateLayout), State.None,
                propertyChanged: (b, o, n) => Apply(b));

        public static readonly BindableProperty StateViewsProperty =
            BindableProperty.CreateAttached("StateViews", typeof(IList<StateView>), typeof(StateLayout), null,
                defaultValueCreator: b =>
                {
                    var list = new ObservableCollection<StateView>();
                    list.CollectionChanged += (s, e) => Apply(b);
                    if (b is Layout<View> layout)
                        layout.ChildAdded += (s, e) => HideIfStateShown(layout, (View)e.Element);
                    return list;
                });

        // The state view a layout shows now, and the visibility its own children had before.
        static readonly BindableProperty ShownProperty =
            BindableProperty.CreateAttached("Shown", typeof(StateView), typeof(StateLayout), null);

        static readonly BindableProperty WasVisibleProperty =
            BindableProperty.CreateAttached("WasVisible", typeof(bool), typeof(StateLayout), true);

        public static State GetCurrentState(BindableObject b) => (State)b.GetValue(CurrentStateProperty);

        public static void SetCurrentState(BindableObject b, State value) => b.SetValue(CurrentStateProperty, value);

        public static IList<StateView> GetStateViews(BindableObject b) => (IList<StateView>)b.GetValue(StateViewsProperty);

        public static void SetStateViews(BindableObject b, IList<StateView> value) => b.SetValue(StateViewsProperty, value);

        static void Apply(BindableObject b)
        {
            if (!(b is Layout<View> layout))
                return;

            var state = GetCurrentState(b);
            var wanted = state == State.None ? null : GetStateViews(b).FirstOrDefault(v => v.StateKey == state);
            var shown = (StateView)b.GetValue(ShownProperty);
            if (wanted == shown)
                return;

            b.SetValue(ShownProperty, wanted);
            if (shown != null)
                layout.Children.Remove(shown);
            else
                foreach (var child in layout.Children)
                    Hide(child);

            if (wanted == null)
            {
                foreach (var child in layout.Children)
                    child.IsVisible = (bool)child.GetValue(WasVisibleProperty);
            }
            else
            {
                if (layout is Grid grid)
                {
                    Grid.SetRowSpan(wanted, System.Math.Max(1, grid.RowDefinitions.Count));
                    Grid.SetColumnSpan(wanted, System.Math.Max(1, grid.ColumnDefinitions.Count));
                }
                layout.Children.Add(wanted);
            }
        }

        // A child added while a state view is shown stays hidden until the state goes back to None.
        static void HideIfStateShown(Layout<View> layout, View child)
        {
            var shown = (StateView)layout.GetValue(ShownProperty);
            if (shown != null && child != shown)
                Hide(child);
        }

        static void Hide(View child)
        {
            child.SetValue(WasVisibleProperty, child.IsVisible);
            child.IsVisible = false;
        }
    }
}
