/*
 * Code-behind for a Xamarin.Forms page whose markup, from the attributed XAML file, is compiled at
 * build time.
 */
using FenbeTo.Mobile.Views.More;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FenbeTo.Mobile.Views.More
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [XamlFilePath("Views/More/MoreLandingPage.xaml")]
    public partial class MoreLandingPage : ContentPage
    {
        public MoreLandingPage()
        {
            // Builds the XAML-declared elements, so it must run before any code uses them.
            InitializeComponent();
        }
    }
}
