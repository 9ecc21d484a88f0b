/*
 * Xamarin.Forms page whose content comes entirely from its XAML markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FenbeTo.Mobile.Views.Events
{
    public partial class AddEventPage : ContentPage
    {
        public AddEventPage()
        {
            // Builds the controls declared in the XAML; they are unusable before this.
            InitializeComponent();
        }
    }
}
