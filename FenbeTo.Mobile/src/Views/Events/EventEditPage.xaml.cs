/*
 * Xamarin.Forms page whose constructor only loads the layout declared in its XAML.
 */
using Xamarin.Forms;

namespace FenbeTo.Mobile.Views.Events
{
    public partial class EventEditPage : ContentPage
    {
        public EventEditPage()
        {
            InitializeComponent();
        }
    }
}
