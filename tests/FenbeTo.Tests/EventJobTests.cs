using System;
using System.Linq;
using Acr.UserDialogs;
using Android.Host;
using FenbeTo.DTO.Shared;
using FenbeTo.Mobile.Controls;
using FenbeTo.Mobile.Helpers;
using FenbeTo.Mobile.ViewModels;
using FenbeTo.Mobile.Views.Common;
using FenbeTo.Mobile.Views.Events;
using FenbeTo.Mobile.Views.Popups;
using Rg.Plugins.Popup.Services;
using Syncfusion.ListView.XForms;
using JToken = Newtonsoft.Json.Linq.JToken;
using Syncfusion.SfCalendar.XForms;
using Xamarin.Forms;
using Xunit;

namespace FenbeTo.Tests
{
    [Collection("app")]
    public class EventJobTests
    {
        readonly AppHost app;

        public EventJobTests(AppHost app) => this.app = app;

        /// <summary>
        /// Defaults to coach.anna; tests that need another role pass their own credentials.
        /// </summary>
        EventsLandingPage Events(string user = "coach.anna", string password = "CoachAnna1!")
        {
            var tabs = app.SignIn(user, password);
            // Clears recorded toasts, so Toasted and Count see only toasts raised after this
            // point.
            UserDialogs.Toasts.Clear();
            var tab = app.Ui(() => tabs.Children.First(c => c.Title == "Events"));
            app.Ui(() => tabs.CurrentPage = tab);
            // The Events tab wraps its landing page in a NavigationPage, so the cast unwraps it.
            var page = app.Ui(() => (EventsLandingPage)((NavigationPage)tab).RootPage);
            // The events load after the tab shows, so the list must be waited on before tests read
            // it.
            Until(() => Vm<EventsLandingPageViewModel>(page).Events.Count > 0, "no events listed");
            return page;
        }

        void Until(Func<bool> condition, string what = null) => Assert.True(app.WaitUntil(condition), what);
        static T Vm<T>(Page page) => (T)page.BindingContext;
        static EventViewPageViewModel Ev(Page page) => (EventViewPageViewModel)page.BindingContext;
        static EventEditPageViewModel Ed(Page page) => (EventEditPageViewModel)page.BindingContext;
        // The device's time zone, as the TZ variable names it.
        static void Zone(string id)
        {
            Environment.SetEnvironmentVariable("TZ", id);
            // Clearing the cache makes TimeZoneInfo.Local read TZ again; without it the zone in
            // use would not change.
            TimeZoneInfo.ClearCachedData();
        }
        // Runs the step in each zone named, then puts the device's zone back.
        static void InZones(string[] zones, Action<string> step)
        {
            // The original value may be null. Restoring it in finally puts the device back even
            // when a step's assertion throws.
            var zone = Environment.GetEnvironmentVariable("TZ");
            try
            {
                foreach (var other in zones)
                {
                    Zone(other);
                    step(other);
                }
            }
            finally
            {
                Zone(zone);
            }
        }
        static string Unique(string name) => name + " " + Guid.NewGuid().ToString("N").Substring(0, 6);
        SfListView List(Page page) => app.Find<SfListView>(page);
        /// <summary>
        /// Null when no listed event matches.
        /// </summary>
        EventDTO Shown(Page page, Func<EventDTO, bool> match) => app.Ui(() => List(page).ItemsSource.Cast<EventDTO>().FirstOrDefault(match));
        void Toasted(string text) => Until(() => UserDialogs.Toasts.Contains(text), "no toast " + text);
        /// <summary>
        /// Counts repeats too, so a toast shown twice counts 2.
        /// </summary>
        int Count(string toast) => UserDialogs.Toasts.Count(t => t == toast);
        string Token() => app.Ui(() => Settings.AccessToken);
        JToken Get(string path) => app.Get(path, Token());
        /// <summary>
        /// User names the server lists as attending (yes) or declining (no) for the event.
        /// </summary>
        string[] Attending(int id, bool yes) => Get($"api/events/{id}/attendees?attending={yes}").Select(u => (string)u["UserName"]).ToArray();

