/*
 * Xamarin.Forms page whose XAML markup is compiled at build time; its constructor only loads that
 * markup.
 */
using FenbeTo.Mobile.ViewModels;
using Prism.Events;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FenbeTo.Mobile.Views.More
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LocationAddPage : ContentPage
    {
        public LocationAddPage()
        {
            // Builds the XAML-declared controls; named elements are null until this runs.
            InitializeComponent();
        }
    }
}
