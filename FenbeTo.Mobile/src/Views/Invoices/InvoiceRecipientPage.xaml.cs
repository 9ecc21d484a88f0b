/*
 * Code-behind for a Xamarin.Forms page that adds nothing beyond loading its XAML-compiled layout.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FenbeTo.Mobile.Views.Invoices
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class InvoiceRecipientPage : ContentPage
    {
        public InvoiceRecipientPage()
        {
            // Builds the controls declared in the XAML, so it must precede any use of them.
            InitializeComponent();
        }
    }
}
