/*
 * Constructing this Xamarin.Forms view loads its XAML-declared layout.
 */
using Xamarin.Forms;

namespace FenbeTo.Mobile.Views.Accounts
{
    public partial class SignupCoach
    {
        public SignupCoach()
        {
            InitializeComponent();
        }
    }
}
