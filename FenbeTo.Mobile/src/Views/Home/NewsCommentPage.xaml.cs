/*
 * Builds a Xamarin.Forms page, derived from Controls.KeyboardResizePage, whose constructor just
 * loads its XAML-declared layout.
 */
using Xamarin.Forms;

namespace FenbeTo.Mobile.Views.Home
{
    public partial class NewsCommentPage : Controls.KeyboardResizePage
    {
        public NewsCommentPage()
        {

            InitializeComponent();
        }
    }
}
