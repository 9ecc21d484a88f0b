/*
 * Code-behind for a Xamarin.Forms content page whose layout is defined in XAML compiled at build
 * time.
 */
using FenbeTo.Mobile.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FenbeTo.Mobile.Views.Home
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PerformancePeriodPagePage : ContentPage
    {

        public PerformancePeriodPagePage()
        {
            // Builds the controls declared in the XAML; named elements stay null until this call
            // runs.
            InitializeComponent();
        }

    }
}
