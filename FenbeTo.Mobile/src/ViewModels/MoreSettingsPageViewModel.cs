/*
 * Settings page view model that only passes the navigation service to its base class.
 */
using FenbeTo.Mobile.Resources;
using FenbeTo.Mobile.Services;
using Prism.Commands;
using Prism.Navigation;

namespace FenbeTo.Mobile.ViewModels
{
    public class MoreSettingsPageViewModel : ViewModelBase
    {
        public MoreSettingsPageViewModel(INavigationService navigationService)
            : base(navigationService)
        {
        }
    }
}
