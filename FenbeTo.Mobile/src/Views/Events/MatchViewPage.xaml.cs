/*
 * Code-behind whose constructor only loads its compiled XAML markup via InitializeComponent, with
 * no other logic.
 */
using Xamarin.Forms.Xaml;

namespace FenbeTo.Mobile.Views.Events
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MatchViewPage
    {
        public MatchViewPage()
        {
            InitializeComponent();
        }
    }
}
