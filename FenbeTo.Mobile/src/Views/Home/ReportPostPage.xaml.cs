using FFImageLoading.Forms;
using FenbeTo.Core.Constants;

using Prism.Common;
using Xamarin.Forms;

namespace FenbeTo.Mobile.Views.Home
{
    public partial class ReportPostPage : Xamarin.Forms.ContentPage
    {
        public ReportPostPage()
        {
            // Loads the XAML: the reason entry and the submit button.
            InitializeComponent();
        }
    }

}
