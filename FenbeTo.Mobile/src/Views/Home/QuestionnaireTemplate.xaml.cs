/*
 * A list cell whose layout is declared in XAML compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FenbeTo.Mobile.Views.Home
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class QuestionnaireTemplate : ViewCell
    {
        public QuestionnaireTemplate()
        {
            // Loads the XAML layout into this cell; must run before any x:Name fields are used.
            InitializeComponent();
        }
    }
}
