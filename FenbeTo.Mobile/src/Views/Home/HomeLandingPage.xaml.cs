/*
 * Code-behind for a Xamarin.Forms page whose XAML is compiled at build time and loaded by the
 * constructor.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Syncfusion.ListView.XForms;
using Syncfusion.ListView.XForms.Helpers;

namespace FenbeTo.Mobile.Views.Home
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HomeLandingPage : ContentPage
    {
        public HomeLandingPage()
        {
            // Named XAML elements stay null until this call returns.
            InitializeComponent();
        }
    }
}
