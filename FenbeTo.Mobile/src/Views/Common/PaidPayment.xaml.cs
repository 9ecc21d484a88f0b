/*
 * Code-behind for a Xamarin.Forms content view with build-time compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FenbeTo.Mobile.Views.Common
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PaidPayment : ContentView
    {
        public PaidPayment()
        {
            // Builds the XAML-declared controls; named elements are null before this.
            InitializeComponent();
        }
    }
}
