/*
 * Popup page whose constructor builds its layout from the compiled XAML markup.
 */
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FenbeTo.Mobile.Views.Popups
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AlertPopup : PopupPage
    {
        public AlertPopup()
        {
            // Must run first so that the controls declared in XAML exist before anything touches
            // them.
            InitializeComponent();
        }

        

    }
}
