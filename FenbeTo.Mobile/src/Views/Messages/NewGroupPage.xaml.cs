/*
 * Xamarin.Forms page whose whole layout is defined in build-compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FenbeTo.Mobile.Views.Messages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NewGroupPage : ContentPage
    {
        public NewGroupPage()
        {
            // Loads that XAML; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