        // Taps the first matching view that has a tap gesture.
        void TapView(Element root, Func<View, bool> match) => app.Ui(() =>
        {
            // Takes the first view, in reading order, that has a gesture and matches. Its first
            // recognizer is assumed to be a TapGestureRecognizer, and its command runs with that
            // recognizer's parameter.
            var tap = (TapGestureRecognizer)AppHost.Views(root).OfType<View>().First(v => v.GestureRecognizers.Count > 0 && match(v)).GestureRecognizers[0];
            tap.Command.Execute(tap.CommandParameter);
        });

        // Taps the matching item on the picker page just opened; waits until back on the form.
        void Pick<TPage>(Page form, Func<object, bool> match) where TPage : Page
        {
            var list = List(app.WaitForPage<TPage>());
            object item = null;
            // The picker loads its items after it shows, so the item is waited for before tapping.
            Until(() => (item = list.ItemsSource?.Cast<object>().FirstOrDefault(match)) != null, "nothing to pick");
            app.Ui(() => list.RaiseItemTapped(item));
            // Picking returns to the form, which must be on screen again before the next step.
            app.WaitForPage<Page>(p => p == form);
        }

        // Taps "+" on the list and waits for the form.
        AddEventPage OpenAdd(EventsLandingPage page)
        {
            // The "+" is the first visible Frame that has a gesture.
            TapView(page, v => v is Frame && v.IsVisible);
            return app.WaitForPage<AddEventPage>();
        }

        // On the add form, taps the location (0) or squad (1) row and picks the named item.
        void PickRow<TPage>(Page form, int row, string name) where TPage : Page
        {
            // Index into the form's tappable grids in reading order; location comes first, squad
            // second.
            var grid = app.Ui(() => AppHost.Views(form).OfType<Grid>().Where(g => g.GestureRecognizers.Count > 0).ElementAt(row));
            TapView(form, v => v == grid);
            // One predicate serves both pickers by checking either item type's name.
            Pick<TPage>(form, o => (o as LocationDTO)?.Name == name || (o as SquadDTO)?.Name == name);
        }

        // Taps the button with the network down, then brings it back.
        void TapOffline(Button button)
        {
            // The app's online check reads FENBETO_ONLINE, so "0" makes the tap behave as with no
            // network.
            Environment.SetEnvironmentVariable("FENBETO_ONLINE", "0");
            app.Tap(button);
            // Set back through the main loop, after the tap's call has returned.
            app.Ui(() => Environment.SetEnvironmentVariable("FENBETO_ONLINE", "1"));
        }

        // Adds an event or match through the form as coach.anna, at the local start given if any (saved first offline); returns the list, once it shows it.
        EventsLandingPage AddEvent(bool match, string name, DateTime? at = null)
        {
            var form = OpenAdd(Events());
            // Index 0 on the type picker makes a match, 1 a plain event.
            app.Ui(() => app.Find<Picker>(form).SelectedIndex = match ? 0 : 1);
            if (at is DateTime local)
                app.Ui(() => { app.Find<DatePicker>(form).Date = local.Date; app.Find<TimePicker>(form).Time = local.TimeOfDay; });
            app.Type(app.Find<Entry>(form), name);
            PickRow<SelectLocationPage>(form, 0, "Northfield Sports Hall");
            PickRow<SelectSquadPage>(form, 1, "U12 Lions");
            // With a start given, the first save is tried offline; the form must stay open and
            // keep its values for the online save next.
            if (at != null)
                TapOffline(app.Find<Button>(form));
            app.Tap(app.Find<Button>(form));
            var page = app.WaitForPage<EventsLandingPage>();
            Until(() => Shown(page, e => e.Name == name) != null, name + " not listed");
            return page;
        }

        // Taps the named event in the list and waits for its page to show it.
        EventViewPage Open(EventsLandingPage page, string name)
        {
            // RaiseItemTapped raises the list's tap for this item as a user tap would.
            var item = Shown(page, e => e.Name == name);
            app.Ui(() => List(page).RaiseItemTapped(item));
            var view = app.WaitForPage<EventViewPage>();
            // The page loads the event after it shows, so the name is waited for.
            Until(() => Ev(view).Event?.Name == name);
            return view;
        }

