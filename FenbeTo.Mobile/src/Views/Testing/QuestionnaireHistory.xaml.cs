/*
 * Xamarin.Forms page whose content is defined entirely by its compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FenbeTo.Mobile.Views.Testing
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class QuestionnaireHistory : ContentPage
    {
        public QuestionnaireHistory()
        {
            // Builds the XAML-declared layout; without this call the page stays empty.
            InitializeComponent();
        }
    }
}
