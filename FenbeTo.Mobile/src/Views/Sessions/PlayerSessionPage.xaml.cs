/*
 * Code-behind for a Xamarin.Forms content page whose XAML is compiled at build time.
 */
namespace FenbeTo.Mobile.Views.Sessions
{
    [global::Xamarin.Forms.Xaml.XamlCompilation(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class PlayerSessionPage : global::Xamarin.Forms.ContentPage
    {
        public PlayerSessionPage()
        {
            // Builds the controls declared in XAML; must run before the constructor touches any of
            // them.
            InitializeComponent();
        }
    }
}
