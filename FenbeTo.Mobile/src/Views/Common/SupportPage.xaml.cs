/*
 * Xamarin.Forms page whose layout and content come wholly from its XAML.
 */
using Xamarin.Forms;

namespace FenbeTo.Mobile.Views.Common
{
    public partial class SupportPage : ContentPage
    {
        public SupportPage()
        {
            // Builds the XAML-declared controls; they don't exist before this call.
            InitializeComponent();
        }
    }
}
