/*
 * Code-behind whose constructor only loads its XAML markup, compiled at build time, through
 * InitializeComponent.
 */
using Xamarin.Forms.Xaml;

namespace FenbeTo.Mobile.Views.Common
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AwaitingPayment
    {
        public AwaitingPayment()
        {
            InitializeComponent();
        }
    }
}
