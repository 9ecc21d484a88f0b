/*
 * A Xamarin.Forms page whose code only loads its compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FenbeTo.Mobile.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EmptyRootPage : ContentPage
    {
        public EmptyRootPage()
        {
            // Creates the controls declared in XAML.
            InitializeComponent();
        }
    }
}
