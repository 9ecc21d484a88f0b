/*
 * Xamarin.Forms page with no logic of its own; its constructor only loads the XAML layout.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FenbeTo.Mobile.Views.Sessions
{
    public partial class SessionIncidentPage : ContentPage
    {
        public SessionIncidentPage() {
            // Builds the controls declared in the page's XAML.
            InitializeComponent();
            
        }
    }
}
