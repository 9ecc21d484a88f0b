using Xamarin.Forms;

namespace FenbeTo.Mobile.Views.Events
{
    public partial class AddEventPage : ContentPage
    {
        /// <summary>
        /// Bindings resolve against the view model Prism autowires from the XAML.
        /// </summary>
        public AddEventPage()
        {
            InitializeComponent();
        }
    }
}
