/*
 * Code-behind for a Xamarin.Forms page whose layout comes from XAML.
 */
using Xamarin.Forms;

namespace FenbeTo.Mobile.Views.Invoices {
    public partial class InvoiceListPage : ContentPage {
        
        public InvoiceListPage() {
            // Builds the XAML-declared controls; they are unset before this call.
            InitializeComponent();
        }
    }
}
