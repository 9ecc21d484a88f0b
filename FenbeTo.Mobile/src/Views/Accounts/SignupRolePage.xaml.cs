/*
 * A popup page with no logic of its own; its content is built from compiled XAML.
 */
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FenbeTo.Mobile.Views.Accounts
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SignupRolePage : PopupPage
    {
        public SignupRolePage()
        {
            // Builds the elements declared in XAML; controls named in the markup are null until
            // this runs.
            InitializeComponent();
        }
    }
}
