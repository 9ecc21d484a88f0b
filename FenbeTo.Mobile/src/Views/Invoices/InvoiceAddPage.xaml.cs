/*
 * Xamarin.Forms page code-behind whose layout comes from compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FenbeTo.Mobile.Views.Invoices
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class InvoiceAddPage : ContentPage
    {
        public InvoiceAddPage()
        {
            // Builds the XAML-declared controls, so it must run before they are used.
            InitializeComponent();
        }
    }
}
