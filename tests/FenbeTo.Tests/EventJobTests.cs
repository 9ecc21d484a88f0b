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

        // The user names the server lists as attending (or not) the event, read with the signed-in user's token.
        string[] Attending(int eventID, bool yes) => app.Get($"api/events/{eventID}/attendees?attending={yes}", Token())
            .Select(u => (string)u["UserName"]).ToArray();

        string Token() => app.Ui(() => FenbeTo.Mobile.Helpers.Settings.AccessToken);
    }
}
