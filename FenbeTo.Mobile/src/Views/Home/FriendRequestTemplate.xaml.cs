/*
 * A list cell whose layout is declared in paired XAML compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FenbeTo.Mobile.Views.Home
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FriendRequestTemplate : ViewCell
    {
        public FriendRequestTemplate ()
        {
            // Builds the XAML-declared views; without this call the cell shows nothing.
            InitializeComponent ();
        }
    }
}