        // The event page's Edit toolbar item.
        EventEditPage Edit(EventViewPage view)
        {
            ToolbarItem edit = null;
            // The Edit item may be added only once the event is loaded, so it is waited for.
            Until(() => (edit = view.ToolbarItems.FirstOrDefault(t => t.Text == "Edit")) != null, "no Edit item");
            app.Ui(() => ((IMenuItemController)edit).Activate());
            var form = app.WaitForPage<EventEditPage>();
            Until(() => Ed(form).Event != null);
            return form;
        }

        [Fact]
        public void EventsListNewestFirst_CalendarShowsThem_RefreshReloads()
        {
            var page = Events();
            var dates = app.Ui(() => List(page).ItemsSource.Cast<EventDTO>().Select(e => e.StartDateTime).ToList());
            // The list must already be newest first; any other order fails the comparison with the
            // sorted copy.
            Assert.Equal(dates.OrderByDescending(d => d), dates);
            var training = Shown(page, e => e.Name == "U12 training" && e.LocationName == "Riverside Park Pitch 1");

            // The first toolbar item switches between the list and the calendar.
            var toggle = app.Ui(() => page.ToolbarItems.First());
            app.Ui(() => toggle.Command.Execute(null));
            var calendar = app.Find<SfCalendar>(page);
            // In calendar mode, the calendar's parent shows and the list's grandparent is hidden.
            Assert.True(app.Ui(() => ((View)calendar.Parent).IsVisible && !((View)List(page).Parent.Parent).IsVisible));
            // The calendar is laid out in device time, so the day tapped is the event's start
            // converted to local time.
            var inline = app.Ui(() => calendar.TapDate(training.StartDateTime.ToLocalTime())).OfType<CalendarEvent>().Single(e => e.ID == training.ID);
            app.Ui(() => calendar.RaiseInlineItemTapped(inline));
            var view = app.WaitForPage<EventViewPage>();
            Until(() => Ev(view).Event?.Name == "U12 training");

            // Back on the list, pull to refresh reloads it from the server.
            app.Ui(() => view.Navigation.PopAsync());
            // Toggling again returns to the list.
            app.Ui(() => toggle.Command.Execute(null));
            var vm = Vm<EventsLandingPageViewModel>(page);
            // Emptying the list first means the event can only come back through the refresh.
            app.Ui(() => vm.Events.Clear());
            app.Ui(() => app.Find<RefreshView>(page).Command.Execute(null));
            Until(() => !vm.IsRefreshing && Shown(page, e => e.Name == "U12 training") != null);
        }

        [Fact]
        public void RsvpFromTheList_ChangesTheIconAndTheServerLists()
        {
            var page = Events("player.leo", "PlayerLeo1!");
            var evening = Shown(page, e => e.Name == "Parents' evening");
            // The RSVP icon is the label bound to this event that has a gesture; its colour is
            // kept to see it change.
            var check = app.Find<Label>(page, l => l.BindingContext == evening && l.GestureRecognizers.Count > 0);
            Color before = app.Ui(() => check.TextColor);

            TapView(page, v => v == check);
            Until(() => evening.IsAttending == true && check.TextColor != before);
            Until(() => Attending(evening.ID, true).Contains("player.leo"));

            // The other tappable view bound to the same event marks the player as not going.
            TapView(page, v => v.BindingContext == evening && v != check);
            Until(() => evening.IsAttending == false);
            // The server must move the player from the attending list to the declining one, not
            // list them in both.
            Until(() => Attending(evening.ID, false).Contains("player.leo") && !Attending(evening.ID, true).Contains("player.leo"));
        }

