/*
 * Code-behind for a XAML content page that is compiled at build time; the constructor only loads
 * its markup.
 */
using FFImageLoading.Transformations;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FenbeTo.Mobile.Views.Sessions
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AwardSelectorPage : ContentPage
    {
        /// <summary>
        /// Prism autowires AwardSelectorViewModel from the XAML.
        /// </summary>
        public AwardSelectorPage()
        {
            // Builds the controls declared in the XAML, so named elements stay null until this
            // call runs.
            InitializeComponent();
        }
    }
}
