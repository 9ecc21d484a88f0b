/*
 * Popup that returns the entered name to the previous page under "name" when saved.
 */
using Prism.Navigation;
using FenbeTo.Mobile.ViewModels;
using Prism.Commands;
namespace FenbeTo.Mobile.ViewModels
{
    public class AddNamePopupViewModel : ViewModelBase
    {
        private string name;
        public string Name
        {
            get { return name; }
            set { SetProperty(ref name, value); }
        }

        public DelegateCommand SaveCommand { get; }

        public AddNamePopupViewModel(INavigationService navigationService)
            : base(navigationService)
        {
            SaveCommand = new DelegateCommand(SaveAction);
        }

        void SaveAction()
        {
            var param = new NavigationParameters();
            // A blank or whitespace name closes the popup with no "name" key in the parameters.
            if (!string.IsNullOrWhiteSpace(Name))
                param.Add("name", Name);
            NavigationService.GoBackAsync(param);
        }
    }
}
