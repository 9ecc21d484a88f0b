/*
 * Popup page code-behind whose layout comes entirely from XAML compiled at build time.
 */
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms.Xaml;

namespace FenbeTo.Mobile.Views.Accounts
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SignupAcademyPage : PopupPage
    {
        public SignupAcademyPage()
        {
            // Builds the XAML-defined controls; they don't exist before this call.
            InitializeComponent();
        }
    }
}
