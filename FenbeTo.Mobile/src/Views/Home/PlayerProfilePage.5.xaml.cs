/*
 * Xamarin.Forms page code-behind; its constructor just builds the layout declared in XAML.
 */
using FenbeTo.Mobile.ViewModels.Home;
using Xamarin.Forms;

namespace FenbeTo.Mobile.Views.Home
{
    public partial class PlayerProfilePage : ContentPage
    {
        public PlayerProfilePage()
        {
            // Must run first, or the XAML-named controls stay null.
            InitializeComponent();
        }
    }
}
