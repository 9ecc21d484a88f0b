/*
 * Code-behind for a Xamarin.Forms page whose constructor only loads the layout declared in its
 * XAML.
 */
using FenbeTo.Mobile.Behaviors;
using Syncfusion.GridCommon.ScrollAxis;
using Syncfusion.ListView.XForms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FenbeTo.Mobile.Views.More
{
    public partial class SquadListPage : ContentPage
    {
        public SquadListPage()
        {
            // Builds the XAML-declared controls; fields for named elements stay null until this
            // runs.
            this.InitializeComponent();
            
        }
    }
}
