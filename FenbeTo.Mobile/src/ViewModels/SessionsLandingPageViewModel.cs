/*
 * Backs the sessions landing page. For coaches and academy directors it loads prepared, shared and
 * delivered sessions and practices; for players and parents it loads one player's delivered
 * sessions. Initialize picks the lists by role and awaits each loader in turn, while
 * RefreshCommand reruns a single loader with forced refresh, chosen by a string tag. Each loader
 * sets its busy flag, asks the session or player service, and swaps in a new ObservableCollection
 * only when the result has items. Tap commands read the tapped item from the list view's
 * ItemTappedEventArgs and navigate to a detail or preview page with parameters built from it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using FenbeTo.DTO.Shared;
using FenbeTo.Mobile.Abstractions;
using FenbeTo.Mobile.Helpers;
using FenbeTo.Mobile.Services;
using FenbeTo.Mobile.Services.Auth;
using Newtonsoft.Json;
using Prism.Commands;
using Prism.Navigation;
using Syncfusion.ListView.XForms;

namespace FenbeTo.Mobile.ViewModels
{
    public class SessionsLandingPageViewModel : ViewModelBase
    {
        private readonly ISessionService sessionService;
        private readonly IAccessCheckService accessCheckService;
        private readonly IPlayerService playerService;
        private readonly IWhitelabelService whitelabelService;
        /// <summary>
        /// Player whose sessions are shown. It is set only from the "playerid" navigation
        /// parameter; while it is null or blank, LoadPlayerSessions falls back to the signed-in
        /// user's ID.
        /// </summary>
        private string playerID;
        /// <summary>
        /// One busy flag per list, so each list's spinner can show and hide independently while its
        /// loader runs.
        /// </summary>
        private bool isPreparedLoading;
        private bool isDeliveredLoading;
        private bool isSharedLoading;
        private bool isPracticeLoading;

        /// <summary>
        /// Each setter returns early on an unchanged value, so PropertyChanged is raised only on a
        /// real change.
        /// </summary>
        public bool IsPreparedLoading { get => isPreparedLoading; set { if (isPreparedLoading == value) return; isPreparedLoading = value; RaisePropertyChanged(nameof(IsPreparedLoading)); } }
        public bool IsDeliveredLoading { get => isDeliveredLoading; set { if (isDeliveredLoading == value) return; isDeliveredLoading = value; RaisePropertyChanged(nameof(IsDeliveredLoading)); } }
        public bool IsSharedLoading { get => isSharedLoading; set { if (isSharedLoading == value) return; isSharedLoading = value; RaisePropertyChanged(nameof(IsSharedLoading)); } }
        public bool IsPracticeLoading { get => isPracticeLoading; set { if (isPracticeLoading == value) return; isPracticeLoading = value; RaisePropertyChanged(nameof(IsPracticeLoading)); } }

        /// <summary>
        /// CanAddSession and ShowMainSessions apply the same role test. Both, like the two
        /// properties below, are re-evaluated on every read, and no change notification is raised
        /// for them here.
        /// </summary>
        public bool CanAddSession => accessCheckService.IsAcademyDirector() || accessCheckService.IsCoach();
        public bool ShowMainSessions => accessCheckService.IsAcademyDirector() || accessCheckService.IsCoach();
        public bool ShowPlayerSessions => accessCheckService.IsPlayer() || accessCheckService.IsParent();
        /// <summary>
        /// Taken from the current white label rather than from the user's role.
        /// </summary>
        public bool CanDeliverSession => whitelabelService.WhiteLabel.CanDeliverSession;

        /// <summary>
        /// The string parameter is a tag naming which list to reload; see RefreshAction.
        /// </summary>
        public DelegateCommand<string> RefreshCommand { get; }
        public DelegateCommand<object> PracticePreviewCommand { get; }
        public DelegateCommand<object> PreparedSessionDetailCommand { get; }
        public DelegateCommand<object> SharedSessionDetailCommand { get; }

        public DelegateCommand<object> OpenSessionKeyCoachingPointCommand { get; }

        public SessionsLandingPageViewModel(INavigationService navigationService, ISessionService sessionService, IAccessCheckService accessCheckService, IPlayerService playerService, IWhitelabelService whitelabelService) : base(navigationService)
        {
            this.sessionService = sessionService;
            this.accessCheckService = accessCheckService;
            this.whitelabelService = whitelabelService;
            this.playerService = playerService;

            PreparedSessionDetailCommand = new DelegateCommand<object>(PreparedSessionDetailAction);
            SharedSessionDetailCommand = new DelegateCommand<object>(SharedSessionDetailAction);
            PracticePreviewCommand = new DelegateCommand<object>(PracticePreviewAction);
            OpenSessionKeyCoachingPointCommand = new DelegateCommand<object>(OpenSessionKeyCoachingPoints);
            RefreshCommand = new DelegateCommand<string>(RefreshAction);
        }

        /// <summary>
        /// The collection setters compare references, so assigning a new collection always notifies
        /// bindings, while reassigning the same instance does nothing.
        /// </summary>
        public ObservableCollection<PreparedSessionDTO> SharedSessions
        {
            get => sharedSessions;
            set
            {
                if (Equals(SharedSessions, value))
                    return;
                sharedSessions = value;
                RaisePropertyChanged(nameof(SharedSessions));
            }
        }

        public ObservableCollection<PreparedSessionDTO> PreparedSessions
        {
            get => preparedSessions;
            set
            {
                if (Equals(PreparedSessions, value))
                    return;
                preparedSessions = value;
                RaisePropertyChanged(nameof(PreparedSessions));
            }
        }

        public ObservableCollection<DeliveredSessionDTO> DeliveredSessions
        {
            get => deliveredSessions;
            set
            {
                if (Equals(DeliveredSessions, value))
                    return;
                deliveredSessions = value;
                RaisePropertyChanged(nameof(DeliveredSessions));
            }
        }

        public ObservableCollection<DeliveredSessionDTO> PlayerSessions
        {
            get => playerSessions;
            set
            {
                if (Equals(PlayerSessions, value))
                    return;
                playerSessions = value;
                RaisePropertyChanged(nameof(PlayerSessions));
            }
        }

        public ObservableCollection<ActivityPlan_TDTO> Practices
        {
            get => practices;
            set
            {
                if (Equals(Practices, value))
                    return;
                practices = value;
                RaisePropertyChanged(nameof(Practices));
            }
        }

        /// <summary>
        /// Backing collections start empty rather than null, so the list views bind to a real
        /// collection before the first load finishes.
        /// </summary>
        private ObservableCollection<PreparedSessionDTO> sharedSessions = new ObservableCollection<PreparedSessionDTO>();

        private ObservableCollection<PreparedSessionDTO> preparedSessions =
            new ObservableCollection<PreparedSessionDTO>();

        private ObservableCollection<DeliveredSessionDTO> deliveredSessions =
            new ObservableCollection<DeliveredSessionDTO>();

        private ObservableCollection<DeliveredSessionDTO> playerSessions =
            new ObservableCollection<DeliveredSessionDTO>();

        private ObservableCollection<ActivityPlan_TDTO> practices = new ObservableCollection<ActivityPlan_TDTO>();

        /// <summary>
        /// Maps the tag to its loader with forceRefresh true. An unknown tag, or null, matches no
        /// case and does nothing. The loaders' tasks are not awaited here, so the command returns
        /// before loading completes.
        /// </summary>
        private void RefreshAction(string action)
        {
            switch (action)
            {
                case "prepared":
                    LoadPreparedSessions(true);
                    break;
                case "delivered":
                    LoadDeliveredSessions(true);
                    break;
                case "shared":
                    LoadSharedSessions(true);
                    break;
                case "practice":
                    LoadPractices(true);
                    break;
                case "player":
                    LoadPlayerSessions(true);
                    break;
            }

		}

        /// <summary>
        /// Navigates to the key coaching points of the tapped delivered session, passing its ID
        /// under "sessionid".
        /// </summary>
        private void OpenSessionKeyCoachingPoints(object itemTapped)
        {
            if(itemTapped == null)
                return;

            // Any parameter that is not a Syncfusion ItemTappedEventArgs is ignored.
            var tappedItem = itemTapped as Syncfusion.ListView.XForms.ItemTappedEventArgs;
            if (tappedItem != null)
            {
                var session = tappedItem.ItemData as DeliveredSessionDTO;

                var navigationParameters = new NavigationParameters { { "sessionid", session.ID } };

                NavigationService.NavigateAsync("KeyCoachingPointPage", navigationParameters);
            }
		}

		private void PracticePreviewAction(object itemTapped)
        {
            if (itemTapped == null)
                return;

            var tappedItem = itemTapped as ItemTappedEventArgs;
            if (tappedItem != null)
            {
                var practice = tappedItem.ItemData as ActivityPlan_TDTO;
                // The whole practice object is passed, not its ID, so the preview page receives
                // the instance already loaded here.
                var navigationParameters = new NavigationParameters { { "practice", practice } };
                NavigationService.NavigateAsync("PracticePreviewPage", navigationParameters);
            }
		}

        /// <summary>
        /// Opens the detail page for the tapped prepared session. It passes the tapped ID and the
        /// IDs of every loaded prepared session, so the detail page has the full list as well as
        /// the tapped entry.
        /// </summary>
        private void PreparedSessionDetailAction(object preparedSession)
        {
            if (preparedSession == null)
                return;

            var tappedItem = preparedSession as ItemTappedEventArgs;

            var item = tappedItem.ItemData;
            // The as cast yields null for an item that is not a PreparedSessionDTO, and the method
            // then returns without navigating.
            var castedItem = item as PreparedSessionDTO;
            if (castedItem == null)
                return;

            var navigationParams = new NavigationParameters();
            navigationParams.Add("preparedsessionid", castedItem.ID);

            // The IDs are sent in list order as a JSON string. For example, sessions with IDs 3, 7
            // and 9 become "[3,7,9]".
            navigationParams.Add("preparedsessionlist", JsonConvert.SerializeObject(PreparedSessions.Select(x => x.ID).ToList()));

            NavigationService.NavigateAsync("PreparedSessionDetailPage", navigationParams);
        }

        /// <summary>
        /// Same flow as PreparedSessionDetailAction and the same target page and keys, but the ID
        /// list comes from SharedSessions.
        /// </summary>
        private void SharedSessionDetailAction(object preparedSession)
        {
            if (preparedSession == null)
                return;

            var tappedItem = preparedSession as ItemTappedEventArgs;

            var item = tappedItem.ItemData;
            var castedItem = item as PreparedSessionDTO;
            if (castedItem == null)
                return;

            var navigationParams = new NavigationParameters();
            navigationParams.Add("preparedsessionid", castedItem.ID);
            navigationParams.Add("preparedsessionlist", JsonConvert.SerializeObject(SharedSessions.Select(x => x.ID).ToList()));


            NavigationService.NavigateAsync("PreparedSessionDetailPage", navigationParams);
        }

        /// <summary>
        /// Loader pattern shared by every list: raise the busy flag, await the service, then
        /// replace the collection only if the result is non-null and non-empty. On null or empty
        /// the previous items stay on screen, and the flag is cleared either way.
        /// </summary>
        async Task LoadPreparedSessions(bool forceRefresh = false)
        {
            IsPreparedLoading = true;
            var prepared = await sessionService.GetPreparedSessions(forceRefresh);
            if (prepared != null && prepared.Any())
            {
                // Clearing first empties the old collection through CollectionChanged. The
                // assignment below then raises PropertyChanged for the new instance.
                PreparedSessions.Clear();
                PreparedSessions = new ObservableCollection<PreparedSessionDTO>(prepared);
            }

            IsPreparedLoading = false;
        }

        async Task LoadSharedSessions(bool forceRefresh = false)
        {
            IsSharedLoading = true;
            var shared = await sessionService.GetSharedSessions(forceRefresh);
            if (shared != null && shared.Any())
            {
                SharedSessions.Clear();
                SharedSessions = new ObservableCollection<PreparedSessionDTO>(shared);
            }

            IsSharedLoading = false;
        }

        async Task LoadDeliveredSessions(bool forceRefresh = false)
        {
            IsDeliveredLoading = true;
            var delivered = await sessionService.GetDeliveredSessions(forceRefresh);
            if (delivered != null && delivered.Any())
            {
                DeliveredSessions.Clear();
                DeliveredSessions = new ObservableCollection<DeliveredSessionDTO>(delivered);
            }

            IsDeliveredLoading = false;
        }

        async Task LoadPractices(bool forceRefresh = false)
        {
            IsPracticeLoading = true;
            List<ActivityPlan_TDTO> mypractices;
            // When the white label fixes a practice category, practices are fetched for that
            // category and then narrowed to the current academy. Otherwise, all practices are
            // requested.
            if (whitelabelService.WhiteLabel.SpecificPracticeCategory != null)
            {
                mypractices = await sessionService.GetAllPracticesBySessionCategory(whitelabelService.WhiteLabel.SpecificPracticeCategory.Value, forceRefresh);
                // If the category call returns null, the null passes on to the null check below.
                mypractices = mypractices?.Where(x => x.ActivityAcademyID == Settings.AcademyID).ToList();
			}
            else
            {
                mypractices = await sessionService.GetAllPractices(0, 0, forceRefresh);
            }

            if (mypractices != null && mypractices.Any())
            {
                Practices.Clear();
                Practices = new ObservableCollection<ActivityPlan_TDTO>(mypractices);
            }

            IsPracticeLoading = false;
        }

        async Task LoadPlayerSessions(bool forceRefresh = false)
        {
            // Blank or whitespace playerID counts as absent. For example, playerID " " resolves to
            // Settings.UserID.
            var identifier = string.IsNullOrWhiteSpace(playerID) ? Settings.UserID : playerID;
            // Uses the base view model's IsLoading rather than one of this class's per-list flags.
            IsLoading = true;
            var sessions = await playerService.GetPlayerSessions(identifier, forceRefresh);
            if (sessions != null && sessions.Any())
            {
                // An empty result keeps the previous list.
                PlayerSessions = new ObservableCollection<DeliveredSessionDTO>(sessions);
            }

            IsLoading = false;
        }

        /// <summary>
        /// Role checks are independent, so a user who is both a coach or director and a player or
        /// parent gets both sets of lists loaded.
        /// </summary>
        public override async void Initialize(INavigationParameters parameters)
        {
            if (accessCheckService.IsCoach() || accessCheckService.IsAcademyDirector())
            {
                // The four loads are awaited one after another, so each service call starts only
                // after the previous list is done.
                await LoadPreparedSessions(true);
                await LoadSharedSessions(true);
                await LoadDeliveredSessions(true);
                await LoadPractices(true);
            }
        
            if (accessCheckService.IsPlayer() || accessCheckService.IsParent())
            {
                // playerid must be read before LoadPlayerSessions runs, because that method
                // resolves the identifier from this field.
                if (parameters.ContainsKey("playerid"))
                {
                    playerID = parameters["playerid"].ToString();
                }
                await LoadPlayerSessions(true);
            }
        }
    }
}
