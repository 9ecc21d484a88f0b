using FFImageLoading.Transformations;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FenbeTo.Mobile.Views.Sessions
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AwardSelectorPage : ContentPage
    {
        /// <summary>
        /// Sets no BindingContext, so the GradeLists list shows nothing until one is assigned.
        /// </summary>
        public AwardSelectorPage()
        {
            InitializeComponent();
        }
    }
}
