/*
 * Code-behind whose constructor only builds the page from its XAML markup.
 */
using Xamarin.Forms;

namespace FenbeTo.Mobile.Views.Common
{
    public partial class SelectLocationPage : ContentPage
    {
        public SelectLocationPage()
        {
            InitializeComponent();
        }
    }
}
