/*
 * Builds a new event from the page's input, saves it through the event service and hands the
 * created event back to the previous page. The page's picker sends itself to EventTypeCommand,
 * which switches the event between a match and a general event and updates the name placeholder
 * and the academy-wide toggle to match. The squad and location pickers return their choices
 * through OnNavigatedTo when the user navigates back. SaveEvent checks the inputs, merges the
 * chosen date with StartTime into a UTC start, and calls CreateEvent. A result with a non-zero ID
 * is passed back under "event".
 */
using System.Collections.Generic;
using System;
using Prism.Navigation;
using Prism.Commands;
using FenbeTo.Mobile.Services;
using FenbeTo.DTO.Shared;
using FenbeTo.Mobile.Resources;
using Acr.UserDialogs;

namespace FenbeTo.Mobile.ViewModels
{
    public class AddEventPageViewModel : ViewModelBase
    {
        IEventService eventService;
        /// <summary>
        /// Starts as the generic name prompt; EventTypeAction switches it to the opponent prompt
        /// for matches.
        /// </summary>
        private string eventNamePlaceholder = AppResources.Name;

        public AddEventPageViewModel(INavigationService navigationService, IEventService eventService): base(navigationService)
        {
            this.eventService = eventService;

            // The two picker entries. EventTypeAction tells them apart only by comparing Name with
            // AppResources.Matches, so both keep ID 0.
            EventTypes = new List<EventType>
            {
                new EventType{Name = AppResources.Matches },
                new EventType{Name = AppResources.Events }
            };

            // The command receives the picker control itself, not the selected item.
            EventTypeCommand = new DelegateCommand<object>(EventTypeAction);
            SaveCommand = new DelegateCommand(SaveEvent);
        }

        bool isSaving;
        public bool IsSaving
        {
            get { return isSaving; }
            set { SetProperty(ref isSaving, value); }
        }

        public string EventNamePlaceholder
        {
            get { return eventNamePlaceholder; }
            set { SetProperty(ref eventNamePlaceholder, value); }
        }

        bool showAcademyWide;
        public bool ShowAcademyWide
        {
            get { return showAcademyWide; }
            set { SetProperty(ref showAcademyWide, value); }
        }

        SquadDTO squad;
        public SquadDTO Squad
        {
            get { return squad; }
            set { SetProperty(ref squad, value); }
        }

        LocationDTO location;
        public LocationDTO Location
        {
            get { return location; }
            set { SetProperty(ref location, value); }
        }

        List<EventType> eventTypes;
        public List<EventType> EventTypes
        {
            get { return eventTypes; }
            set { SetProperty(ref eventTypes, value); }
        }

        EventDTO eventDTO = new EventDTO();
        public EventDTO Event
        {
            get { return eventDTO; }
            set { SetProperty(ref eventDTO, value); }
        }

        /// <summary>
        /// The initial time of day is read from the UTC clock.
        /// </summary>
        TimeSpan startTime = DateTime.UtcNow.TimeOfDay;
        public TimeSpan StartTime
        {
            get { return startTime; }
            set { SetProperty(ref startTime, value); }
        }

        public DelegateCommand<object> EventTypeCommand { get; }
        public DelegateCommand SaveCommand { get;}

        void EventTypeAction(object pickerObject)
        {
            // A null parameter is ignored. Otherwise the picker's SelectedItem is read as an
            // EventType.
            if (pickerObject is null)return;

            var selectedEventType = (pickerObject as Xamarin.Forms.Picker).SelectedItem as EventType;
            // Choosing a match clears IsAcademyWide and hides its toggle, so SaveEvent then
            // requires a squad. Any other type shows the toggle and leaves IsAcademyWide as it
            // was.
            if (selectedEventType.Name == AppResources.Matches)
            {
                Event.IsAcademyWide = false;
                Event.IsMatch = true;
                ShowAcademyWide = false;
                EventNamePlaceholder = AppResources.Opponent;
            }
            else
            {
                ShowAcademyWide = true;
                Event.IsMatch = false;
                EventNamePlaceholder = AppResources.Name;
            }
        }

        async void SaveEvent()
        {
            if (string.IsNullOrWhiteSpace(Event.Name))
            {
                UserDialogs.Instance.Toast("Name Missing");
                return;
            }

            if (Location is null)
            {
                UserDialogs.Instance.Toast("Location Missing");
                return;
            }

            // A squad is required only for events that are not academy-wide. A match always needs
            // one, because EventTypeAction clears IsAcademyWide.
            if (!Event.IsAcademyWide && Squad is null)
            {
                UserDialogs.Instance.Toast("Squad Missing");
                return;
            }

            using (UserDialogs.Instance.Loading(AppResources.PleaseWait, null, null, true)) {

                // A second tap while a save is pending returns here, and the using block still
                // closes the loading dialog it opened.
                if (IsSaving) return;

                try
                {
                    IsSaving = true;
                    Event.LocationID = Location.ID;
                    // SquadID stays null when no squad was picked, which only an academy-wide
                    // event can reach.
                    Event.SquadID = Squad?.ID;
                    // Keeps the chosen date (a UTC value left by an earlier save is converted back
                    // first), replaces its time with StartTime, then converts to UTC. Example: date
                    // 5 March plus 18:30 local at UTC+1 is stored as 17:30 UTC.
                    var date = Event.StartDateTime.Kind == DateTimeKind.Utc ? Event.StartDateTime.ToLocalTime() : Event.StartDateTime;
                    var start = date.Date.Add(StartTime).ToUniversalTime();
                    // Set twice: where the UTC date is not the local one (near midnight), the date
                    // picker bound to Event.StartDateTime takes that date and writes it back cut to
                    // midnight; the second time its date stays and the start is kept whole.
                    Event.StartDateTime = start;
                    Event.StartDateTime = start;

                    // Any exception from here on ends the save without a message, and finally
                    // still clears IsSaving.
                    var result = await eventService.CreateEvent(Event);

                    // The page navigates back only for a non-null result with a non-zero ID.
                    // Otherwise it stays open and shows no message.
                    if (result is not null && result?.ID != 0)
                    {
                        var param = new NavigationParameters { { "event", result } };

                        await NavigationService.GoBackAsync(param);
                    }
                }
                catch 
                {
                }
                finally
                {
                    IsSaving = false;
                }
            }  
        }

        public override void Initialize(INavigationParameters parameters)
        {
            if (parameters.GetNavigationMode() == NavigationMode.New)
            {
                if (parameters.ContainsKey("eventid"))
                {
                }
            }
        }

        /// <summary>
        /// Selector pages return their picks as parameters on back navigation. A value of another
        /// type becomes null through the as cast.
        /// </summary>
        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            if (parameters.GetNavigationMode() == NavigationMode.Back)
            {
                if (parameters.ContainsKey("squad"))
                {
                    Squad = parameters["squad"] as SquadDTO;
                }

                if (parameters.ContainsKey("location"))
                {
                    Location = parameters["location"] as LocationDTO;
                }
            }
        }
    }

    /// <summary>
    /// Picker item for the event kind. Only Name is read here.
    /// </summary>
    public class EventType
    {
        public string Name { get; set; }
        public int ID { get; set; }
    }
}
