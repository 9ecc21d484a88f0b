using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FenbeTo.Mobile.Views.Events
{
    public partial class AddEventPage : ContentPage
    {
        public AddEventPage()
        {
            // Loads the XAML layout; named controls stay null until this runs.
            InitializeComponent();
        }
    }
}
