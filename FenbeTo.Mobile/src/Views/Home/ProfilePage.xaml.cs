/*
 * Loads the compiled XAML layout of a page that has no logic in code.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FenbeTo.Mobile.Views.Home
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProfilePage : ContentPage
    {
        #region Konstruktoren
        public ProfilePage()
        {
            InitializeComponent();
        }
        #endregion
    }
}