        [Fact]
        public void AddAnEventAndAMatch_TheyAppearInTheListAndOnTheServer()
        {
            var name = Unique("Fitness");
            // The event is read back from the server by the ID the list shows.
            var stored = Get($"api/events/{Shown(AddEvent(false, name), e => e.Name == name).ID}");
            Assert.Equal("Northfield Sports Hall", (string)stored["LocationName"]);
            Assert.Equal("U12 Lions", (string)stored["SquadName"]);

            var opponent = Unique("Rovers");
            // Only a match carries a MatchID.
            Assert.NotNull((int?)Get($"api/events/{Shown(AddEvent(true, opponent), e => e.Name == opponent).ID}")["MatchID"]);

            // Added on a device in another zone near midnight, where the UTC date is not the local one, the event keeps its local start.
            InZones(new[] { "America/New_York", "Europe/Istanbul" }, other =>
            {
                // Two days ahead, at 23:30 in New York, which is already the next UTC day, and at
                // 00:30 in Istanbul (UTC+3), which is 21:30 UTC the day before.
                var local = DateTime.Today.AddDays(2).AddHours(other == "Europe/Istanbul" ? 0.5 : 23.5);
                var late = Unique("Social");
                var page = AddEvent(false, late, local);
                var id = Shown(page, e => e.Name == late).ID;
                // The server must hold the local start converted with the zone now in force; the
                // calendar entry must show the same local start.
                Assert.Equal(local.ToUniversalTime(), (DateTime)Get($"api/events/{id}")["StartDateTime"]);
                Assert.Equal(local, app.Ui(() => Vm<EventsLandingPageViewModel>(page).CalendarEvents.Cast<CalendarEvent>().Single(e => e.ID == id).StartTime));
            });
        }

        [Fact]
        public void ViewAMatch_DetailsLineUpAttendeesSlideAndAddress()
        {
            var page = Events();
            var match = Shown(page, e => e.Name == "U12 Lions v Hillside FC");
            // Declines on the server as coach.anna before the page opens, so the declining list
            // already holds her.
            var rsvp = new System.Net.Http.HttpRequestMessage(System.Net.Http.HttpMethod.Post, $"api/events/{match.ID}/rsvp/Decline");
            rsvp.Headers.Add("Authorization", "Bearer " + Token());
            app.Http.SendAsync(rsvp).Wait();
            var view = Open(page, match.Name);
            var vm = Ev(view);
            // The page must show the squad, the location's address and the notes among its labels.
            Assert.Subset(app.Ui(() => AppHost.Views(view).OfType<Label>().Select(l => l.Text).ToHashSet()),
                new[] { "U12 Lions", "Riverside Park, Mill Lane, Exampleton EX1 2AB", "Meet 9:15 at the pitch" }.ToHashSet());
            Until(() => AppHost.Views(view).OfType<Label>().Count(l => l.Text == "Sam Lee" || l.Text == "Mia Patel") == 2);

            // Not going shows those the server lists as declining.
            app.Tap(app.Find<Button>(view, b => b.CommandParameter as string == "Decline"));
            var declined = Attending(match.ID, false);
            Assert.Contains("coach.anna", declined);
            // The not-going view must show the same people the server lists as declining, compared
            // as sorted user names.
            Until(() => !vm.AttendeesView && vm.FilteredAttendees.Select(u => u.UserName).OrderBy(n => n).SequenceEqual(declined.OrderBy(n => n)));

            TapView(view, v => v is Grid && AppHost.Views(v).OfType<Label>().Any(l => l.Text == "Riverside Park Pitch 1"));
            // Tapping the location row opens the map at the location's coordinates, labelled with
            // its name.
            Until(() => Xamarin.Essentials.Map.LastOpened == "51.5072,-0.1276 Riverside Park Pitch 1");

            // The view model keeps the IDs the slider steps through; "<" goes to the one before
            // the match, ">" back to it.
            var ids = app.Ui(() => vm.EventsList.ToList());
            TapView(view, v => v is SliderControlView s && s.Text == "<");
            Until(() => vm.Event.ID == ids[ids.IndexOf(match.ID) - 1]);
            TapView(view, v => v is SliderControlView s && s.Text == ">");
            Until(() => vm.Event.ID == match.ID);
        }

