/*
 * Code-behind for a popup page whose layout comes entirely from its XAML, which is compiled at
 * build time.
 */
using FenbeTo.Mobile.Validators.Implementations;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Rg.Plugins.Popup.Pages;

namespace FenbeTo.Mobile.Views.Accounts
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SignupParent : PopupPage
    {
        public SignupParent()
        {
            // Builds the page's controls from the compiled XAML markup.
            InitializeComponent();
        }
    }
}
