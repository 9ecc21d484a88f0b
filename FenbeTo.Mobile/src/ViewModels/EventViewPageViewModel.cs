/*
 * Shows one event. It loads the event by id through the event service, then fills its attendee
 * list, its match line-up when the event is tied to a match, and a static map image URL.
 * Navigation drives the loading: a new navigation reads the event id and an optional JSON list of
 * sibling event ids, and the slide command steps through that list, reloading on each step. The
 * attendee filter flag is shared by the RSVP command and the attendee load, so changing it fetches
 * the list again. On leaving, the current event is handed on in the navigation parameters.
 */
using FenbeTo.DTO.Core;
using FenbeTo.DTO.Shared;
using FenbeTo.Mobile.Helpers;
using FenbeTo.Mobile.Services;
using FenbeTo.Mobile.Services.Auth;
using Newtonsoft.Json;
using Prism.Commands;
using Prism.Navigation;
using Syncfusion.ListView.XForms;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Xamarin.Essentials;

namespace FenbeTo.Mobile.ViewModels
{
    public class EventViewPageViewModel : ViewModelBase
    {
        /// <summary>
        /// Every fetch in this class goes through this service: the event, its attendees and the
        /// match line-up.
        /// </summary>
        private IEventService eventService;
        /// <summary>
        /// Only EditEventAction consults this, to decide whether the user may edit.
        /// </summary>
        private IAccessCheckService accessCheckService;
        public DelegateCommand OpenAddressCommand { get; }

        public EventViewPageViewModel(INavigationService navigationService,
            IEventService eventService,
            IAccessCheckService accessCheckService) : base(navigationService)
        {
            this.accessCheckService = accessCheckService;
            this.eventService = eventService;
            this.SlideCommand = new DelegateCommand<string>(this.SlideAction);
            this.RSVPCommand = new DelegateCommand<string>(this.PostRSVP);
            OpenAddressCommand = new DelegateCommand(OpenAddress);
            this.EditEventCommand = new DelegateCommand(EditEventAction);
        }


        #region properties

        private int _eventID;

        public int EventID
        {
            get { return _eventID; }
            set { SetProperty(ref _eventID, value); }
        }

        private bool _isMatch;

        public bool IsMatch
        {
            get { return _isMatch; }
            set { SetProperty(ref _isMatch, value); }
        }

        /// <summary>
        /// Starts true, so the first attendee fetch sends "true". PostRSVP sets it to match the
        /// chosen status.
        /// </summary>
        private bool _attendeesView = true;

        public bool AttendeesView
        {
            get { return _attendeesView; }
            set { SetProperty(ref _attendeesView, value); }
        }

        /// <summary>
        /// Passed as the refresh flag to every service fetch. It is evaluated once, when the view
        /// model is built, so later connectivity changes don't alter it.
        /// </summary>
        private bool _forceRefresh = (Connectivity.NetworkAccess == NetworkAccess.Internet);

        private string _imageSource;

        public string ImageSource
        {
            get { return _imageSource; }
            set { SetProperty(ref _imageSource, value); }
        }
        public DelegateCommand EditEventCommand { get; }
        public DelegateCommand<string> SlideCommand { get; }
        private List<ApplicationUserDTO> _attendees = new List<ApplicationUserDTO>();

        public List<ApplicationUserDTO> Attendees
        {
            get { return _attendees; }
            set { SetProperty(ref _attendees, value); }
        }

        private ObservableCollection<ApplicationUserDTO> _filteredAttendees = new ObservableCollection<ApplicationUserDTO>();

        public ObservableCollection<ApplicationUserDTO> FilteredAttendees
        {
            get { return _filteredAttendees; }
            set { SetProperty(ref _filteredAttendees, value); }
        }

        private ObservableCollection<PlayersInMatchDTO> _players = new ObservableCollection<PlayersInMatchDTO>();

        public ObservableCollection<PlayersInMatchDTO> Players
        {
            get { return _players; }
            set { SetProperty(ref _players, value); }
        }

        /// <summary>
        /// Ids of the events the user can slide through, in order. If no "eventslist" parameter
        /// arrived it stays empty, and sliding then does nothing.
        /// </summary>
        private List<int> _eventsList = new List<int>();

