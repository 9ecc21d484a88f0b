/*
 * Runs the live delivery of one prepared session: it loads the delivered session named by the
 * "deliveredsessionid" parameter, builds a slide list of warm-up, practices and cool-down, and
 * keeps the page title in step with the selected slide. After loading, it asks for attendance
 * through SelectPlayerPage in multi-select mode, and when a list of players comes back it saves
 * the list through the session service. Single-select picks serve two flows, incident reporting
 * and player awards, and playerPage remembers which one started the pick. MessagingCenter messages
 * from SessionCoolDownView end the session or start an award. Destroy must run to drop those
 * subscriptions.
 */
using Newtonsoft.Json;
using Prism.Commands;
using Prism.Navigation;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Acr.UserDialogs;
using FenbeTo.DTO.Shared;
using FenbeTo.Mobile.Helpers;
using FenbeTo.Mobile.Resources;
using FenbeTo.Mobile.Services;
using FenbeTo.Mobile.Views.Sessions.Templates;
using Xamarin.Essentials;
using Xamarin.Forms;
using MessagingCenter = Xamarin.Forms.MessagingCenter;

namespace FenbeTo.Mobile.ViewModels
{
    public class SessionDeliveryPageViewModel : ViewModelBase, IDestructible
    {
        private ISessionService sessionService;
        /// <summary>
        /// Position of the shown slide in PreparedSessions, except that -2 is a second value for
        /// the warm-up entry; SlideAction and OnSelectedIndexChanged both treat -2 as index 0.
        /// </summary>
        private int selectedIndex;
        private int deliveredSessionID;
        /// <summary>
        /// Starts as the warm-up title because the warm-up entry is slide 0 before any index change
        /// happens.
        /// </summary>
        private string pageTitle = AppResources.WarmUp;
        private ObservableCollection<ActivityPlan_TDTO> preparedSessions = new ObservableCollection<ActivityPlan_TDTO>();
        private ObservableCollection<ApplicationUserDTO> attendance = new ObservableCollection<ApplicationUserDTO>();
        private DeliveredSessionDTO deliveredSession = new DeliveredSessionDTO();
        // Where the player picked in single mode goes: the incident page, or the award selector.
        private string playerPage;

        public SessionDeliveryPageViewModel(INavigationService navigationService, ISessionService sessionService) : base(navigationService)
        {
            this.sessionService = sessionService;
            this.SlideCommand = new DelegateCommand<string>(SlideAction);
            this.ReportIncidentCommand = new DelegateCommand(ReportIncidentAction);

            // Both subscriptions are keyed to this instance; Destroy ends them when the page goes.
            MessagingCenter.Subscribe<SessionCoolDownView>(this, "EndSession", (sender) =>
            {
                // Clears the stored current session ID before leaving for the root page; the
                // navigation task is not awaited.
                Settings.CurrentSessionID = 0;
                this.NavigationService.GoBackToRootAsync();
            });

            MessagingCenter.Subscribe<SessionCoolDownView>(this, "AwardPlayer", (sender) =>
            {
                AwardPlayers();
            });
        }

        public string PageTitle
        {
            get { return pageTitle; }
            set
            {
                if (string.Equals(pageTitle, value, StringComparison.Ordinal))
                {
                    return;
                }

                pageTitle = value;
                RaisePropertyChanged();
            }
        }

        public int SelectedIndex
        {
            get { return selectedIndex; }
            set
            {
                if (selectedIndex == value)
                {
                    return;
                }
                selectedIndex = value;
                // Runs before RaisePropertyChanged, so PageTitle already matches the new index
                // when listeners are told SelectedIndex changed.
                OnSelectedIndexChanged();

                RaisePropertyChanged();
            }
        }

        public DelegateCommand<string> SlideCommand { get; }
        public DelegateCommand EndSessionCommand { get; }
        public DelegateCommand ReportIncidentCommand { get; }

        public ObservableCollection<ActivityPlan_TDTO> PreparedSessions
        {
            get { return preparedSessions; }
            set
            {
                if (Equals(PreparedSessions, value))
                {
                    return;
                }

                preparedSessions = value;
                RaisePropertyChanged();
            }
        }

