/*
 * Code-behind for a Xamarin.Forms page whose content is declared in XAML.
 */
using Xamarin.Forms;

namespace FenbeTo.Mobile.Views.Parents
{
    public partial class ParentPage : ContentPage
    {
        public ParentPage()
        {
            // Loads the page's XAML-declared controls.
            InitializeComponent();
        }
    }
}
