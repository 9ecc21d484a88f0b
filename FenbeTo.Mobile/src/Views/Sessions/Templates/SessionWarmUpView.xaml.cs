/*
 * Grid-based view whose XAML layout is compiled at build time instead of being parsed at runtime.
 */
using Xamarin.Forms.Xaml;

namespace FenbeTo.Mobile.Views.Sessions.Templates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SessionWarmUpView : Xamarin.Forms.Grid
    {
        public SessionWarmUpView()
        {
            // Builds the children declared in the XAML; without this call the grid stays empty.
            InitializeComponent();
        }
    }
}
