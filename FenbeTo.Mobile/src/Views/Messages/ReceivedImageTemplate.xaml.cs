/*
 * A list cell whose layout comes entirely from its compiled XAML markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FenbeTo.Mobile.Views.Messages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ReceivedImageTemplate : ViewCell
    {
        public ReceivedImageTemplate()
        {
            // Builds the cell's views from that markup when the cell is constructed.
            InitializeComponent();
        }
    }
}
