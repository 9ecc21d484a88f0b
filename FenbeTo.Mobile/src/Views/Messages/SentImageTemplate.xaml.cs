/*
 * Defines a ViewCell whose content is built from its companion XAML, which the XamlCompilation
 * attribute compiles ahead of time.
 */
using FFImageLoading.Forms;
using FFImageLoading.Transformations;
using Prism.Navigation.Xaml;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FenbeTo.Mobile.Views.Messages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]

    public partial class SentImageTemplate : ViewCell
    {
        public SentImageTemplate()
        {
            // Builds the cell's view tree from the XAML, so named elements are null until this
            // runs.
            InitializeComponent();
        }
    }
}
