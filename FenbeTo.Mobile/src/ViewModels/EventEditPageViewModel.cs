/*
 * Drives a page for editing one event. On first navigation it loads the event by ID, moves its
 * start to local time, and builds the location and, for match events, the line-up. Commands open
 * SelectPlayerPage in multi mode for the line-up or in single mode for a match stat, and the
 * results come back through OnNavigatedTo in Back mode under "players", "player", "time" and
 * "location". Version carries the kind of stat across these round trips: a goal goes player, then
 * TimePopup, then a second pick for the assist, before it is posted. Save writes the location and
 * start back and returns the event to the previous page, while Delete asks that page to refresh.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Acr.UserDialogs;
using FenbeTo.DTO.Core;
using FenbeTo.DTO.Shared;
using FenbeTo.Mobile.Services;
using Newtonsoft.Json;
using Prism.Commands;
using Prism.Navigation;
using Xamarin.Forms;

namespace FenbeTo.Mobile.ViewModels
{
    public class EventEditPageViewModel : ViewModelBase
    {
        private IEventService eventService;
        private bool isMatch;
        private LocationDTO location;
        private EventDTO myEvent;
        private TimeSpan startTime;
        private int eventID;
        private string version;
        private int time;
        private ApplicationUserDTO selectedPlayer;
        private List<PlayersInMatchDTO> matchPlayers;
        /// <summary>
        /// Holds the scorer of a goal while the assist is being picked, and UploadMatchAssist sends
        /// it as PlayerID.
        /// </summary>
        private string GoalScorerID;
        public EventEditPageViewModel(INavigationService navigationService,IEventService eventService) : base(navigationService)
        {
            this.eventService = eventService;
        
            SelectPlayerCommand = new DelegateCommand(SelectPlayerAction);
            SaveCommand = new DelegateCommand(SaveEventAction);
            DeleteCommand = new DelegateCommand(DeleteEventAction);
            // Binds to the one-parameter MatchDataAction overload, since a method with an optional
            // parameter cannot convert to Action<string>; the two-parameter overload is called
            // only from the goal flow in OnNavigatedTo.
            MatchDataCommand = new DelegateCommand<string>(MatchDataAction);
        }
        public bool IsMatch
        {
            get => isMatch;
            set => SetProperty(ref isMatch, value);
        }

        public DelegateCommand<string> MatchDataCommand { get; }
        public DelegateCommand SelectPlayerCommand { get; }
        public DelegateCommand SaveCommand { get; }
        public DelegateCommand DeleteCommand { get; }
        public LocationDTO Location { 
          get=> location; 
          set=> SetProperty(ref location, value); 
        }
        public EventDTO Event
        { 
           get=> myEvent; 
           set=> SetProperty(ref myEvent, value); 
        }
        
        /// <summary>
        /// Local time of day for the start; SaveEventAction puts it on the event's local date.
        /// </summary>
        public TimeSpan StartTime { 
           get => startTime; 
           set => SetProperty(ref startTime, value); 
        }
        
        public int EventID 
        { 
           get=> eventID; 
           set=> SetProperty(ref eventID, value); 
        }
        /// <summary>
        /// Kind of match stat in progress, set by MatchDataAction; OnNavigatedTo compares it with
        /// "Goals", "MOM" and "Assist", UploadAction with "Yellow" and "Red", and UploadMatchAssist
        /// clears it.
        /// </summary>
        public string Version
        {
            get => version;
            set => SetProperty(ref version, value);
        }

        /// <summary>
        /// Value returned by TimePopup under "time", used as TimeOfEvent for the next posted stat.
        /// </summary>
        public int Time
        {
          get=> time;
          set=> SetProperty(ref time, value);
        }

        /// <summary>
        /// Opens multi selection for the squad, preselecting the current line-up as a JSON list of
        /// user IDs; the picked players come back under "players".
        /// </summary>
        private void SelectPlayerAction()
        {
            NavigationParameters navigationParameters = new NavigationParameters();
            navigationParameters.Add("selectionmode", "multi");
            navigationParameters.Add("squadid", Event.SquadID);
           
            if (MatchPlayers != null  && MatchPlayers.Any())
            {
                navigationParameters.Add("selectedplayers",
                    JsonConvert.SerializeObject(MatchPlayers.Select(x => x.UserID).ToList()));
            }
            NavigationService.NavigateAsync("SelectPlayerPage" ,navigationParameters);
        }

        /// <summary>
        /// Assist step after a goal: like the command overload but with a page title, and it never
        /// sends "emptyactualplayers".
        /// </summary>
        private void MatchDataAction(String version, string pageTitle="")
        {
            Version = version;
                NavigationParameters navigationParameters = new NavigationParameters();
            navigationParameters.Add("selectionmode", "single");
            navigationParameters.Add("squadid", Event.SquadID);
            navigationParameters.Add("pageTitle", pageTitle);

            if (MatchPlayers != null  && MatchPlayers.Any())
            {
                navigationParameters.Add("actualplayers",
                    JsonConvert.SerializeObject(MatchPlayers.Select(x => x.UserID).ToList()));
            }
            NavigationService.NavigateAsync("SelectPlayerPage" ,navigationParameters);

        }
        /// <summary>
        /// Limits the single pick to the line-up through "actualplayers"; when no line-up was
        /// loaded (MatchPlayers null) it sends "emptyactualplayers" instead, and an empty but
        /// non-null list sends neither.
        /// </summary>
        private void MatchDataAction(String version)
        {
            Version = version;
            NavigationParameters navigationParameters = new NavigationParameters();
            navigationParameters.Add("selectionmode", "single");
            navigationParameters.Add("squadid", Event.SquadID);


            if (MatchPlayers != null  && MatchPlayers.Any())
            {
                navigationParameters.Add("actualplayers",
                    JsonConvert.SerializeObject(MatchPlayers.Select(x => x.UserID).ToList()));
            }
             if (MatchPlayers == null)
             {
                 navigationParameters.Add("emptyactualplayers", "true");
             }
            NavigationService.NavigateAsync("SelectPlayerPage" ,navigationParameters);

        }

        /// <summary>
        /// Started from OnNavigatedTo without being awaited; a null result leaves the page
        /// unfilled.
        /// </summary>
        private async void LoadEvent()
        {
            var resultTask = eventService.GetEvent(EventID);
            await Task.WhenAll(resultTask);
            var result = resultTask.Result;
            if (result != null)
            {
                // The page works on the event's local start, so that the date picker shows the
                // local date and SaveAction converts it to UTC once. Only the local time of day
                // goes into the time picker, read before Event is set: the date picker bound to
                // Event.StartDateTime cuts it to its date. The date stays on Event.StartDateTime.
                result.StartDateTime = result.StartDateTime.ToLocalTime();
                this.StartTime = result.StartDateTime.TimeOfDay;
                Event = result;
                // An event counts as a match when MatchID is set; the line-up, match stats and MOM
                // all need it.
                IsMatch = Event.MatchID != null;
                // Rebuilds the location from the event's flat fields, so a missing LocationID or
                // AcademyID becomes 0.
                Location = new LocationDTO()
                {
                    ID = Event.LocationID.GetValueOrDefault(),
                    Name = Event.LocationName,
                    Description = Event.LocationDescription,
                    LongitudeLatitude = Event.LocationLongitudeLatitude,
                    AcademyID = Event.AcademyID.GetValueOrDefault(),
                    Address = Event.LocationAddress
                };
                if (Event.MatchID != null)
                {
                  // Not awaited, so MatchPlayers arrives after Event is already shown.
                  LoadMatchLineUp();
                }
            }
        }

        private async void DeleteEventAction()
        {
            // Only events with a positive ID are deleted; otherwise the command does nothing.
            if (Event.ID > 0)
            { 
                using (UserDialogs.Instance.Loading(Resources.AppResources.Loading))
               {
                  var result= await eventService.DeleteEvent(Event.ID);
                  // An empty or whitespace response counts as success; any other text leaves the
                  // page open with no message.
                  if (string.IsNullOrWhiteSpace(result))
                  {
                      UserDialogs.Instance.Toast(Resources.AppResources.Deleted);
                      NavigationParameters navigationParameters = new NavigationParameters();
                      // Tells the previous page to reload its events.
                      navigationParameters.Add("refresh", true);
                      navigationParameters.Add("poppage", true);
                      // The event is already deleted here, so a failure to go back is only written
                      // to the console.
                      try
                      {
                          await NavigationService.GoBackAsync(navigationParameters);
                      }
                      catch (Exception e)
                      {
                          Console.WriteLine(e);
                      }
                  }
               }
            }
        }

        private async void SaveEventAction()
        {
            // Both checks run before the loading dialog, so a missing name or location shows only
            // a toast.
            if (string.IsNullOrWhiteSpace(Event.Name))
            {
                UserDialogs.Instance.Toast("Name Missing");
                return;
            }

            if (Location == null)
            {
                UserDialogs.Instance.Toast("Location Missing");
                return;
            }
            using (UserDialogs.Instance.Loading(Resources.AppResources.Loading))
            {
                try
                {
                    // Copies the chosen location onto the event's flat fields before it is sent.
                    Event.LocationID = Location.ID;
                    Event.LocationName = Location.Name;
                    Event.LocationAddress = Location.Address;
                    Event.LocationLongitudeLatitude = Location.LongitudeLatitude;
                    // The local date is kept (a UTC value left by an earlier save is converted
                    // back first) and its time of day is replaced by the picked StartTime, then the
                    // value is converted to UTC. LoadEvent converts back with ToLocalTime, so at
                    // UTC+2 a picked 20:30 is stored as 18:30 and shown again as 20:30.
                    var date = Event.StartDateTime.Kind == DateTimeKind.Utc ? Event.StartDateTime.ToLocalTime() : Event.StartDateTime;
                    var start = date.Date.Add(StartTime).ToUniversalTime();
                    // Set twice: where the UTC date is not the local one (near midnight), the date
                    // picker bound to Event.StartDateTime takes that date and writes it back cut to
                    // midnight; the second time its date stays and the start is kept whole.
                    Event.StartDateTime = start;
                    Event.StartDateTime = start;
                    // Goes back with the saved event as "event" only when a response with a
                    // nonzero ID returns; otherwise the page stays open.
                    var saveResponse = await eventService.UpdateEvent(Event.ID, Event);
                    if (saveResponse != null)
                    {
                        if (saveResponse?.ID != 0)
                        {
                            NavigationParameters navigationParameters = new NavigationParameters();
                            navigationParameters.Add("event", saveResponse);
                            await NavigationService.GoBackAsync(navigationParameters);
                        }
                    }
                }
                catch
                {

                }
            }
        }

        public ApplicationUserDTO SelectedPlayer
        {
            get => selectedPlayer;
            set => SetProperty(ref selectedPlayer, value);
        }

        /// <summary>
        /// Current line-up, null until LoadMatchLineUp gets a non-empty result.
        /// </summary>
        public List<PlayersInMatchDTO> MatchPlayers
        {
            get => matchPlayers;
            set => SetProperty(ref matchPlayers, value);
        }

        /// <summary>
        /// Replaces MatchPlayers with a copy only when the server returns players; a null or empty
        /// result keeps the previous list.
        /// </summary>
        private async void LoadMatchLineUp()
        {
            var resultTask = eventService.GetLineUp(Event.MatchID.Value);
            await Task.WhenAll(resultTask);
            var result = resultTask.Result;
            if (result != null && result.Any())
            {
                MatchPlayers = new List<PlayersInMatchDTO>(result);
            }
        }
        public override async void OnNavigatedTo(INavigationParameters parameters)
        {
            base.OnNavigatedTo(parameters);
            switch (parameters.GetNavigationMode())
            {
                // First arrival: "eventid" starts the load, and without it nothing is loaded.
                case NavigationMode.New:
                    if (parameters.ContainsKey("eventid"))
                    {
                        EventID = Convert.ToInt32(parameters["eventid"]);
                        LoadEvent();
                    }

                    break;
                // Return from SelectPlayerPage, TimePopup or the location picker; the keys are
                // checked in the order below, so several can be handled in one pass.
                case NavigationMode.Back:
                    if (parameters.ContainsKey("players"))
                    {
                        // Multi selection returns full user objects; only their Id values are sent
                        // as the new line-up, then the line-up is reloaded from the server.
                        var allselectedPlayerIDs = JsonConvert.DeserializeObject<List<ApplicationUserDTO>>(parameters["players"].ToString());
                        try
                        {
                        
                            await eventService.UpdateLineUp(Event.MatchID.Value,allselectedPlayerIDs.Select(x=>x.Id).ToList());
                            UserDialogs.Instance.Toast(Resources.AppResources.Saved);
                            LoadMatchLineUp();
                        }
                        catch
                        {
                            UserDialogs.Instance.Toast(Resources.AppResources.Failed);
                        }
                    }

                    // Back from the assist pick with no player posts the goal without an assist;
                    // UploadMatchAssist clears Version, so a later return does not post it again.
                    if (!parameters.ContainsKey("player") && Version == "Assist" && !parameters.ContainsKey("time"))
                    {
                        await UploadMatchAssist(true);
                    }
                    if (parameters.ContainsKey("player"))
                    {
                        SelectedPlayer = parameters["player"] as ApplicationUserDTO;
                        // Versions other than MOM and Assist go on to TimePopup; MOM is only
                        // stored on the event and goes out with the next save; an assist posts the
                        // goal at once.
                        if (SelectedPlayer != null  && Version !="MOM"  && Version !="Assist")
                        {
                         await NavigationService.NavigateAsync("TimePopup");
                        }
                        else if (SelectedPlayer != null && Version == "MOM")
                        {
                            Event.MatchManOfTheMatchID = SelectedPlayer.Id;
                        }
                        else if (SelectedPlayer != null && Version == "Assist")
                        {
                           await UploadMatchAssist (false);
                        }
                            
                    }

                    if (parameters.ContainsKey("location"))
                    {
                        Location = parameters["location"] as LocationDTO;
                    }

                    // With the time known, a goal keeps the scorer and opens a second pick titled
                    // "Select Assist" with Version "Assist"; every other kind posts at once.
                    if (parameters.ContainsKey("time"))
                    {
                        Time = Convert.ToInt32(parameters["time"].ToString());
                        if (Version == "Goals")
                        {
                            GoalScorerID = SelectedPlayer.Id;
                            MatchDataAction("Assist", "Select Assist");
                        }else
                        {
                          UploadAction();
                        }
                    }

                    break;
            }
        }

        /// <summary>
        /// Posts a goal from GoalScorerID and Time, with the player just picked as assist, or none
        /// when noAssist is true. Version is cleared first, so the assist branch in OnNavigatedTo
        /// cannot fire for the same goal twice.
        /// </summary>
        private async Task UploadMatchAssist(bool noAssist)
        {
            Version = null;
            var item = new MatchDataDTO()
            {
                CardGoalType ="Goal",
                MatchID = Event.MatchID.Value,
                TimeOfEvent=Time,
                PlayerID= GoalScorerID,
                AssistID=noAssist?null:this.SelectedPlayer?.Id
            };
            try
            {
                if (await eventService.PostMatchStat(Event.MatchID.Value, item) == null)
                {
                    UserDialogs.Instance.Toast(Resources.AppResources.Saved);
                }
            }
            catch
            {
                UserDialogs.Instance.Toast(Resources.AppResources.Failed);
            }
        }

        /// <summary>
        /// Reached after TimePopup for versions other than "Goals". "Yellow" and "Red" keep their
        /// type, and any other version, such as one not compared here, is posted as "Goal" for the
        /// selected player.
        /// </summary>
        private async void UploadAction()
        {
            var item = new MatchDataDTO()
            {
                CardGoalType =Version == "Yellow"? "Yellow" : Version == "Red" ? "Red" : "Goal",
                MatchID = Event.MatchID.Value,
                TimeOfEvent=Time,
                PlayerID=this.SelectedPlayer.Id
            };
            try
            {
                if (await eventService.PostMatchStat(Event.MatchID.Value, item) == null)
                {
                    UserDialogs.Instance.Toast(Resources.AppResources.Saved);
                }
            }
            catch
            {
                UserDialogs.Instance.Toast(Resources.AppResources.Failed);
            }
        }
    }
}