        public List<int> EventsList
        {
            get { return _eventsList; }
            set { SetProperty(ref _eventsList, value); }
        }

        private EventDTO _event;

        public EventDTO Event
        {
            get { return _event; }
            set { SetProperty(ref _event, value); }
        }
        #endregion


        private void SlideAction(string direction)
        {
            if (this.EventsList != null && this.Event != null)
            {
                // If the current event isn't in the list, i is -1. "back" then does nothing, while
                // "forward" loads the first id (with 3 ids, -1 < 2, so index 0), unless the list
                // is empty.
                int i = this.EventsList.IndexOf(this.Event.ID);

                switch (direction)
                {
                    // Stops at the last id: with 3 ids and the event at index 2, 2 >= 2, so
                    // nothing loads.
                    case "forward":
                        // Next Event
                        if (i >= this.EventsList.Count - 1)
                        {
                            break;
                        }

                        // Only EventID changes here. Event itself is replaced when LoadEvent's
                        // fetch returns, so the old event stays shown until then.
                        EventID = this.EventsList[i + 1];
                        this.LoadEvent();
                        break;
                    // Stops at the first id, index 0, or when the event isn't in the list.
                    case "back":
                        // Previous Event
                        if (i <= 0)
                        {
                            break;
                        }

                        EventID = this.EventsList[i - 1];
                        this.LoadEvent();
                        break;
                }
            }
        }

        /// <summary>
        /// Opens the edit page when the user is an academy director, may create academy events, or
        /// wrote the event; otherwise it does nothing.
        /// </summary>
        private void EditEventAction()
        {
            if (this.Event == null)
            {
                return;
            }

            // Only Creators of Events
            if (accessCheckService.IsAcademyDirector() ||
                accessCheckService.CanCreateAcademyEvent())
            {
                NavigationService.NavigateAsync($"EventEditPage?eventid={this.Event.ID}");
                return;
            }

            // This is the fallback for users without those rights: the stored user id must equal
            // the event's author id.
            if (this.Event.AuthorID == Settings.UserID)
            {
                NavigationService.NavigateAsync($"EventEditPage?eventid={this.Event.ID}");
            }
        }

        /// <summary>
        /// Opens the device map at the event's coordinates, labelled with the location name. The
        /// coordinates are a "lat,long" string parsed with the invariant culture, so "41.5,29.0"
        /// gives 41.5 and 29.0 whatever the device's locale. If the address or coordinates are
        /// missing, or the string has no comma, nothing opens.
        /// </summary>
        private async void OpenAddress()
        {
            if (this.Event != null && !string.IsNullOrWhiteSpace(this.Event.LocationAddress) && this.Event.LocationLongitudeLatitude != null)
            {
                var latlong = this.Event.LocationLongitudeLatitude.Split(',');
                if (latlong.Length < 2)
                {
                    return;
                }

                var options = new MapLaunchOptions { Name = this.Event.LocationName, NavigationMode = Xamarin.Essentials.NavigationMode.Default };

                await Map.OpenAsync(Convert.ToDouble(latlong[0], System.Globalization.CultureInfo.InvariantCulture), Convert.ToDouble(latlong[1], System.Globalization.CultureInfo.InvariantCulture), options);
            }
        }

        /// <summary>
        /// Fetches the event for EventID. A null result leaves the current event and lists
        /// unchanged. The attendee and player loads start without being awaited, so they finish
        /// after this method has moved on.
        /// </summary>
        private async void LoadEvent()
        {
            EventDTO e = await this.eventService.GetEvent(this.EventID, this._forceRefresh);

            if (e != null)
            {
                this.Event = e;
                this.LoadAttendees();
                // IsMatch and the line-up load both depend on MatchID having a value.
                this.IsMatch = this.Event.MatchID != null;
                // The static map image is centred on the address, with a marker at the coordinates
                // string.
                this.ImageSource = "https://maps.googleapis.com/maps/api/staticmap?center=" + this.Event.LocationAddress + "&zoom=15&size=600x150&maptype=roadmap&markers=color:red." + this.Event.LocationLongitudeLatitude + "&key=YOUR_GOOGLE_MAPS_API_KEY";
                if (this.Event.MatchID != null)
                {
                    this.LoadPlayers();
                }
            }
        }

