/*
 * Xamarin.Forms page code-behind whose constructor just loads the XAML-defined layout.
 */
using Xamarin.Forms;

namespace FenbeTo.Mobile.Views.Common
{
    public partial class SelectIncidentTypePage : ContentPage
    {
        public SelectIncidentTypePage()
        {
            InitializeComponent();
        }
    }
}
