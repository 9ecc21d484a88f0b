/*
 * Code-behind for a Xamarin.Forms page whose content is built from its XAML.
 */
using Xamarin.Forms;

namespace FenbeTo.Mobile.Views.Events
{
    public partial class EventsLandingPage : ContentPage
    {
        public EventsLandingPage()
        {
            InitializeComponent();
        }
    }
}
