/*
 * Xamarin.Forms page whose content is built from its paired XAML markup.
 */
using Xamarin.Forms;

namespace FenbeTo.Mobile.Views.Sessions
{
    public partial class SessionDeliveryPage : ContentPage
    {
        public SessionDeliveryPage()
        {
            InitializeComponent();            
        }
    }
}
