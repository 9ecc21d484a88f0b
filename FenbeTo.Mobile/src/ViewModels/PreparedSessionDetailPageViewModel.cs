/*
 * Backs a page that shows one prepared session and lets the user create or edit it, delete it,
 * share it with coaches, deliver it, preview its practices, add practices and step to neighbouring
 * sessions. Initialize either loads an existing session by ID and then its practices, or starts a
 * blank session already in edit mode. Saving, deleting and sharing go through the session service,
 * and the string result "true" is what counts as success for delete and share. The coach picker
 * and the practice pages hand control back through OnNavigatedTo. On back navigation that carries
 * coaches, sharing starts, and the practice list is reloaded on every back navigation.
 */
using Acr.UserDialogs;
using FenbeTo.DTO.Shared;
using FenbeTo.Mobile.Abstractions;
using FenbeTo.Mobile.Helpers;
using FenbeTo.Mobile.Resources;
using FenbeTo.Mobile.Services;
using FenbeTo.Mobile.Views;
using Newtonsoft.Json;
using Prism.Commands;
using Prism.Navigation;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace FenbeTo.Mobile.ViewModels
{
    public class PreparedSessionDetailPageViewModel : ViewModelBase
    {
        private ISessionService sessionService;
        private IWhitelabelService whitelabelService;
        /// <summary>
        /// Evaluated once, when the view model is created: true only if the device had internet
        /// access at that moment. It is passed, together with a TimeSpan, to both service loaders
        /// for the whole life of the page.
        /// </summary>
        private bool _forceRefresh = Connectivity.NetworkAccess == NetworkAccess.Internet;
        public PreparedSessionDetailPageViewModel (INavigationService navigationService, ISessionService sessionService, IWhitelabelService whitelabelService) : base (navigationService)
        {
            this.sessionService = sessionService;
            this.whitelabelService = whitelabelService;
            SlideCommand = new DelegateCommand<string> (SlideAction);
            DeliverCommand = new DelegateCommand (DeliverAction);
            ShareCommand = new DelegateCommand (ShareAction);
            DeleteCommand = new DelegateCommand (DeleteAction);
            EditSessionCommand = new DelegateCommand (EditSessionAction);
            PracticePreviewCommand = new DelegateCommand<object> (PracticePreviewAction);
            AddPracticeCommand = new DelegateCommand (AddPracticeAction);
        }


        private bool editingSession;

        public bool EditingSession
        {
            get { return editingSession; }
            set
            {
                if (editingSession == value)
                    return;

                editingSession = value;
                OnPropertyChanged (nameof (EditingSession));
            }
        }

        /// <summary>
        /// Starts true so a new blank session can be edited. LoadPreparedSession overwrites it
        /// according to the session's author.
        /// </summary>
        private bool canEditSession = true;

        public bool CanEditSession
        {
            get { return canEditSession; }
            set
            {
                if (canEditSession == value)
                    return;

                canEditSession = value;
                OnPropertyChanged (nameof (CanEditSession));
            }
        }

        /// <summary>
        /// Read from the white-label service on every get, and no change notification is raised for
        /// it here.
        /// </summary>
        public bool CanDeliverSession
        {
            get
            {
                return whitelabelService.WhiteLabel.CanDeliverSession;
            }
        }

        public DelegateCommand AddPracticeCommand { get; }
        public DelegateCommand<object> PracticePreviewCommand { get; }
        public DelegateCommand EditSessionCommand { get; }
        public DelegateCommand<string> SlideCommand { get; }
        public DelegateCommand ShareCommand { get; }
        public DelegateCommand DeliverCommand { get; }
        public DelegateCommand DeleteCommand { get; }
        private int preparedSessionID;

        public int PreparedSessionID
        {
            get { return preparedSessionID; }
            set
            {
                if (preparedSessionID == value)
                    return;

                preparedSessionID = value;
                OnPropertyChanged (nameof (PreparedSessionID));
            }
        }
        /// <summary>
        /// Session IDs in display order, received as JSON in Initialize; SlideAction uses the
        /// current session's position in it.
        /// </summary>
        private List<int> preparedSessionsList = new List<int> ();

        public List<int> PreparedSessionsList
        {
            get { return preparedSessionsList; }
            set
            {
                if (Equals (PreparedSessionsList, value))
                    return;

                preparedSessionsList = value;
                OnPropertyChanged (nameof (PreparedSessionsList));
            }
        }

        private PreparedSessionDTO preparedSession;

        public PreparedSessionDTO PreparedSession
        {
            get { return preparedSession; }
            set
            {
                if (Equals (preparedSession, value))
                    return;

                preparedSession = value;
                OnPropertyChanged (nameof (PreparedSession));
            }
        }
        private ObservableCollection<ActivityPlan_TDTO> practices = new ObservableCollection<ActivityPlan_TDTO> ();

        public ObservableCollection<ActivityPlan_TDTO> Practices
        {
            get { return practices; }
            set
            {
                if (Equals (Practices, value))
                    return;

                practices = value;
                OnPropertyChanged (nameof (Practices));
            }
        }
        private ActivityPlan_TDTO selectedPractice;

        public ActivityPlan_TDTO SelectedPractice
        {
            get { return selectedPractice; }
            set
            {
                if (Equals (selectedPractice, value))
                    return;

                selectedPractice = value;
                OnPropertyChanged (nameof (SelectedPractice));
            }
        }
        /// <summary>
        /// Saves first, then opens the practice type selector with the session ID in the query
        /// string. Navigation only happens when PreparedSession has a positive ID.
        /// </summary>
        private void AddPracticeAction ()
        {
            SaveUpdateSession ();
            if (PreparedSession.ID > 0)
            {
                NavigationService.NavigateAsync ($"PracticeTypeSelector?sessionid={PreparedSession.ID}");
            }
        }

        /// <summary>
        /// The tapped item argument is not used; the practice comes from SelectedPractice, which
        /// the list binds.
        /// </summary>
        private void PracticePreviewAction (object itemTapped)
        {
            if (SelectedPractice != null)
            {

                NavigationParameters parameters = new NavigationParameters
                {
                    { "practice", SelectedPractice }
                };
                NavigationService.NavigateAsync ("PracticePreviewPage", parameters);
                // Cleared, so that tapping the same practice again opens it again.
                SelectedPractice = null;
            }
        }
        /// <summary>
        /// Leaving edit mode saves first. The toggle only happens for a session with a positive ID,
        /// so a new unsaved session (ID 0) tries to save but stays in edit mode.
        /// </summary>
        private void EditSessionAction ()
        {
            if (EditingSession)
                SaveUpdateSession ();

            if (PreparedSession.ID > 0)
                EditingSession = !EditingSession;
        }

        /// <summary>
        /// Requires a non-blank Name, WarmUp and CoolDown; if any is missing, only a toast is shown
        /// and nothing is sent. A positive ID means update, otherwise create. A non-null reply
        /// replaces PreparedSession, so a created session picks up its server ID; a null reply
        /// leaves the local copy and shows nothing.
        /// </summary>
        private async void SaveUpdateSession ()
        {
            PreparedSessionDTO preparedSessionDTO = null;
            if (string.IsNullOrWhiteSpace (PreparedSession.Name) || string.IsNullOrWhiteSpace (PreparedSession.WarmUp) || string.IsNullOrWhiteSpace (PreparedSession.CoolDown))
            {
                UserDialogs.Instance.Toast ("Data Missing");
                return;
            }


            if (PreparedSession.ID > 0)
                preparedSessionDTO = await sessionService.UpdatePreparedSession (PreparedSession.ID, PreparedSession);
            else
                preparedSessionDTO = await sessionService.CreatePreparedSession (PreparedSession);

            if (preparedSessionDTO != null)
            {
                UserDialogs.Instance.Toast (AppResources.Saved);
                PreparedSession = preparedSessionDTO;
            }
        }

        /// <summary>
        /// Runs only after the user confirms. Any result other than the exact string "true" leaves
        /// the user on the page with no message.
        /// </summary>
        private async void DeleteAction ()
        {
            if (await UserDialogs.Instance.ConfirmAsync ("Are you sure?", "Delete", "OK", "Cancel"))
            {
                var result = await sessionService.DeleteSession (PreparedSession.ID);
                if (result == "true")
                {
                    UserDialogs.Instance.Toast (AppResources.Deleted);
                    await NavigationService.GoBackAsync ();
                }
            }
        }

        /// <summary>
        /// Edit rights are granted only when the session's AuthorID equals Settings.UserID. A null
        /// result keeps the previous session and edit flag and skips loading practices.
        /// </summary>
        private async Task LoadPreparedSession ()
        {
            var ps = await sessionService.GetPreparedSession (PreparedSessionID, _forceRefresh, TimeSpan.FromDays (5));
            if (ps != null)
            {
                PreparedSession = ps;
                if (PreparedSession.AuthorID == Settings.UserID)
                    CanEditSession = true;
                else
                    CanEditSession = false;
                LoadSessionPractices ();
            }
        }

        /// <summary>
        /// A session without a positive ID has no practices to fetch. A null result (a failed
        /// call) keeps the old list; an empty one empties it.
        /// </summary>
        private async Task LoadSessionPractices ()
        {


            if (PreparedSession.ID > 0)
            {
                var sessionPlan = await sessionService.GetSessionPractices (PreparedSession.ID, _forceRefresh, TimeSpan.FromDays (7));
                if (sessionPlan != null)
                {
                    Practices = new ObservableCollection<ActivityPlan_TDTO> (sessionPlan);
                }
            }
        }
        /// <summary>
        /// Finds the current session by ID in PreparedSessionsList. Only "forward" and "back" do
        /// anything. With the list [4, 9, 12] and session 9 (index 1), forward loads 12 and back
        /// loads 4; at either end nothing happens. If the current ID is not in the list, IndexOf
        /// gives -1, so forward loads the first entry and back does nothing.
        /// </summary>
        private void SlideAction (string direction)
        {
            if (PreparedSessionsList != null)
            {
                int currentSession = PreparedSessionsList.IndexOf (PreparedSession.ID);
                switch (direction)
                {
                    case "forward":
                        {
                            if (currentSession < (PreparedSessionsList.Count - 1))
                            {
                                PreparedSessionID = PreparedSessionsList[currentSession + 1];
                                LoadPreparedSession ();
                            }
                            break;
                        }
                    case "back":
                        {
                            if (currentSession > 0)
                            {
                                PreparedSessionID = PreparedSessionsList[currentSession - 1];
                                LoadPreparedSession ();
                            }
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// Only a saved session can be shared. The picker opens in multi-select mode, and the
        /// chosen coaches come back as the "coaches" parameter in OnNavigatedTo.
        /// </summary>
        private void ShareAction ()
        {
            if (PreparedSession.ID > 0)
            {
                NavigationParameters param = new NavigationParameters
                {
                    { "selectionmode", "multi" }
                };
                NavigationService.NavigateAsync ("SelectCoachPage", param);
            }
        }

        /// <summary>
        /// Passes the whole session object. The "../" prefix makes Prism remove this page from the
        /// stack when it opens the delivery options page.
        /// </summary>
        private void DeliverAction ()
        {
            NavigationParameters param = new NavigationParameters
            {
                { "preparedsession",PreparedSession }
            };
            NavigationService.NavigateAsync ($"../{nameof (Views.Sessions.SessionDeliveryOptionsPage)}", param);
        }

        /// <summary>
        /// The loading dialog stays up until the using block ends. With no coaches selected, no
        /// request is sent and no toast is shown. Otherwise only the coach IDs are sent.
        /// </summary>
        private async void ShareSessionWithCoach ()
        {
            using (UserDialogs.Instance.Loading (AppResources.Loading, null, null, true))
            {
                if (Coaches.Any ())
                {
                    var result = await sessionService.ShareSessionWithCoach (PreparedSession.ID, Coaches.Select (x => x.Id).ToList ());
                    if (result == "true")
                    {
                        UserDialogs.Instance.Toast (AppResources.Shared);
                    }
                    else
                    {
                        UserDialogs.Instance.Toast (AppResources.Failed);
                    }

                }
            }
        }

        private List<ApplicationUserDTO> coaches = new List<ApplicationUserDTO> ();

        public List<ApplicationUserDTO> Coaches
        {
            get { return coaches; }
            set
            {
                if (Equals (Coaches, value))
                    return;

                coaches = value;
                OnPropertyChanged (nameof (Coaches));
            }
        }

        /// <summary>
        /// The optional ID list is parsed from the parameter's string form as JSON, after the
        /// session has loaded. Without an ID, the page starts on a blank session in edit mode.
        /// </summary>
        public override async void Initialize (INavigationParameters parameters)
        {
            if (parameters.ContainsKey ("preparedsessionid"))
            {
                PreparedSessionID = Convert.ToInt32 (parameters["preparedsessionid"]);
                await LoadPreparedSession ();

                if (parameters.ContainsKey ("preparedsessionlist"))
                {
                    PreparedSessionsList = JsonConvert.DeserializeObject<List<int>> (parameters["preparedsessionlist"].ToString ());
                }
            }
            else
            {
                PreparedSession = new PreparedSessionDTO ();
                EditingSession = true;
            }
        }

        /// <summary>
        /// Only back navigation is handled. Returning with a "coaches" parameter replaces the coach
        /// list from JSON and starts sharing. Practices are reloaded every time, so changes made on
        /// the practice pages show up here.
        /// </summary>
        public override void OnNavigatedTo (INavigationParameters parameters)
        {
            if (parameters.GetNavigationMode () == Prism.Navigation.NavigationMode.Back)
            {
                if (parameters.ContainsKey ("coaches"))
                {
                    Coaches.Clear ();
                    Coaches = JsonConvert.DeserializeObject<List<ApplicationUserDTO>> (parameters["coaches"].ToString ());
                    ShareSessionWithCoach ();
                }
                LoadSessionPractices ();
            }
        }

    }
}
