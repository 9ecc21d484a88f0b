using FenbeTo.DTO.Core;
using FenbeTo.Mobile.Services;
using Prism.Navigation;
using System.Collections.ObjectModel;

namespace FenbeTo.Mobile.ViewModels
{
    /// <summary>
    /// The key coaching points of a delivered session ("sessionid"), one card each with its
    /// animation and text.
    /// </summary>
    public class KeyCoachingPointPageViewModel : ViewModelBase
    {
        private readonly ISessionService sessionService;

        public KeyCoachingPointPageViewModel(INavigationService navigationService, ISessionService sessionService) : base(navigationService)
        {
            this.sessionService = sessionService;
        }

        private ObservableCollection<SessionKeyCoachingPointDTO> _keyCoachingPoints = new ObservableCollection<SessionKeyCoachingPointDTO>();
        public ObservableCollection<SessionKeyCoachingPointDTO> KeyCoachingPoints
        {
            get { return _keyCoachingPoints; }
            set { SetProperty(ref _keyCoachingPoints, value); }
        }

        public override async void Initialize(INavigationParameters parameters)
        {
            if (!parameters.ContainsKey("sessionid"))
                return;
            // Convert.ToInt32 throws if "sessionid" cannot be read as an integer. Because
            // Initialize is async void, no caller can catch that exception.
            var points = await sessionService.GetSessionKeyCoachingPointsV2(System.Convert.ToInt32(parameters["sessionid"]));
            // A null result keeps the list bound at construction, which starts out empty.
            if (points != null)
                KeyCoachingPoints = new ObservableCollection<SessionKeyCoachingPointDTO>(points);
        }
    }
}
