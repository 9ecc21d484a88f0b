/*
 * Xamarin.Forms page whose content comes entirely from its XAML, which is compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FenbeTo.Mobile.Views.Events
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MatchReportPage : ContentPage
    {
        public MatchReportPage()
        {
            // Builds the controls declared in the XAML; without this call the page stays blank.
            InitializeComponent();
        }
    }
}
