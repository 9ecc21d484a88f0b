/*
 * Xamarin.Forms page whose layout comes from compiled XAML; the code-behind only builds that
 * layout when constructed.
 */
using FFImageLoading.Forms;
using FenbeTo.Mobile.Controls;
using FenbeTo.Mobile.Helpers;
using FenbeTo.Mobile.i18n;
using FenbeTo.Mobile.ViewModels;
using Microsoft.AspNetCore.Http.Connections;
using Syncfusion.ListView.XForms;
using Syncfusion.ListView.XForms.Control;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FenbeTo.Mobile.Views.More
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PaymentListPage : ContentPage
    {
        public PaymentListPage()
        {
            // Loads the elements declared in the page's XAML; the page stays empty without this
            // call.
            InitializeComponent();
        }
    }
}
