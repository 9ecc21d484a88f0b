/*
 * Code-behind for a list cell whose XAML layout is compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FenbeTo.Mobile.Views.Messages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ReceivedTemplate : ViewCell
    {
        public ReceivedTemplate()
        {
            // Builds the cell's views from the XAML markup.
            InitializeComponent();
        }
    }
}
