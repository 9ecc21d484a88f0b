/*
 * Builds this page's controls from its XAML, which the attribute compiles at build time.
 */
using Xamarin.Forms.Xaml;

namespace FenbeTo.Mobile.Views.Accounts
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoginPage
    {
        public LoginPage()
        {
            InitializeComponent();
        }
    }
}