        [Fact]
        public void EditSavesTheFields_DeleteRemovesTheEvent()
        {
            var name = Unique("Recovery");
            var page = AddEvent(false, name);
            // At 22:30Z on another day than the one the date picker starts on (in Istanbul, 01:30 the day after).
            var start = DateTime.UtcNow.Date.AddDays(1).AddHours(22.5);
            // Sets the start straight on the server, so the edit form must load a time it did not
            // pick itself.
            app.Call(System.Net.Http.HttpMethod.Put, $"api/events/{Shown(page, e => e.Name == name).ID}", Token(), new { StartDateTime = start });
            var view = Open(page, name);
            var form = Edit(view);
            app.Type(app.Find<Entry>(form), name + " moved");
            app.Ui(() => app.Find<Editor>(form).Text = "Bring trainers");
            TapView(form, v => v is Label l && l.Text == "Northfield Sports Hall");
            Pick<SelectLocationPage>(form, o => ((LocationDTO)o).Name == "Riverside Park Pitch 1");
            // Save is found by its command, since the form holds more than one button.
            app.Tap(app.Find<Button>(form, b => b.Command == Ed(form).SaveCommand));
            app.WaitForPage<EventViewPage>();
            var id = app.Ui(() => Ev(view).Event.ID);
            Until(() => Ev(view).Event.Name == name + " moved");
            var stored = Get($"api/events/{id}");
            Assert.Equal(name + " moved", (string)stored["Name"]);
            Assert.Equal("Bring trainers", (string)stored["Notes"]);
            Assert.Equal("Riverside Park Pitch 1", (string)stored["LocationName"]);
            // Editing name, notes and location must leave the start the server already held
            // unchanged.
            Assert.Equal(start, (DateTime)stored["StartDateTime"]);

            // Opened and saved on a device in another zone, the pickers show the local start and the event keeps it.
            InZones(new[] { "Europe/Istanbul", "America/New_York" }, other =>
            {
                form = Edit(view);
                // The date picker's date plus the view model's time must give the local start in
                // the zone now in force.
                Assert.Equal(start.ToLocalTime(), app.Ui(() => app.Find<DatePicker>(form).Date + Ed(form).StartTime));
                // West of UTC, the next day picked on the device's picker (a date with no zone) moves the start to it at the same local time.
                var day = start.ToLocalTime().AddDays(1);
                if (other == "America/New_York")
                {
                    app.Ui(() => app.Find<DatePicker>(form).Date = new DateTime(day.Year, day.Month, day.Day));
                    // Example: start 22:30Z is 18:30 in New York in summer; the next day at 18:30
                    // local is 22:30Z the day after, the new expected start.
                    start = day.ToUniversalTime();
                    // A save tried offline leaves the form open; saved again, the start is kept.
                    TapOffline(app.Find<Button>(form, b => b.Command == Ed(form).SaveCommand));
                }
                app.Tap(app.Find<Button>(form, b => b.Command == Ed(form).SaveCommand));
                app.WaitForPage<EventViewPage>();
                // In Istanbul nothing is changed, so the start saved must be the one loaded.
                Assert.Equal(start, (DateTime)Get($"api/events/{id}")["StartDateTime"]);
            });

            // Run after InZones has put the device's zone back.
            form = Edit(view);
            app.Ui(() => ((IMenuItemController)form.ToolbarItems.Single(t => t.Text == "Delete")).Activate());
            Toasted("Deleted");
            app.WaitForPage<EventsLandingPage>();
            // The list must finish refreshing and no longer hold the ID.
            Until(() => !Vm<EventsLandingPageViewModel>(page).IsRefreshing && Shown(page, e => e.ID == id) == null);
            // A deleted event gives an empty body, which Call turns into null.
            Assert.Null(Get($"api/events/{id}"));
        }

        // On the player picker, taps each named player.
        void PickPlayers(params string[] names)
        {
            var list = List(app.WaitForPage<SelectPlayerPage>());
            Until(() => list.ItemsSource.Cast<ApplicationUserDTO>().Any(), "no players to pick");
            // Names are matched on first and last name joined by a space; each tap adds that
            // player.
            foreach (var name in names)
                app.Ui(() => list.RaiseItemTapped(list.ItemsSource.Cast<ApplicationUserDTO>().First(u => u.FirstName + " " + u.LastName == name)));
        }

