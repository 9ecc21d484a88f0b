/*
 * Code-behind for a Xamarin.Forms page whose layout is XAML compiled at build time.
 */
namespace FenbeTo.Mobile.Views.Testing
{
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProfileAssessment : ContentPage
    {
        public ProfileAssessment()
        {
            // Builds the XAML content, so named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
