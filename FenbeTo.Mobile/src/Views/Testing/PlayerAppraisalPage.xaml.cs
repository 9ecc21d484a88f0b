/*
 * Code-behind for a Xamarin.Forms page; its constructor only builds the page's declared UI.
 */
using Acr.UserDialogs;
using FenbeTo.Mobile.ViewModels;
using Syncfusion.XForms.Buttons;
using Xamarin.Forms;

namespace FenbeTo.Mobile.Views.Testing
{
    public partial class PlayerAppraisalPage : ContentPage
    {
        public PlayerAppraisalPage()
        {
            // Loads the page's XAML markup; its controls don't exist until this runs.
            this.InitializeComponent();
        }
    }
}