        // Taps a match button on the edit page, picks the player and, for goals and cards, the minute (and the assist).
        void Record(EventEditPage form, string what, string player, string minute = null, string assist = null)
        {
            // The buttons are told apart by CommandParameter: "Goals", "Yellow" or "MOM".
            app.Tap(app.Find<Button>(form, b => b.CommandParameter as string == what));
            PickPlayers(player);
            if (minute != null)
            {
                TimePopup popup = null;
                // The last minute popup on the popup stack is taken; the minute is tapped as its
                // string item.
                Until(() => (popup = PopupNavigation.Instance.PopupStack.OfType<TimePopup>().LastOrDefault()) != null, "no minute popup");
                app.Ui(() => List(popup).RaiseItemTapped(minute));
            }
            if (assist != null)
            {
                // The assist picker is known by its title.
                Until(() => PageLog.Current?.Title == "Select Assist", "no assist picker");
                PickPlayers(assist);
            }
            app.WaitForPage<EventEditPage>();
        }

        [Fact]
        public void LineUpGoalsCardsAndManOfTheMatch_SavedAndShownOnTheEvent()
        {
            var opponent = Unique("United");
            var view = Open(AddEvent(true, opponent), opponent);
            var form = Edit(view);
            var vm = Ed(form);

            app.Tap(app.Find<Button>(form, b => b.Command == vm.SelectPlayerCommand));
            PickPlayers("Sam Lee", "Mia Patel");
            app.Tap(app.Find<Button>(app.WaitForPage<SelectPlayerPage>(), b => b.Text == "Done"));
            // Saving the line-up raises one "Saved" toast and shows both players on the form.
            Until(() => Count("Saved") == 1 && AppHost.Views(form).OfType<Label>().Count(l => l.Text == "Sam Lee" || l.Text == "Mia Patel") == 2);

            Record(form, "Goals", "Sam Lee", "23", "Mia Patel");
            Until(() => Count("Saved") == 2);
            // Back from the location picker, the goal is not posted again.
            TapView(form, v => v is Label l && l.Text == "Northfield Sports Hall");
            // Re-picking the same location returns to the form. The card below must then bring the
            // count to exactly 3, which fails if the goal was posted again.
            Pick<SelectLocationPage>(form, o => ((LocationDTO)o).Name == "Northfield Sports Hall");
            Record(form, "Yellow", "Mia Patel", "30");
            Until(() => Count("Saved") == 3);
            Record(form, "MOM", "Mia Patel");
            app.Tap(app.Find<Button>(form, b => b.Command == vm.SaveCommand));
            app.WaitForPage<EventViewPage>();

            var lineup = Get($"api/matches/{app.Ui(() => vm.Event.MatchID)}/lineup");
            var mia = lineup.Single(p => (string)p["FullName"] == "Mia Patel");
            // Goal minutes are stored in TimeOfCard, as card minutes are.
            Assert.Equal(23, (int)lineup.Single(p => (string)p["FullName"] == "Sam Lee")["Goals"].Single()["TimeOfCard"]);
            Assert.Equal(30, (int)mia["YellowCards"].Single()["TimeOfCard"]);
            Assert.True((bool)mia["ManOfTheMatch"]);
            var shown = Ev(view);
            // The event page must show the result as well: one goal, two players, Mia as man of
            // the match and Sam's goal.
            Until(() => shown.Event.MatchGoals == 1 && shown.Players.Count == 2
                && shown.Players.Single(p => p.FullName == "Mia Patel").ManOfTheMatch && shown.Players.Single(p => p.FullName == "Sam Lee").Goals.Count == 1);
        }

        // The report once it holds the overview and one entry per period of the server's rows.
        MatchReportPageViewModel Report(JToken rows, int periods)
        {
            var vm = Vm<MatchReportPageViewModel>(app.WaitForPage<MatchReportPage>());
            // Entry 0 is the overview, followed by one entry per period, so periods + 1 entries in
            // all.
            Until(() => vm.MatchReports.Count == periods + 1 && vm.PeriodCount == periods);
            Assert.Equal(rows.Sum(r => (int)r["Goals"]), app.Ui(() => vm.MatchReports[0].Goals));
            Assert.Equal(rows.Sum(r => (int)r["NumberOfPasses"]), app.Ui(() => vm.MatchReports[0].NumberOfPasses));
            // Possession is the mean over rows cut to an int; 55 and 60 give 57.5, shown as 57.
            Assert.Equal((int)rows.Average(r => (int)r["Possession"]), app.Ui(() => vm.MatchReports[0].Possession));
            return vm;
        }

