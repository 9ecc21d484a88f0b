/*
 * Popup page whose code-behind only builds the layout declared in its paired XAML.
 */
using FenbeTo.Mobile.Behaviors;
using FenbeTo.Mobile.Controls;
using FenbeTo.Mobile.Validators.Implementations;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;

namespace FenbeTo.Mobile.Views.Accounts
{
    public partial class SignupForm : PopupPage
    {
        public SignupForm()
        {
            // Named XAML elements stay null until this call runs.
            InitializeComponent();
        }
    }
}
