/*
 * Defines a Xamarin.Forms master-detail page whose layout comes from XAML compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FenbeTo.Mobile.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MainMasterDetailPage : MasterDetailPage
    {
        public MainMasterDetailPage()
        {
            // Builds the XAML-declared content; elements named in XAML are unset until this runs.
            InitializeComponent();
        }
    }
}
