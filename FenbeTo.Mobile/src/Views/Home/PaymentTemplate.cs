/*
 * A Xamarin.Forms list cell whose content is built from its compiled XAML markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FenbeTo.Mobile.Views.Home
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PaymentTemplate : ViewCell
    {
		public PaymentTemplate()
        {
            // Creates this cell's child views from the XAML.
            InitializeComponent();
        }
    }
}
