/*
 * A Xamarin.Forms list cell whose layout comes from its compiled XAML markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FenbeTo.Mobile.Views.Messages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AlertTemplate : ViewCell
    {
        public AlertTemplate()
        {
            // Builds the XAML-defined views; named elements stay null until this call.
            InitializeComponent();
        }
    }
}
