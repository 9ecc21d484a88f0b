/*
 * Records an incident against one player in one session. Initialize receives the player and
 * session ID and fetches that player's emergency information. The incident type comes back through
 * OnNavigatedTo on back navigation. SubmitIncident copies the player, session and type IDs onto
 * the shared Incident object, sends it through the session service, and goes back once the server
 * returns a positive ID.
 */
using System.Threading.Tasks;
using System;
using Acr.UserDialogs;
using FenbeTo.DTO.Shared;
using FenbeTo.Mobile.Resources;
using FenbeTo.Mobile.Services;
using Prism.Commands;
using Prism.Navigation;
using Xamarin.Forms;

namespace FenbeTo.Mobile.ViewModels
{
    public class SessionIncidentPageViewModel : ViewModelBase
    {
        private ISessionService sessionService;
        private IPlayerService playerService;
        /// <summary>
        /// One instance serves the whole page; SubmitIncident writes the IDs onto it on every
        /// attempt, so any fields the page has already filled in are kept.
        /// </summary>
        private IncidentDTO incident = new IncidentDTO();
        private IncidentType_TDTO incidentType;
        private int sessionID;
        private PlayerEmergencyDTO playerEmergency;
        private ApplicationUserDTO player = new ApplicationUserDTO();

        public SessionIncidentPageViewModel(INavigationService navigationService, ISessionService sessionService, IPlayerService playerService) : base(navigationService)
        {
            this.sessionService = sessionService;
            this.playerService = playerService;

            this.SubmitCommand = new DelegateCommand(SubmitIncident);
        }

        public IncidentDTO Incident
        {
            get { return incident; }
            set
            {
                if (Equals(incident, value))
                {
                    return;
                }

                incident = value;
                RaisePropertyChanged();
            }
        }

        public IncidentType_TDTO IncidentType
        {
            get { return incidentType; }
            set
            {
                if (Equals(incidentType, value))
                {
                    return;
                }

                incidentType = value;
                RaisePropertyChanged();
            }
        }

        public int SessionID
        {
            get { return sessionID; }
            set
            {
                if (sessionID == value)
                {
                    return;
                }

                sessionID = value;
                RaisePropertyChanged();
            }
        }

        public PlayerEmergencyDTO PlayerEmergency
        {
            get { return playerEmergency; }
            set
            {
                if (Equals(playerEmergency, value))
                {
                    return;
                }

                playerEmergency = value;
                RaisePropertyChanged();
            }
        }

        public ApplicationUserDTO Player
        {
            get { return player; }
            set
            {
                if (Equals(player, value))
                {
                    return;
                }

                player = value;
                RaisePropertyChanged();
            }
        }

        public DelegateCommand SubmitCommand { get; }

        async Task LoadPlayerEmergencyInfo()
        {
            // Uses both Player.Id and SessionID, so Initialize sets them first. A null result
            // keeps any earlier PlayerEmergency.
            var emergencyInfo = await this.playerService.GetPlayerEmergencyInformation(Player.Id, SessionID);

            if (emergencyInfo != null)
            {
                PlayerEmergency = emergencyInfo;
            }
        }

        async void SubmitIncident()
        {
            // Without a chosen incident type, submitting does nothing and shows no message.
            if (IncidentType == null)
            {
                return;
            }

            Incident.PlayerID = Player.Id;
            Incident.SessionID = SessionID;
            Incident.IncidentTypeID = IncidentType.IncidentTypeID;

            try
            {
                var result = await this.sessionService.RecordPlayerIncident(SessionID, Incident);

                // Only a positive ID counts as recorded; any other result leaves the user on the
                // page with no toast.
                if (result.ID > 0)
                {
                    UserDialogs.Instance.Toast(AppResources.Reported);

                    await NavigationService.GoBackAsync();
                }
            }
            catch
            {
                // Any exception from the call, including a null result, ends up here with the
                // failed toast.
                UserDialogs.Instance.Toast(AppResources.Failed);
            }
        }

        public override async void Initialize(INavigationParameters parameters)
        {
            // Nothing loads unless "player" is present; without "sessionid", SessionID stays 0 and
            // the emergency lookup uses 0.
            if (parameters.ContainsKey("player"))
            {
                if (parameters.ContainsKey("sessionid"))
                {
                    SessionID = Convert.ToInt32(parameters["sessionid"]);
                }

                Player = parameters["player"] as ApplicationUserDTO;

                await LoadPlayerEmergencyInfo();
            }
        }

        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            if (parameters.GetNavigationMode() == NavigationMode.Back)
            {
                // The incident type arrives as an object on back navigation and overwrites any
                // earlier choice.
                if (parameters.ContainsKey("incidenttype"))
                {
                    IncidentType = parameters["incidenttype"] as IncidentType_TDTO;
                }
            }
        }
    }
}
