/*
 * Code-behind for a Xamarin.Forms page whose layout comes from its XAML, compiled ahead of time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FenbeTo.Mobile.Views.Sessions
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PracticePreviewPage : ContentPage
    {
        public PracticePreviewPage()
        {
            // Builds the controls declared in XAML; named-element fields stay null until this
            // runs.
            InitializeComponent();
        }
    }
}
