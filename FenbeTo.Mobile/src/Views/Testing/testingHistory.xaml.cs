/*
 * A Xamarin.Forms page whose constructor builds its layout from the accompanying XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FenbeTo.Mobile.Views.Testing
{
    public partial class PhysicalTestingHistory : ContentPage
    {
        public PhysicalTestingHistory()
        {
            // Must run before any XAML-declared control is used.
            InitializeComponent();
        }
    }
}
