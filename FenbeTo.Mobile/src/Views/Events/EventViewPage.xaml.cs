/*
 * Xamarin.Forms page whose constructor loads its XAML-declared layout through InitializeComponent.
 */
using Xamarin.Forms;

namespace FenbeTo.Mobile.Views.Events
{
    public partial class EventViewPage : ContentPage
    {
        public EventViewPage()
        {
            InitializeComponent();
        }
    }
}
