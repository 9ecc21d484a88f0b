/*
 * Redirect-only start page: each time it is navigated to, it navigates to the absolute path
 * "/MainMasterDetailPage", and the leading slash makes Prism replace the whole navigation stack.
 */
using Prism.Events;
using Prism.Navigation;

namespace FenbeTo.Mobile.ViewModels
{
    public class EmptyRootViewModel : ViewModelBase
    {

        public EmptyRootViewModel(INavigationService navigationService)
             : base(navigationService)
        {
        }

        public override void OnNavigatedTo(INavigationParameters parameters)
        {
           
            try
            {
                NavigationService.NavigateAsync("/MainMasterDetailPage");
            }
            catch (System.Exception)
            {

            }
        }

    }
}