        [Fact]
        public void MatchReportFromTheEvent_OverviewAndPeriods()
        {
            var view = Open(Events(), "U12 Lions v Hillside FC");
            var stats = app.Find<Button>(view, b => b.Text == "View Advanced Stats");
            // The stats button sits in a container that shows only once the match is loaded.
            Until(() => ((View)stats.Parent).IsVisible);
            app.Tap(stats);
            var rows = Get($"api/matches/{app.Ui(() => Ev(view).Event.MatchID)}/report");
            // This seeded match has two periods.
            var vm = Report(rows, 2);
            var report = app.WaitForPage<MatchReportPage>();
            app.Find<Label>(report, l => l.Text == "Overview");

            // Carousel index 1 is the first period, after the overview.
            app.Ui(() => app.Find<PanCardView.CarouselView>(report).SelectedIndex = 1);
            Assert.Equal("Period 1 Of 2", app.Ui(() => vm.PeriodTitle), ignoreCase: true);
            // The period entry must hold only the shots of rows with MatchPeriodID 1.
            Assert.Equal(rows.Where(r => (int)r["MatchPeriodID"] == 1).Sum(r => (int)r["ShotsOnTarget"]), app.Ui(() => vm.MatchReports[1].ShotsOnTarget));
        }

        [Fact]
        public void MatchReportForOnePlayer_FromTheProfileMatches()
        {
            var tabs = app.SignIn("player.sam", "PlayerSam1!");
            var home = app.Ui(() => ((NavigationPage)tabs.Children.First(c => c.Title == "Home")).RootPage);
            // Tapping the home page's title view opens the player's profile.
            TapView(app.Ui(() => NavigationPage.GetTitleView(home)), v => true);
            var profile = app.WaitForPage<Mobile.Views.Home.PlayerProfilePage>();
            StackLayout row = null;
            // The row is the tappable stack bound to the match against Hillside FC; it shows once
            // the profile's matches load.
            Until(() => (row = AppHost.Views(profile).OfType<StackLayout>().FirstOrDefault(r => r.GestureRecognizers.Count > 0 && (r.BindingContext as MatchDTO)?.OpponentName == "Hillside FC")) != null, "no match row");
            TapView(profile, v => v == row);
            var rows = Get($"api/matches/{((MatchDTO)row.BindingContext).ID}/report?playerID={app.Ui(() => Settings.UserID)}");
            // Filtered to this player, the server gives one row per period, so the row count is
            // the period count.
            var vm = Report(rows, rows.Count());
            // Entry 2 is the second period, so it holds the second row's fouls.
            Assert.Equal((int)rows[1]["Fouls"], app.Ui(() => vm.MatchReports[2].Fouls));
        }

        [Fact]
        public void HarmlessMistakes_AddEventWithoutNameLocationOrSquad_ToastsAndStays()
        {
            var form = OpenAdd(Events());
            // Index 1 makes a plain event.
            app.Ui(() => app.Find<Picker>(form).SelectedIndex = 1);
            var save = app.Find<Button>(form);
            // Validation checks name, then location, then squad, one toast per save tried.
            app.Tap(save);
            Toasted("Name Missing");
            app.Type(app.Find<Entry>(form), "Kit day");
            app.Tap(save);
            Toasted("Location Missing");
            PickRow<SelectLocationPage>(form, 0, "Northfield Sports Hall");
            app.Tap(save);
            Toasted("Squad Missing");
            Assert.Same(form, PageLog.Current);
            // None of the failed saves may reach the server.
            Assert.DoesNotContain(Get("api/events"), e => (string)e["Name"] == "Kit day");
        }
    }
}