        public ObservableCollection<ApplicationUserDTO> Attendance
        {
            get { return attendance; }
            set
            {
                if (Equals(Attendance, value))
                {
                    return;
                }

                attendance = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Steps the slide index with wrap-around; with 4 entries (warm-up, two practices,
        /// cool-down), forward goes 1, 2, 3, -2, 1 and back goes 1, 0, 3, 2. An empty list ignores
        /// the command.
        /// </summary>
        void SlideAction(string direction)
        {
            if (!PreparedSessions.Any())
            {
                return;
            }

            switch (direction)
            {
                case "back":
                    {
                        // From the warm-up, as 0 or -2, going back wraps to the cool-down at the
                        // last index.
                        if (SelectedIndex == -2 || SelectedIndex == 0)
                        {
                            SelectedIndex = PreparedSessions.Count - 1;
                        }
                        else
                        {
                            SelectedIndex--;
                        }

                        break;
                    }
                case "forward":
                    {
                        // Past the last entry, forward wraps to -2 rather than 0, so the warm-up
                        // is shown even when the index was already 0.
                        if (SelectedIndex >= PreparedSessions.Count - 1)
                        {
                            SelectedIndex = -2;
                        }
                        else
                        {
                            // -2 stands for the warm-up slide, so forward from it goes to index 1.
                            SelectedIndex = (SelectedIndex == -2 ? 0 : SelectedIndex) + 1;
                        }

                        break;
                    }
            }
        }

        /// <summary>
        /// Sets the title from the selected entry: the warm-up or cool-down resource for the two
        /// entries LoadPractices adds, or the entry's own Name when IsWarmUp is null.
        /// </summary>
        void OnSelectedIndexChanged()
        {
            int index = SelectedIndex;

            if (index == -2)
            {
                index = 0;
            }

            // ElementAtOrDefault returns null for an index outside the list, for example before
            // practices load, and the title then stays as it was.
            var session = PreparedSessions.ElementAtOrDefault(index);

            if (session != null)
            {
                if (session.IsWarmUp == null)
                {
                    this.PageTitle = session.Name;
                }
                else if ((bool)session.IsWarmUp)
                {
                    this.PageTitle = AppResources.WarmUp;
                }
                else
                {
                    this.PageTitle = AppResources.CoolDown;
                }
            }
        }


        /// <summary>
        /// Sets playerPage before navigating so that OnNavigatedTo sends the picked player to the
        /// incident page.
        /// </summary>
        void ReportIncidentAction()
        {
            playerPage = "SessionIncidentPage";
            var param = new NavigationParameters()
            {
                { "selectionmode", "single" },
                { "squadid", DeliveredSession.SquadID },
            };

            if (Attendance.Any())
            {
                // The IDs of everyone in Attendance go along as a JSON list; with no attendance
                // the key is left out.
                param.Add("actualplayers", JsonConvert.SerializeObject(Attendance.Select(x => x.Id).ToList()));
            }

            this.NavigationService.NavigateAsync("SelectPlayerPage", param);
        }

        /// <summary>
        /// Builds the same parameters as ReportIncidentAction; the returned "player" leads into
        /// the award selector.
        /// </summary>
        void AwardPlayers()
        {
            playerPage = "AwardSelectorPage";
            var param = new NavigationParameters()
            {
                { "selectionmode", "single" },
                { "squadid", DeliveredSession.SquadID },
            };

            if (Attendance.Any())
            {
                param.Add("actualplayers", JsonConvert.SerializeObject(Attendance.Select(x => x.Id).ToList()));
            }

            this.NavigationService.NavigateAsync("SelectPlayerPage", param);
        }

        public DeliveredSessionDTO DeliveredSession
        {
            get { return deliveredSession; }
            set
            {
                if (Equals(deliveredSession, value))
                {
                    return;
                }

                deliveredSession = value;
                RaisePropertyChanged();
            }
        }

        public int DeliveredSessionID
        {
            get { return deliveredSessionID; }
            set
            {
                if (deliveredSessionID == value)
                {
                    return;
                }

                deliveredSessionID = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// A null result leaves the page as it was. The two loaders are async void and not awaited,
        /// so they run side by side and Initialize does not wait for them.
        /// </summary>
        async Task LoadDeliveredSession()
        {
            var dsr = await this.sessionService.GetDeliveredSession(this.DeliveredSessionID);

            if (dsr != null)
            {
                DeliveredSession = dsr;
                LoadPractices();
                LoadSessionAttendance();
            }
        }

        async void LoadPractices()
        {
            // The prepared session ID is cast to int before the call, so a null PreparedSessionID
            // throws here.
            var practices = await this.sessionService.GetSessionPractices((int)DeliveredSession.PreparedSessionID);

            // Clearing first keeps a second load from duplicating the entries.
            PreparedSessions.Clear();

            // The warm-up goes first so it sits at index 0, and the cool-down goes last at Count -
            // 1, which is what SlideAction's wrap-around relies on.
            PreparedSessions.Add(new ActivityPlan_TDTO()
            {
                WarmUp = DeliveredSession?.WarmUp,
                IsWarmUp = true
            });


            if (practices != null && practices.Any())
            {
                foreach (var practice in practices)
                {
                    PreparedSessions.Add(practice);
                }
            }

            PreparedSessions.Add(new ActivityPlan_TDTO()
            {
                CoolDown = DeliveredSession?.CoolDown,
                IsWarmUp = false
            });
        }

        /// <summary>
        /// Opens the player picker in multi-select mode, with the current attendance IDs as a JSON
        /// list of preselected players when there are any.
        /// </summary>
        void OpenAttendance()
        {
            var param = new NavigationParameters()
            {
                { "squadid", DeliveredSession.SquadID },
                { "selectionmode", "multi" }
            };

            if (Attendance.Any())
            {
                param.Add("selectedplayers", JsonConvert.SerializeObject(Attendance.Select(x => x.Id).ToList()));
            }

            this.NavigationService.NavigateAsync("SelectPlayerPage", param);
        }

        async void LoadSessionAttendance()
        {
            try
            {
                var result = await this.sessionService.GetPlayersInSession(DeliveredSession.ID);

                // An empty or null result keeps the current Attendance instead of clearing it.
                if (result != null && result.Any())
                {
                    Attendance = new ObservableCollection<ApplicationUserDTO>(result);
                }

                // The attendance picker opens after every load that does not throw; any exception
                // skips it and is swallowed.
                OpenAttendance();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Sends the full list of attendance IDs for the session and shows a toast with either the
        /// saved or the failed message.
        /// </summary>
        async void RecordAttendance()
        {
            try
            {
                await this.sessionService.UpdatePlayersInSession(DeliveredSession.ID, Attendance.Select(x => x.Id).ToList());

                UserDialogs.Instance.Toast(AppResources.Saved);
            }
            catch 
            {
                UserDialogs.Instance.Toast(AppResources.Failed);
            }
        }

        /// <summary>
        /// Without "deliveredsessionid" nothing is loaded; Convert.ToInt32 throws if the value is
        /// not numeric.
        /// </summary>
        public override async void Initialize(INavigationParameters parameters)
        {
            if (parameters.ContainsKey("deliveredsessionid"))
            {
                DeliveredSessionID = Convert.ToInt32(parameters["deliveredsessionid"]);

                await LoadDeliveredSession();
            }
        }

        /// <summary>
        /// Removes both MessagingCenter subscriptions made in the constructor, so the cool-down
        /// view's messages no longer reach this instance.
        /// </summary>
        public void Destroy()
        {
            MessagingCenter.Unsubscribe<SessionCoolDownView>(this, "EndSession");
            MessagingCenter.Unsubscribe<SessionCoolDownView>(this, "AwardPlayer");
        }

        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            // Results from SelectPlayerPage arrive only on back navigation; other navigation modes
            // are ignored.
            if (parameters.GetNavigationMode() == Prism.Navigation.NavigationMode.Back)
            {
                if (parameters.ContainsKey("players"))
                {
                    // "players" holds a JSON string. It replaces Attendance entirely and is saved
                    // right away, so each confirmed pick is written to the server.
                    var players = JsonConvert.DeserializeObject<List<ApplicationUserDTO>>(parameters["players"].ToString());
                    Attendance = new ObservableCollection<ApplicationUserDTO>(players);

                    RecordAttendance();
                }

                // A single-select result leads into the incident page or the award selector,
                // passing the current session's ID.
                if (parameters.ContainsKey("player"))
                {
                    // Unlike "players", "player" holds an object and not JSON, and it is forwarded
                    // as it arrived.
                    var player = parameters["player"] as ApplicationUserDTO;

                    var p = new NavigationParameters()
                    {
                        { "player", player},
                        { "sessionid", DeliveredSession.ID}
                    };

                    this.NavigationService.NavigateAsync(playerPage, p);
                }
            }
        }
    }
}
