/*
 * Code-behind for a Xamarin.Forms page whose constructor only loads its XAML-defined layout.
 */
using System.CodeDom.Compiler;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FenbeTo.Mobile.Views.Sessions
{
    public partial class PreparedSessionDetailPage : ContentPage
    {
        public PreparedSessionDetailPage()
        {
            // Builds the XAML-declared elements; named elements stay null until this returns.
            InitializeComponent ();
        }
    }
}
