/*
 * A Xamarin.Forms list cell whose layout comes from XAML compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FenbeTo.Mobile.Views.Messages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SentTemplate : ViewCell
    {
        public SentTemplate()
        {
            // Builds the cell's child views from that XAML.
            InitializeComponent();
        }
    }
}
