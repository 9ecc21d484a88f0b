/*
 * Cell view for a list or table whose layout is defined in XAML compiled at build time.
 */
using FFImageLoading.Forms;

using FenbeTo.Core.Constants;

using Prism.Common;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FenbeTo.Mobile.Views.Home
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AlertTemplate : ViewCell
    {
        public AlertTemplate()
        {
            // Builds the cell's child views from that XAML.
            InitializeComponent();
        }
    }
}
