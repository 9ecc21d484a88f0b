/*
 * Code-behind for a XAML-compiled content page whose constructor just builds the markup; all
 * layout lives in the XAML.
 */
using FFImageLoading.Forms;
using FFImageLoading.Transformations;
using FenbeTo.Core.Constants;
using FenbeTo.Mobile.Controls;
using FenbeTo.Mobile.Services;
using Prism.Services;
using Syncfusion.ListView.XForms;
using Syncfusion.XForms.TabView;
using Syncfusion.XForms.TextInputLayout;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FenbeTo.Mobile.Views.Home
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MiniPlayerProfilePage : ContentPage
    {
        #region Constructor(s)
         public MiniPlayerProfilePage()
        {
            // Creates the XAML-declared elements; named fields stay null until this runs, so any
            // setup must come after it.
            InitializeComponent();
        }
        #endregion
    }
}
