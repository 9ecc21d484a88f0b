/*
 * Popup page whose content comes entirely from its XAML, compiled at build time.
 */
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FenbeTo.Mobile.Views.Popups
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ResultSelectorPopup : PopupPage
    {
        public ResultSelectorPopup()
        {
            // Builds the XAML-declared elements, so named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
