using Xamarin.Forms;

namespace FenbeTo.Mobile.Views.Sessions
{
    /// <summary>
    /// AgeGroup Selector page
    /// </summary>
    public partial class AgeGroupSelectorPage : ContentPage
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public AgeGroupSelectorPage()
        {
            // Builds the XAML; Prism's AutowireViewModel supplies the BindingContext, not this
            // code.
            InitializeComponent();
        }
    }
}
