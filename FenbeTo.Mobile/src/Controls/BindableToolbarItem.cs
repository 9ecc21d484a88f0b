using Xamarin.Forms;

namespace FenbeTo.Mobile.Controls
{
    /// <summary>
    /// Toolbar item that can be hidden: while IsVisible is false it is taken out of its page's
    /// ToolbarItems, and it is put back when IsVisible turns true.
    /// </summary>
    public class BindableToolbarItem : ToolbarItem
    {
        public static readonly BindableProperty IsVisibleProperty = BindableProperty.Create(
            nameof(IsVisible), typeof(bool), typeof(BindableToolbarItem), true, propertyChanged: (b, o, n) => ((BindableToolbarItem)b).Apply());

        Page page;

        public bool IsVisible
        {
            get => (bool)GetValue(IsVisibleProperty);
            set => SetValue(IsVisibleProperty, value);
        }

        protected override void OnParentSet()
        {
            base.OnParentSet();
            if (Parent is Page parent)
            {
                page = parent;
                // Not from inside the page's own ToolbarItems change notification.
                Device.BeginInvokeOnMainThread(Apply);
            }
        }

        void Apply()
        {
            if (page == null)
                return;
            bool shown = page.ToolbarItems.Contains(this);
            if (IsVisible && !shown)
                page.ToolbarItems.Add(this);
            else if (!IsVisible && shown)
                page.ToolbarItems.Remove(this);
        }
    }
}
