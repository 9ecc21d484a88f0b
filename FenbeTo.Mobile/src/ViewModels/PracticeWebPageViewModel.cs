/*
 * Gives the practice web page a view model that only passes the navigation service to its base
 * class.
 */
using Prism.Navigation;

namespace FenbeTo.Mobile.ViewModels
{
    public class PracticeWebPageViewModel : ViewModelBase
    {
        public PracticeWebPageViewModel(INavigationService navigationService) : base(navigationService)
        {
        }
    }
}
