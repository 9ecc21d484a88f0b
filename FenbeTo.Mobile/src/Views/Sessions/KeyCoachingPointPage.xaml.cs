/*
 * Xamarin.Forms page code-behind whose layout comes entirely from its build-time compiled XAML.
 */
using PanCardView.Processors;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FenbeTo.Mobile.Views.Sessions
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class KeyCoachingPointPage : ContentPage
    {
        public KeyCoachingPointPage()
        {
            // Builds the XAML-defined controls; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
