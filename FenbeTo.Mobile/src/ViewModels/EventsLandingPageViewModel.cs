/*
 * A Prism view model that loads the user's events from the event service and shows them two ways:
 * as a list sorted newest-first and as a calendar collection, with a command that toggles between
 * them. Initialize loads events with forceRefresh false, then sets whether adding is allowed from
 * the access checks. Pull-to-refresh, or coming back from another page with "refresh", forces a
 * reload. Tapping a list row or a calendar entry opens EventViewPage with that event's id and the
 * ids of all loaded events. RSVP commands set IsAttending at once and restore the old value if
 * posting throws.
 */
using FenbeTo.DTO.Shared;
using FenbeTo.Mobile.Extensions;
using FenbeTo.Mobile.Services;
using FenbeTo.Mobile.Services.Auth;
using Humanizer;
using Prism.Commands;
using Prism.Navigation;
using Prism.Services;
using Syncfusion.ListView.XForms;
using Syncfusion.SfCalendar.XForms;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;

namespace FenbeTo.Mobile.ViewModels
{
    public class EventsLandingPageViewModel : ViewModelBase
    {
        IEventService eventService;
        IDeviceService deviceService;
        IAccessCheckService accessCheckService;

        private bool isRefreshing;

        private bool canAddEvent;


        private bool showCalendar;

        public EventsLandingPageViewModel(INavigationService navigationService, IEventService eventService, IDeviceService deviceService, IAccessCheckService accessCheckService) : base(navigationService)
        {
            this.eventService = eventService;
            this.deviceService = deviceService;
            this.accessCheckService = accessCheckService;
            ToggleCommand = new DelegateCommand(ToggleAction);
            RSVPCheckCommand = new DelegateCommand<object>(RSVPCheckAction);
            RSVPCrossCommand = new DelegateCommand<object>(RSVPCrossAction);
            EventViewCommand = new DelegateCommand<object>(EventViewAction);
            RefreshCommand = new DelegateCommand(RefreshAction);
            CalendarTappedCommand = new DelegateCommand<CalendarEvent>(CalendarTappedAction);
        }

        /// <summary>
        /// Events and CalendarEvents hold the same events in two shapes: LoadEvents replaces both
        /// together, and OnNavigatedTo appends to both, so they stay in step.
        /// </summary>
        private ObservableCollection<EventDTO> events = new ObservableCollection<EventDTO>();

        private CalendarEventCollection calendarevents = new CalendarEventCollection();

        public bool IsRefreshing
        {
            get { return this.isRefreshing; }
            set { SetProperty(ref this.isRefreshing, value); }
        }

        public bool CanAddEvent
        {
            get => this.canAddEvent;
            set => SetProperty(ref this.canAddEvent, value);
        }

        public bool ShowCalendar
        {
            get => this.showCalendar;
            set => SetProperty(ref this.showCalendar, value);
        }

        public ObservableCollection<EventDTO> Events { get => this.events; set => SetProperty(ref this.events, value); }

        public CalendarEventCollection CalendarEvents
        {
            get => this.calendarevents;
            set => SetProperty(ref this.calendarevents, value);
        }

        public DelegateCommand RefreshCommand { get; }
        public DelegateCommand ToggleCommand { get; }

        public DelegateCommand<object> EventViewCommand { get; }
        public DelegateCommand<CalendarEvent> CalendarTappedCommand { get; }

        private void RefreshAction()
        {
            // The command is synchronous, so the load runs without being awaited, and IsRefreshing
            // shows its progress to the bound view.
            _ = LoadEvents(true);
        }

        private void CalendarTappedAction(CalendarEvent calendarEvent)
        {
            if (calendarEvent != null)
            {
                NavigationParameters navigationParameters = new NavigationParameters();
                navigationParameters.Add("eventid", calendarEvent.ID);
                // Serialises every loaded id, in the list's current order, to a JSON array string,
                // so the view page gets the whole sequence of events along with the chosen one.
                navigationParameters.Add("eventslist", Newtonsoft.Json.JsonConvert.SerializeObject(this.Events.Select(x => x.ID).ToList()));
                NavigationService.NavigateAsync("EventViewPage", navigationParameters);
            }
        }

