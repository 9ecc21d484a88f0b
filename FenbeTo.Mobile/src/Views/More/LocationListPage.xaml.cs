/*
 * Code-behind for a Xamarin.Forms page whose content is defined in XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace FenbeTo.Mobile.Views.More
{
    public partial class LocationListPage : ContentPage
    {
        public LocationListPage()
        {
            // Loads the XAML content; named elements are unusable before this call.
            InitializeComponent();
        }
    }
}