        /// <summary>
        /// Empties the shown list first, then replaces it with the fetched one, so a null or empty
        /// result leaves it empty. AttendeesView is sent as the text "true" or "false".
        /// </summary>
        private async void LoadAttendees()
        {
            this.FilteredAttendees.Clear();

            List<ApplicationUserDTO> lstAttendees = await this.eventService.GetAttendees(this.EventID, this.AttendeesView ? "true" : "false", this._forceRefresh);

            if (lstAttendees != null && lstAttendees.Any())
            {
                // A new collection is assigned rather than filled item by item, so the binding
                // updates once through SetProperty.
                this.FilteredAttendees = new ObservableCollection<ApplicationUserDTO>(lstAttendees);
            }
        }

        /// <summary>
        /// Follows the same pattern as LoadAttendees, for the match line-up. It is called only when
        /// MatchID has a value, which the int cast relies on.
        /// </summary>
        private async void LoadPlayers()
        {
            this.Players.Clear();

            List<PlayersInMatchDTO> lstPlayers = await this.eventService.GetLineUp((int)this.Event.MatchID, this._forceRefresh);

            if (lstPlayers != null && lstPlayers.Any())
            {
                this.Players = new ObservableCollection<PlayersInMatchDTO>(lstPlayers);
            }
        }

        public DelegateCommand<string> RSVPCommand { get; }

        /// <summary>
        /// Maps the status to the attendee filter: "Accept" selects true and any other status
        /// selects false. The list is fetched again only when that flag actually changes; the
        /// status itself isn't sent to the service here.
        /// </summary>
        private async void PostRSVP(string status)
        {

            if (this.Event != null)
            {
                bool attendeesViewStatus = this.AttendeesView;
                try
                {
                    bool currentStatus = status == "Accept";
                    if (currentStatus != attendeesViewStatus)
                    {
                        this.AttendeesView = currentStatus;
                        this.LoadAttendees();
                    }
                }
                catch (Exception)
                {
                    this.Event.IsAttending = attendeesViewStatus;

                }
            }
        }
        #region -- Overrides --

        /// <summary>
        /// Passes the current event on to the page being navigated to, under the key "event".
        /// </summary>
        public override void OnNavigatedFrom(INavigationParameters parameters)
        {
            if (this.Event != null)
            {
                parameters.Add("event", this.Event);
            }
            base.OnNavigatedFrom(parameters);
        }

        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            base.OnNavigatedTo(parameters);

            switch (parameters.GetNavigationMode())
            {
                case Prism.Navigation.NavigationMode.New:
                    // Loading starts before EventsList is set; the list matters only once a slide
                    // command runs.
                    if (parameters.ContainsKey("eventid"))
                    {
                        this.EventID = Convert.ToInt32(parameters["eventid"]);
                        this.LoadEvent();
                    }

                    if (parameters.ContainsKey("eventslist"))
                    {
                        // The ids arrive as JSON text, for example "[4,7,9]", and are read back
                        // into a list.
                        this.EventsList = JsonConvert.DeserializeObject<List<int>>(parameters["eventslist"].ToString());
                    }

                    break;
                case Prism.Navigation.NavigationMode.Back:
                    // On returning with an event it is shown at once, and a full reload runs only
                    // for match events.
                    if (parameters.ContainsKey("event"))
                    {
                        this.Event = parameters["event"] as EventDTO;
                        if (this.Event.MatchID != null)
                        {

                            this.LoadEvent();
                        }
                    }
                    else if (parameters.ContainsKey("poppage"))
                    {
                        // On a "poppage" return this page goes back as well, asking the page below
                        // it to refresh.
                        NavigationParameters navParams = new NavigationParameters
                        {
                            { "refresh", true }
                        };
                        this.NavigationService.GoBackAsync(navParams);
                    }
                    else
                    {
                        // On any other return the event is reloaded by EventID.
                        this.LoadEvent();
                    }

                    break;
            }
        }

        #endregion
    }
}
