/*
 * Code-behind whose constructor loads and builds the view's XAML-declared layout.
 */
using Xamarin.Forms;

namespace FenbeTo.Mobile.Views.Sessions
{
    public partial class PracticeTypeSelector
    {
        public PracticeTypeSelector()
        {
            InitializeComponent();
        }
    }
}
