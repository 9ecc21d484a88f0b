/*
 * Page code-behind that loads its XAML-defined layout when constructed.
 */
using Xamarin.Forms;

namespace FenbeTo.Mobile.Views.Home
{
    public partial class NewPostPage : Controls.KeyboardResizePage
    {
        public NewPostPage()
        {
            InitializeComponent();
        }
    }
}