        private void EventViewAction(object obj)
        {
            // With a Syncfusion list tap, ItemData holds the tapped row's bound object.
            var e = obj as ItemTappedEventArgs;
            var item = e.ItemData as EventDTO;
            if (item != null)
            {
                NavigationParameters navigationParameters = new NavigationParameters();
                navigationParameters.Add("eventid", item.ID);
                navigationParameters.Add("eventslist", Newtonsoft.Json.JsonConvert.SerializeObject(this.Events.Select(x => x.ID).ToList()));
                NavigationService.NavigateAsync("EventViewPage", navigationParameters);
            }
        }

        private void ToggleAction()
        {
            ShowCalendar = !ShowCalendar;
        }

        private async Task LoadEvents(bool forceRefresh = false)
        {
            IsRefreshing = true;
            List<EventDTO> events = await eventService.GetEvents(forceRefresh);
            // Both collections are cleared before the result is checked, so a null or empty result
            // leaves both views empty instead of showing old events.
            Events.Clear();

            CalendarEvents.Clear();


            if (events != null && events.Any())
            {
                // Assigning a new collection goes through SetProperty, so the bound list gets the
                // new instance, with the latest start time first.
                Events = new ObservableCollection<EventDTO>(events.OrderByDescending(x => x.StartDateTime));

                CalendarEvents = events.ToCalendarEvents();
            }

            IsRefreshing = false;
        }

        public DelegateCommand<object> RSVPCheckCommand { get; }
        public DelegateCommand<object> RSVPCrossCommand { get; }
        private void RSVPCheckAction(object eventItem)
        {
            PostRSVP(eventItem as EventDTO, "Accept");
        }
        private void RSVPCrossAction(object eventItem)
        {
            PostRSVP(eventItem as EventDTO, "Decline");
        }

        private async void PostRSVP(EventDTO eventDTO, string status)
        {
            // Keeping the old value lets the catch undo the optimistic change, so the UI shows the
            // new attendance while the request is in flight.
            var currentVal = eventDTO.IsAttending;
            try
            {
                // Any status other than "Accept" counts as not attending.
                eventDTO.IsAttending = status == "Accept" ? true : false;
                await eventService.PostRSVP(eventDTO.ID, status);
            }
            catch
            {
                eventDTO.IsAttending = currentVal;
            }
        }

        public override async void Initialize(INavigationParameters parameters)
        {
            await LoadEvents(false);
            // This runs only after the load finishes, so the add option appears once the events
            // are loaded.
            CanAddEvent = accessCheckService.IsCoach() || accessCheckService.IsAcademyDirector() || accessCheckService.CanCreateAcademyEvent();
        }

        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            // Only back navigation is handled here; the first arrival is covered by Initialize.
            if (parameters.GetNavigationMode() == NavigationMode.Back)
            {
                if (parameters.ContainsKey("event"))
                {
                    var item = parameters["event"] as EventDTO;
                    // An existing event is found by ID and updated in place, so it keeps its place
                    // in the list; only these five fields are copied.
                    var matchedEvent = this.Events.FirstOrDefault(x => x.ID == item.ID);
                    if (matchedEvent != null)
                    {
                        matchedEvent.IsAttending = item.IsAttending;
                        matchedEvent.Name = item.Name;
                        matchedEvent.StartDateTime = item.StartDateTime;
                        matchedEvent.LocationName = item.LocationName;
                        matchedEvent.LocationAddress = item.LocationAddress;
                    }
                    else
                    {
                        // An event not already loaded is added at the end of the list, not in date
                        // order, and also to the calendar.
                        this.Events.Add(item);

                        CalendarEvents.Add(item.ToCalendarEvent());
                    }
                }

                if (parameters.ContainsKey("refresh"))
                {
                    // A forced reload replaces both collections, including any change made above.
                    _ = LoadEvents(true);
                }

            }
        }
    }
}
