/*
 * Xamarin.Forms page whose only logic is loading its XAML-compiled layout.
 */
namespace FenbeTo.Mobile.Views.Testing
{
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProfileHistory : ContentPage
    {
        public ProfileHistory()
        {
            // Builds the XAML-declared controls; named elements are unusable before this.
            InitializeComponent();
        }
    }
}
