/*
 * Code-behind for a popup page whose layout comes from compiled XAML and has no logic of its own.
 */
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FenbeTo.Mobile.Views.Accounts
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SignupCodePage : PopupPage
    {
        public SignupCodePage()
        {
            // Builds the XAML-defined controls; named elements are null before this runs.
            InitializeComponent();
        }
    }
}
