// Stand-in for Plugin.Badge.Abstractions (not served here): written from the app's calls.
using Xamarin.Forms;

namespace Plugin.Badge.Abstractions
{
    // The badge text shown on a tab page's tab.
    public static class TabBadge
    {
        public static readonly BindableProperty BadgeTextProperty =
            BindableProperty.CreateAttached("BadgeText", typeof(string), typeof(TabBadge), default(string));

        public static string GetBadgeText(BindableObject view) => (string)view.GetValue(BadgeTextProperty);

        public static void SetBadgeText(BindableObject view, string value) => view.SetValue(BadgeTextProperty, value);
    }
}
