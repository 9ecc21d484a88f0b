/*
 * Builds a template whose view is a stack layout showing the bound context's Matches, with one
 * child view per item made by CreateMatchItemView.
 */
using System.Net.Http;
using System.Net.Http.Headers;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FenbeTo.Mobile.Views.Home
{
    public partial class PlayerProfilePage : ContentPage
    {
        private DataTemplate CreateMatchesTemplate()
        {
            return new DataTemplate(() =>
            {
                var matchesLayout = new StackLayout();
                // The path resolves against the binding context each created layout inherits.
                matchesLayout.SetBinding(BindableLayout.ItemsSourceProperty, new Binding("Matches"));
                BindableLayout.SetItemTemplate(matchesLayout, new DataTemplate(CreateMatchItemView));
                return matchesLayout;
            });
        }
    }
}
