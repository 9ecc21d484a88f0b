/*
 * Code-behind for a Xamarin.Forms page whose XAML is compiled at build time and loaded when
 * constructed.
 */
using Syncfusion.ListView.XForms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FenbeTo.Mobile.Views.Testing
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PhysicalTestAssessment : ContentPage
    {
        public PhysicalTestAssessment()
        {
            // Builds the controls declared in the page's XAML; without it the page shows nothing.
            InitializeComponent();
        }
    }
}
