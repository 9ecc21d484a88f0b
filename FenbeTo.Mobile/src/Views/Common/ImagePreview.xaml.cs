/*
 * Xamarin.Forms page whose layout comes entirely from its XAML markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Syncfusion.SfImageEditor.XForms;

namespace FenbeTo.Mobile.Views.Common
{
    public partial class ImagePreview : ContentPage
    {
        public ImagePreview()
        {
            // Builds the controls declared in this page's XAML.
            InitializeComponent();
        }
    }

}
