using FFImageLoading.Forms;
using FenbeTo.Mobile.Behaviors;
using FenbeTo.Mobile.ViewModels;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FenbeTo.Mobile.Views.Popups
{
    public partial class AlertPopup : PopupPage
    {
    }
}
