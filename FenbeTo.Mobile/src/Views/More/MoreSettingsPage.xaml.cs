/*
 * Code-behind for a Xamarin.Forms page whose layout is defined in XAML.
 */
using Xamarin.Forms;

namespace FenbeTo.Mobile.Views.More
{
  public partial class MoreSettingsPage : ContentPage
  {
    public MoreSettingsPage()
    {
      // Builds the controls declared in the page's XAML.
      InitializeComponent();
    }
  }
}
