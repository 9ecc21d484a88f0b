using System;
using System.Collections;
using System.Linq;
using Acr.UserDialogs;
using FenbeTo.DTO.Shared;
using FenbeTo.Mobile.ViewModels;
using FenbeTo.Mobile.Views.Events;
using Syncfusion.ListView.XForms;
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

        // Signs in and opens the Events tab; waits for the list to fill.
        EventsLandingPage Events(string user, string password)
        {
            var tabs = app.SignIn(user, password);
            var tab = app.Ui(() => tabs.Children.First(c => c.Title == "Events"));
            app.Ui(() => tabs.CurrentPage = tab);
            var page = app.Ui(() => (EventsLandingPage)((NavigationPage)tab).RootPage);
            Assert.True(app.WaitUntil(() => Vm<EventsLandingPageViewModel>(page).Events.Count > 0), "no events listed");
            return page;
        }

        static T Vm<T>(Page page) => (T)page.BindingContext;

        SfListView List(Page page) => app.Find<SfListView>(page);

        object Shown(Page page, Func<EventDTO, bool> match) => app.Ui(() => List(page).ItemsSource.Cast<EventDTO>().FirstOrDefault(match));

        void Toasted(string text) => Assert.True(app.WaitUntil(() => UserDialogs.Toasts.Contains(text)), $"no toast {text}: {string.Join(", ", UserDialogs.Toasts)}");

        [Fact]
        public void E1_EventsListNewestFirst_CalendarShowsThem_RefreshReloads()
        {
            var page = Events("coach.anna", "CoachAnna1!");
            var names = app.Ui(() => List(page).ItemsSource.Cast<EventDTO>().Select(e => e.StartDateTime).ToList());
            Assert.Equal(names.OrderByDescending(d => d), names);
            var training = (EventDTO)Shown(page, e => e.Name == "U12 training");
            Assert.Equal("Riverside Park Pitch 1", training.LocationName);

            var toggle = app.Ui(() => page.ToolbarItems.First());
            app.Ui(() => toggle.Command.Execute(null));
            var calendar = app.Find<SfCalendar>(page);
            Assert.True(app.Ui(() => ((View)calendar.Parent).IsVisible && !((View)List(page).Parent.Parent).IsVisible));
            var day = app.Ui(() => calendar.TapDate(training.StartDateTime.ToLocalTime()));
            var inline = day.OfType<CalendarEvent>().Single(e => e.ID == training.ID);
            app.Ui(() => calendar.RaiseInlineItemTapped(inline));
            var view = app.WaitForPage<EventViewPage>();
            Assert.True(app.WaitUntil(() => Vm<EventViewPageViewModel>(view).Event?.Name == "U12 training"));

            // Back on the list, pull to refresh reloads it from the server.
            app.Ui(() => view.Navigation.PopAsync());
            app.Ui(() => toggle.Command.Execute(null));
            var vm = Vm<EventsLandingPageViewModel>(page);
            app.Ui(() => vm.Events.Clear());
            app.Ui(() => app.Find<RefreshView>(page).Command.Execute(null));
            Assert.True(app.WaitUntil(() => !vm.IsRefreshing && Shown(page, e => e.Name == "U12 training") != null));
        }

        [Fact]
        public void E2_RsvpFromTheList_ChangesTheIconAndTheServerCounts()
        {
            var page = Events("player.leo", "PlayerLeo1!");
            var parents = (EventDTO)Shown(page, e => e.Name == "Parents' evening");
            var icons = app.Ui(() => AppHost.Views(page).OfType<Label>().Where(l => l.BindingContext == parents && l.GestureRecognizers.Count > 0).ToList());
            var check = (TapGestureRecognizer)icons[0].GestureRecognizers[0];
            var cross = (TapGestureRecognizer)icons[1].GestureRecognizers[0];
            Color before = app.Ui(() => icons[0].TextColor);

            app.Ui(() => check.Command.Execute(check.CommandParameter));
            Assert.True(app.WaitUntil(() => parents.IsAttending == true && icons[0].TextColor != before));
            Assert.True(app.WaitUntil(() => Attending(parents.ID, true).Contains("player.leo")));

            app.Ui(() => cross.Command.Execute(cross.CommandParameter));
            Assert.True(app.WaitUntil(() => parents.IsAttending == false));
            Assert.True(app.WaitUntil(() => Attending(parents.ID, false).Contains("player.leo") && !Attending(parents.ID, true).Contains("player.leo")));
        }

        // Taps the "+" button and waits for the form.
        AddEventPage OpenAdd(EventsLandingPage page)
        {
            var plus = app.Find<Frame>(page, f => f.GestureRecognizers.Count > 0);
            Assert.True(app.WaitUntil(() => plus.IsVisible));
            app.Ui(() => ((TapGestureRecognizer)plus.GestureRecognizers[0]).Command.Execute(null));
            return app.WaitForPage<AddEventPage>();
        }

        // Taps the form row that opens a picker page, then the named item on it.
        void Pick<TPage>(Page form, int row, Func<object, bool> match) where TPage : Page
        {
            var grid = app.Find<Grid>(form, g => g.GestureRecognizers.Count > 0 && AppHost.Views(form).OfType<Grid>().Where(x => x.GestureRecognizers.Count > 0).ToList().IndexOf(g) == row);
            app.Ui(() => ((TapGestureRecognizer)grid.GestureRecognizers[0]).Command.Execute(null));
            var picker = app.WaitForPage<TPage>();
            object item = null;
            Assert.True(app.WaitUntil(() => (item = List(picker).ItemsSource?.Cast<object>().FirstOrDefault(match)) != null), "nothing to pick");
            app.Ui(() => List(picker).RaiseItemTapped(item));
            app.WaitForPage<Page>(p => p == form);
        }

        // Adds an event (or match) through the form as coach.anna; returns the list, once it shows it.
        EventsLandingPage AddEvent(string type, string name)
        {
            var form = OpenAdd(Events("coach.anna", "CoachAnna1!"));
            var picker = app.Find<Picker>(form);
            app.Ui(() => picker.SelectedIndex = type == "Match" ? 0 : 1);
            app.Type(app.Find<Entry>(form), name);
            Pick<FenbeTo.Mobile.Views.Common.SelectLocationPage>(form, 0, o => ((LocationDTO)o).Name == "Northfield Sports Hall");
            Pick<FenbeTo.Mobile.Views.Common.SelectSquadPage>(form, 1, o => ((SquadDTO)o).Name == "U12 Lions");
            app.Tap(app.Find<Button>(form));
            var page = app.WaitForPage<EventsLandingPage>();
            Assert.True(app.WaitUntil(() => Shown(page, e => e.Name == name) != null), name + " not listed");
            return page;
        }

        [Fact]
        public void E3_AddAnEventAndAMatch_TheyAppearInTheListAndOnTheServer()
        {
            var name = "Fitness " + Guid.NewGuid().ToString("N").Substring(0, 6);
            var page = AddEvent("Event", name);
            var added = (EventDTO)Shown(page, e => e.Name == name);
            var stored = app.Get($"api/events/{added.ID}", Token());
            Assert.Equal("Northfield Sports Hall", (string)stored["LocationName"]);
            Assert.Equal("U12 Lions", (string)stored["SquadName"]);

            var opponent = "Rovers " + Guid.NewGuid().ToString("N").Substring(0, 6);
            page = AddEvent("Match", opponent);
            added = (EventDTO)Shown(page, e => e.Name == opponent);
            Assert.NotNull((int?)app.Get($"api/events/{added.ID}", Token())["MatchID"]);
        }

        // Taps the named event in the list and waits for its page to show it.
        EventViewPage Open(EventsLandingPage page, string name)
        {
            var item = Shown(page, e => e.Name == name);
            app.Ui(() => List(page).RaiseItemTapped(item));
            var view = app.WaitForPage<EventViewPage>();
            Assert.True(app.WaitUntil(() => Vm<EventViewPageViewModel>(view).Event?.Name == name));
            return view;
        }

        void TapView(Page page, Func<View, bool> match) => app.Ui(() =>
        {
            var tap = (TapGestureRecognizer)AppHost.Views(page).OfType<View>().First(v => match(v) && v.GestureRecognizers.Count > 0).GestureRecognizers[0];
            tap.Command.Execute(tap.CommandParameter);
        });

        [Fact]
        public void E4_ViewAMatch_DetailsLineUpAttendeesSlideAndAddress()
        {
            var page = Events("coach.anna", "CoachAnna1!");
            var match = (EventDTO)Shown(page, e => e.Name == "U12 Lions v Hillside FC");
            var rsvp = new System.Net.Http.HttpRequestMessage(System.Net.Http.HttpMethod.Post, $"api/events/{match.ID}/rsvp/Decline");
            rsvp.Headers.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", Token());
            app.Http.SendAsync(rsvp).Wait();
            var view = Open(page, match.Name);
            var vm = Vm<EventViewPageViewModel>(view);
            var texts = app.Ui(() => AppHost.Views(view).OfType<Label>().Select(l => l.Text).ToList());
            Assert.Contains("U12 Lions", texts);
            Assert.Contains("Riverside Park, Mill Lane, Exampleton EX1 2AB", texts);
            Assert.Contains("Meet 9:15 at the pitch", texts);
            Assert.True(app.WaitUntil(() => AppHost.Views(view).OfType<Label>().Count(l => l.Text == "Sam Lee" || l.Text == "Mia Patel") == 2));
            Assert.True(app.Ui(() => vm.Players.Single(p => p.FullName == "Sam Lee").Goals.Count >= 1));

            // Going / Not going switch the attendee list between the two answers the server holds.
            var eventID = app.Ui(() => vm.Event.ID);
            app.Tap(app.Find<Button>(view, b => b.CommandParameter as string == "Decline"));
            Assert.True(app.WaitUntil(() => !vm.AttendeesView));
            var declined = Attending(eventID, false);
            Assert.Contains("coach.anna", declined);
            Assert.True(app.WaitUntil(() => vm.FilteredAttendees.Select(u => u.UserName).OrderBy(n => n).SequenceEqual(declined.OrderBy(n => n))));

            TapView(view, v => v is Grid && AppHost.Views(v).OfType<Label>().Any(l => l.Text == "Riverside Park Pitch 1"));
            Assert.True(app.WaitUntil(() => Xamarin.Essentials.Map.LastOpened == "51.5072,-0.1276 Riverside Park Pitch 1"));

            var ids = app.Ui(() => vm.EventsList.ToList());
            TapView(view, v => v is FenbeTo.Mobile.Controls.SliderControlView && ((TapGestureRecognizer)v.GestureRecognizers[0]).CommandParameter as string == "back");
            Assert.True(app.WaitUntil(() => vm.Event.ID == ids[ids.IndexOf(eventID) - 1]));
            TapView(view, v => v is FenbeTo.Mobile.Controls.SliderControlView && ((TapGestureRecognizer)v.GestureRecognizers[0]).CommandParameter as string == "forward");
            Assert.True(app.WaitUntil(() => vm.Event.ID == eventID));
        }

        // Opens the edit page from the event page's Edit toolbar item.
        EventEditPage Edit(EventViewPage view)
        {
            ToolbarItem edit = null;
            Assert.True(app.WaitUntil(() => (edit = view.ToolbarItems.FirstOrDefault(t => t.Text == "Edit")) != null), "no Edit item");
            app.Ui(() => ((IMenuItemController)edit).Activate());
            var form = app.WaitForPage<EventEditPage>();
            Assert.True(app.WaitUntil(() => Vm<EventEditPageViewModel>(form).Event != null));
            return form;
        }

        [Fact]
        public void E5_EditSavesTheFields_DeleteRemovesTheEvent()
        {
            var name = "Recovery " + Guid.NewGuid().ToString("N").Substring(0, 6);
            var page = AddEvent("Event", name);
            var view = Open(page, name);
            var form = Edit(view);
            app.Type(app.Find<Entry>(form), name + " moved");
            app.Ui(() => app.Find<Editor>(form).Text = "Bring trainers");
            TapView(form, v => v is Label l && l.Text == "Northfield Sports Hall");
            var locations = app.WaitForPage<FenbeTo.Mobile.Views.Common.SelectLocationPage>();
            Assert.True(app.WaitUntil(() => List(locations).ItemsSource.Cast<LocationDTO>().Any()));
            app.Ui(() => List(locations).RaiseItemTapped(List(locations).ItemsSource.Cast<LocationDTO>().First(l => l.Name == "Riverside Park Pitch 1")));
            Assert.True(app.WaitUntil(() => PageLogCurrent() == form && Vm<EventEditPageViewModel>(form).Location.Name == "Riverside Park Pitch 1"));
            app.Tap(app.Find<Button>(form, b => b.Command == Vm<EventEditPageViewModel>(form).SaveCommand));
            app.WaitForPage<EventViewPage>();
            var id = app.Ui(() => Vm<EventViewPageViewModel>(view).Event.ID);
            Assert.True(app.WaitUntil(() => Vm<EventViewPageViewModel>(view).Event.Name == name + " moved"));
            var stored = app.Get($"api/events/{id}", Token());
            Assert.Equal(name + " moved", (string)stored["Name"]);
            Assert.Equal("Bring trainers", (string)stored["Notes"]);
            Assert.Equal("Riverside Park Pitch 1", (string)stored["LocationName"]);

            form = Edit(view);
            app.Ui(() => ((IMenuItemController)form.ToolbarItems.Single(t => t.Text == "Delete")).Activate());
            Toasted("Deleted");
            app.WaitForPage<EventsLandingPage>();
            Assert.True(app.WaitUntil(() => !Vm<EventsLandingPageViewModel>(page).IsRefreshing && Shown(page, e => e.ID == id) == null));
            Assert.Null(app.Get($"api/events/{id}", Token()));
        }

        // On the player picker, taps each named player (and Done when picking several).
        void PickPlayers(bool done, params string[] names)
        {
            var picker = app.WaitForPage<FenbeTo.Mobile.Views.Common.SelectPlayerPage>();
            var list = List(picker);
            Assert.True(app.WaitUntil(() => list.ItemsSource.Cast<ApplicationUserDTO>().Any()), "no players to pick");
            foreach (var name in names)
                app.Ui(() => list.RaiseItemTapped(list.ItemsSource.Cast<ApplicationUserDTO>().First(u => u.FirstName + " " + u.LastName == name)));
            if (done) app.Tap(app.Find<Button>(picker, b => b.Text == "Done"));
        }

        // Taps a match button on the edit page, picks the player and, for goals and cards, the minute.
        void Record(EventEditPage form, string what, string player, string minute = null, string assist = null)
        {
            app.Tap(app.Find<Button>(form, b => b.CommandParameter as string == what));
            PickPlayers(false, player);
            if (minute != null)
            {
                FenbeTo.Mobile.Views.Popups.TimePopup popup = null;
                Assert.True(app.WaitUntil(() => (popup = Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopupStack.OfType<FenbeTo.Mobile.Views.Popups.TimePopup>().LastOrDefault()) != null), "no minute popup");
                app.Ui(() => List(popup).RaiseItemTapped(minute));
            }
            if (what == "Goals")
            {
                Assert.True(app.WaitUntil(() => PageLogCurrent()?.Title == "Select Assist"), "no assist picker");
                PickPlayers(false, assist);
            }
            app.WaitForPage<EventEditPage>();
        }

        [Fact]
        public void E6_LineUpGoalsCardsAndManOfTheMatch_SavedAndShownOnTheEvent()
        {
            var opponent = "United " + Guid.NewGuid().ToString("N").Substring(0, 6);
            var view = Open(AddEvent("Match", opponent), opponent);
            var form = Edit(view);
            var vm = Vm<EventEditPageViewModel>(form);

            app.Tap(app.Find<Button>(form, b => b.Command == vm.SelectPlayerCommand));
            PickPlayers(true, "Sam Lee", "Mia Patel");
            Toasted("Saved");
            Assert.True(app.WaitUntil(() => AppHost.Views(form).OfType<Label>().Count(l => l.Text == "Sam Lee" || l.Text == "Mia Patel") == 2));

            int saved = UserDialogs.Toasts.Count(t => t == "Saved");
            Record(form, "Goals", "Sam Lee", "23", "Mia Patel");
            Assert.True(app.WaitUntil(() => UserDialogs.Toasts.Count(t => t == "Saved") == saved + 1));
            Record(form, "Yellow", "Mia Patel", "30");
            Assert.True(app.WaitUntil(() => UserDialogs.Toasts.Count(t => t == "Saved") == saved + 2));
            Record(form, "MOM", "Mia Patel");
            app.Tap(app.Find<Button>(form, b => b.Command == vm.SaveCommand));
            app.WaitForPage<EventViewPage>();

            var matchID = app.Ui(() => vm.Event.MatchID.Value);
            var lineup = app.Get($"api/matches/{matchID}/lineup", Token());
            var sam = lineup.Single(p => (string)p["FullName"] == "Sam Lee");
            var mia = lineup.Single(p => (string)p["FullName"] == "Mia Patel");
            Assert.Equal(23, (int)sam["Goals"].Single()["TimeOfCard"]);
            Assert.Equal(30, (int)mia["YellowCards"].Single()["TimeOfCard"]);
            Assert.True((bool)mia["ManOfTheMatch"]);
            var players = Vm<EventViewPageViewModel>(view).Players;
            Assert.True(app.WaitUntil(() => players.Count == 2 && players.Single(p => p.FullName == "Mia Patel").ManOfTheMatch
                && players.Single(p => p.FullName == "Sam Lee").Goals.Count == 1));
            Assert.True(app.WaitUntil(() => Vm<EventViewPageViewModel>(view).Event.MatchGoals == 1));
        }

        static Page PageLogCurrent() => Android.Host.PageLog.Current;

        // The user names the server lists as attending (or not) the event, read with the signed-in user's token.
        string[] Attending(int eventID, bool yes) => app.Get($"api/events/{eventID}/attendees?attending={yes}", Token())
            .Select(u => (string)u["UserName"]).ToArray();

        string Token() => app.Ui(() => FenbeTo.Mobile.Helpers.Settings.AccessToken);
    }
}
