/*
 * A popup that returns a chosen result to the page that opened it. Initialize stores the incoming
 * "resultid" as ResultID. Tapping a result parses the command parameter and navigates back with it
 * under the same "resultid" key, as a string.
 */
using System;
using Prism.Commands;
using Prism.Navigation;

namespace FenbeTo.Mobile.ViewModels
{
    public class ResultSelectorPopupViewModel:ViewModelBase
    {
        public ResultSelectorPopupViewModel(INavigationService navigationService) : base(navigationService)
        {
            ResultTappedCommand = new DelegateCommand<string>(ResultTappedAction);
        }

        int resultID;
        public int ResultID
        {
            get { return resultID; }
            set {
                if (resultID == value)
                {
                    return;
                }

                    SetProperty(ref resultID, value); 
            }
        }

        public DelegateCommand<string> ResultTappedCommand { get; }

        void ResultTappedAction(string resultSelected)
        {
            // Convert.ToInt16 turns a string such as "2" into a short, and ToString gives "2"
            // back. Text that is not a number in the short range throws.
            var resultID = Convert.ToInt16(resultSelected);

            var parameters = new NavigationParameters
            {
                { "resultid", resultID.ToString() }
            };

            NavigationService.GoBackAsync(parameters);
        }

        public override async void Initialize(INavigationParameters parameters)
        {
            if(parameters.ContainsKey("resultid"))
            {
                ResultID = Convert.ToInt16(parameters["resultid"]);
            }
        }
    }
}
