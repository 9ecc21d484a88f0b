using System;
using System.Linq;
using System.Net.Http;
using System.Text;
using Acr.UserDialogs;
using Android.Host;
using FenbeTo.DTO.Core;
using FenbeTo.DTO.Shared;
using FenbeTo.Mobile.Helpers;
using FenbeTo.Mobile.ViewModels;
using FenbeTo.Mobile.Views.Common;
using FenbeTo.Mobile.Views.Sessions;
using FenbeTo.Mobile.Views.Sessions.Templates;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Syncfusion.ListView.XForms;
using Xamarin.Forms;
using Xunit;

namespace FenbeTo.Tests
{
    [Collection("app")]
    public class SessionJobTests
    {
        readonly AppHost app;
        string token;

        public SessionJobTests(AppHost app) => this.app = app;

        // Signs in (running setup with the user's token, then starting the app again) and opens the Sessions tab.
        SessionsLandingPage Sessions(string user, string password, Action setup = null)
        {
            UserDialogs.Toasts.Clear();
            var tabs = app.SignIn(user, password);
            token = app.Ui(() => Settings.AccessToken);
            if (setup != null) { setup(); app.Launch(); tabs = app.Tabs(); }
            var tab = app.Ui(() => tabs.Children.First(c => c.Title == "Sessions"));
            app.Ui(() => tabs.CurrentPage = tab);
            return app.Ui(() => (SessionsLandingPage)((NavigationPage)tab).RootPage);
        }

        JToken Call(HttpMethod method, string path, object body)
        {
            var request = new HttpRequestMessage(method, path) { Content = new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json") };
            request.Headers.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", token);
            var text = app.Http.SendAsync(request).Result.Content.ReadAsStringAsync().Result;
            return string.IsNullOrEmpty(text) ? null : JToken.Parse(text);
        }

        // A prepared session of the signed-in coach holding "Passing triangles".
        string NewSession(string prefix)
        {
            var name = prefix + " " + Guid.NewGuid().ToString("N").Substring(0, 6);
            var id = (int)Call(HttpMethod.Post, "api/sessions", new { Name = name, WarmUp = "Jog", CoolDown = "Stretch" })["ID"];
            Call(HttpMethod.Post, $"api/sessions/{id}/practice/1", null);
            return name;
        }

        // The list bound to the named view model collection, once it shows an item that matches.
        SfListView List(Element page, string source, Func<object, bool> match)
        {
            SfListView list = null;
            Assert.True(app.WaitUntil(() => (list = AppHost.Views(page).OfType<SfListView>().FirstOrDefault(l => l.ItemsSource != null
                && l.BindingContext?.GetType().GetProperty(source)?.GetValue(l.BindingContext) == l.ItemsSource)) != null
                && list.DataSource.DisplayItems.Cast<object>().Any(match)), $"{source} shows no such item");
            return list;
        }

        void TapItem(Element page, string source, Func<object, bool> match)
        {
            var list = List(page, source, match);
            app.Ui(() => list.RaiseItemTapped(list.DataSource.DisplayItems.Cast<object>().First(match)));
        }

        void TapGesture(Element page, Func<View, TapGestureRecognizer, bool> match) => app.Ui(() =>
        {
            var tap = AppHost.Views(page).OfType<View>().SelectMany(v => v.GestureRecognizers.OfType<TapGestureRecognizer>().Where(t => match(v, t))).First();
            tap.Command.Execute(tap.CommandParameter);
        });

        void Press(Page page, Func<object, System.Windows.Input.ICommand> command)
            => app.Tap(app.Find<Button>(page, b => b.Command == command(b.BindingContext)));

        void Toasted(string text, int times = 1) => Assert.True(app.WaitUntil(() => UserDialogs.Toasts.Count(t => t == text) >= times), $"no toast {text}: {string.Join(", ", UserDialogs.Toasts)}");

        void Shows(Page page, string text) => Assert.True(app.WaitUntil(() => AppHost.Views(page).OfType<Label>().Any(l => l.Text == text)), "no " + text);

        static bool Named(object o, string name) => (string)o.GetType().GetProperty("Name").GetValue(o) == name;

        PreparedSessionDetailPage OpenPrepared(SessionsLandingPage landing, string name)
        {
            TapItem(landing, "PreparedSessions", o => Named(o, name));
            return app.WaitForPage<PreparedSessionDetailPage>(p => ((PreparedSessionDetailPageViewModel)p.BindingContext).Practices.Any());
        }

        // Delivers a new session of coach.anna to U12 Lions at the first location; the attendance picker then shows.
        (SessionDeliveryPage page, SessionDeliveryPageViewModel vm) Deliver(string notes = "Wet grass")
        {
            var name = "";
            var detail = OpenPrepared(Sessions("coach.anna", "CoachAnna1!", () => name = NewSession("Deliver")), name);
            Press(detail, c => ((PreparedSessionDetailPageViewModel)c).DeliverCommand);
            var options = app.WaitForPage<SessionDeliveryOptionsPage>();
            TapGesture(options, (v, t) => t.Command is Prism.Navigation.Xaml.NavigateToExtension n && n.Name == "SelectSquadPage");
            TapItem(app.WaitForPage<SelectSquadPage>(), "Squads", o => Named(o, "U12 Lions"));
            app.WaitForPage<SessionDeliveryOptionsPage>();
            TapGesture(options, (v, t) => t.Command is Prism.Navigation.Xaml.NavigateToExtension n && n.Name == "SelectLocationPage");
            TapItem(app.WaitForPage<SelectLocationPage>(), "Locations", o => Named(o, "Riverside Park Pitch 1"));
            app.WaitForPage<SessionDeliveryOptionsPage>();
            app.Ui(() => app.Find<Editor>(options).Text = notes);
            Press(options, c => ((SessionDeliveryOptionsPageViewModel)c).DeliverCommand);
            app.WaitForPage<SelectPlayerPage>();
            var page = app.Ui(() => PageLog.Current.Navigation.NavigationStack.OfType<SessionDeliveryPage>().Single());
            return (page, app.Ui(() => (SessionDeliveryPageViewModel)page.BindingContext));
        }

        [Fact]
        public void S1_CoachSeesPreparedDeliveredSharedAndPractices_PlayerAndParentSeeTheirSessions()
        {
            var page = Sessions("coach.anna", "CoachAnna1!");
            List(page, "PreparedSessions", o => Named(o, "Passing fundamentals"));
            List(page, "SharedSessions", o => Named(o, "Sharp and quick"));
            List(page, "DeliveredSessions", o => ((DeliveredSessionDTO)o).SquadName == "U12 Lions");
            List(page, "Practices", o => Named(o, "Rondo 4v1"));

            List(Sessions("player.sam", "PlayerSam1!"), "PlayerSessions", o => Named(o, "Passing fundamentals"));

            var tabs = app.SignIn("parent.kate", "ParentKate1!");
            app.Ui(() => tabs.CurrentPage = tabs.Children.First(c => c.Title == "More"));
            TapGesture(app.WaitForPage<FenbeTo.Mobile.Views.More.MoreLandingPage>(), (v, t) => v is Grid g && g.Children.OfType<Label>().Any(l => l.Text == "Players"));
            var players = app.WaitForPage<FenbeTo.Mobile.Views.Parents.PlayerPage>();
            TapItem(players, "PlayerList", o => ((ApplicationUserDTO)o).FirstName == "Sam");
            TapGesture(players, (v, t) => "Sessions".Equals(t.CommandParameter) && ((View)v.Parent).IsVisible);
            List(app.WaitForPage<SessionsLandingPage>(), "PlayerSessions", o => Named(o, "Passing fundamentals"));
        }

        [Fact]
        public void S2_PreparedSessionShowsItsPartsAndPagesToItsNeighbour()
        {
            var page = OpenPrepared(Sessions("coach.anna", "CoachAnna1!", () => NewSession("Paging")), "Passing fundamentals");
            var vm = app.Ui(() => (PreparedSessionDetailPageViewModel)page.BindingContext);
            Assert.Equal(new[] { "Passing triangles", "Rondo 4v1" }, app.Ui(() => vm.Practices.Select(p => p.Name).ToArray()));
            app.Find<Label>(page, l => l.Text == "Passing fundamentals");
            var ids = app.Ui(() => vm.PreparedSessionsList);
            var back = ids.IndexOf(1) > 0;
            TapGesture(page, (v, t) => (back ? "back" : "forward").Equals(t.CommandParameter));
            Assert.True(app.WaitUntil(() => vm.PreparedSession.ID == ids[ids.IndexOf(1) + (back ? -1 : 1)]));
            app.Find<Label>(page, l => l.Text == vm.PreparedSession.Name);
        }

        [Fact]
        public void S3_CoachCreatesEditsAndDeletesAPreparedSession()
        {
            TapGesture(Sessions("coach.anna", "CoachAnna1!"), (v, t) => t.Command is Prism.Navigation.Xaml.NavigateToExtension n && n.Name == "PreparedSessionDetailPage");
            var page = app.WaitForPage<PreparedSessionDetailPage>();
            var vm = app.Ui(() => (PreparedSessionDetailPageViewModel)page.BindingContext);
            var name = "Created " + Guid.NewGuid().ToString("N").Substring(0, 6);
            app.Type(app.Find<Entry>(page), name);
            app.Ui(() => { var e = AppHost.Views(page).OfType<Editor>().ToList(); e[0].Text = "Jog twice"; e[1].Text = "Stretch"; });
            app.Ui(() => ((IMenuItemController)page.ToolbarItems[0]).Activate());
            Toasted(FenbeTo.Mobile.Resources.AppResources.Saved);
            Assert.True(app.WaitUntil(() => vm.PreparedSession.ID > 0));
            var path = "api/sessions/" + app.Ui(() => vm.PreparedSession.ID);
            Assert.Equal("Jog twice", (string)Call(HttpMethod.Get, path, null)["WarmUp"]);

            app.Type(app.Find<Entry>(page), name + " v2");
            app.Ui(() => ((IMenuItemController)page.ToolbarItems[0]).Activate());
            Toasted(FenbeTo.Mobile.Resources.AppResources.Saved, 2);
            Assert.True(app.WaitUntil(() => !vm.EditingSession));
            Assert.Equal(name + " v2", (string)Call(HttpMethod.Get, path, null)["Name"]);

            Dialogs.Answers.Enqueue("OK");
            Press(page, c => ((PreparedSessionDetailPageViewModel)c).DeleteCommand);
            Toasted(FenbeTo.Mobile.Resources.AppResources.Deleted);
            Assert.True(app.WaitUntil(() => !(PageLog.Current is PreparedSessionDetailPage)));
            Assert.DoesNotContain(Call(HttpMethod.Get, "api/sessions", null), s => (string)s["Name"] == name + " v2");
        }

        [Fact]
        public void S4_CoachSharesASessionThatTheOtherCoachThenSees()
        {
            var name = "";
            var page = OpenPrepared(Sessions("coach.anna", "CoachAnna1!", () => name = NewSession("Shared")), name);
            Press(page, c => ((PreparedSessionDetailPageViewModel)c).ShareCommand);
            var select = app.WaitForPage<SelectCoachPage>();
            TapItem(select, "Coaches", o => ((ApplicationUserDTO)o).FirstName == "Ben");
            Press(select, c => ((SelectCoachPageViewModel)c).DoneCommand);
            Toasted(FenbeTo.Mobile.Resources.AppResources.Shared);
            List(Sessions("coach.ben", "CoachBen1!"), "SharedSessions", o => Named(o, name));
        }

        [Fact]
        public void S5_CoachAddsAPracticeByTypeAgeGroupAndList()
        {
            var name = "";
            var page = OpenPrepared(Sessions("coach.anna", "CoachAnna1!", () => name = NewSession("Adding")), name);
            var id = app.Ui(() => ((PreparedSessionDetailPageViewModel)page.BindingContext).PreparedSession.ID);
            app.Ui(() => ((IMenuItemController)page.ToolbarItems[0]).Activate());
            TapGesture(page, (v, t) => v is FFImageLoading.Forms.CachedImage);
            var types = app.WaitForPage<PracticeTypeSelector>();
            TapItem(types, "PracticeTypes", o => Named(o, "Technical"));
            TapItem(types, "PracticeSubCategories", o => Named(o, "Passing"));
            var ages = app.WaitForPage<AgeGroupSelectorPage>();
            app.Tap(app.Find<Button>(ages, b => "my".Equals(b.CommandParameter)));
            TapItem(app.WaitForPage<PracticeListPage>(), "Practices", o => Named(o, "Rondo 4v1"));
            var preview = app.WaitForPage<PracticePreviewPage>();
            app.Ui(() => ((IButtonController)app.Find<ImageButton>(preview)).SendClicked());
            app.WaitForPage<PracticeListPage>();
            Assert.Contains(Call(HttpMethod.Get, $"api/sessions/{id}/practices", null), p => (string)p["Name"] == "Rondo 4v1");
            OpenPrepared(Sessions("coach.anna", "CoachAnna1!"), name);
            Assert.True(app.WaitUntil(() => ((PreparedSessionDetailPageViewModel)PageLog.Current.BindingContext).Practices.Any(p => p.Name == "Rondo 4v1")));
        }

        [Fact]
        public void S6_CoachSearchesThePracticeLibraryAndOpensAPractice()
        {
            var page = Sessions("coach.anna", "CoachAnna1!");
            var list = List(page, "Practices", o => Named(o, "Cone slalom dribbling"));
            app.Ui(() => app.Find<SearchBar>(page).Text = "RONDO");
            Assert.True(app.WaitUntil(() => list.DataSource.DisplayItems.Cast<ActivityPlan_TDTO>().Select(p => p.Name).SequenceEqual(new[] { "Rondo 4v1" })));
            TapItem(page, "Practices", o => Named(o, "Rondo 4v1"));
            var preview = app.WaitForPage<PracticePreviewPage>(p => p.Title == "Rondo 4v1");
            Assert.False(app.Ui(() => app.Find<ImageButton>(preview).IsVisible));
        }

        [Fact]
        public void S7_PracticePreviewSwitchesBetweenDetailEquipmentAndVideo()
        {
            var page = OpenPrepared(Sessions("coach.anna", "CoachAnna1!"), "Passing fundamentals");
            app.Ui(() => { var v = app.Find<CollectionView>(page); v.SelectedItem = ((PreparedSessionDetailPageViewModel)page.BindingContext).Practices.First(); });
            var preview = app.WaitForPage<PracticePreviewPage>(p => p.Title == "Passing triangles");
            bool Shown(string text) => app.Ui(() => app.Find<LabelHtml.Forms.Plugin.Abstractions.HtmlLabel>(preview, l => l.Text == text).Parent is View v && v.IsVisible);
            Assert.True(Shown("Pass and follow round the triangle; after two minutes change direction."));
            app.Tap(app.Find<Button>(preview, b => "ShowEquipment".Equals(b.CommandParameter)));
            Assert.True(Shown("9 cones, 4 balls, bibs"));
            Assert.False(Shown("Pass and follow round the triangle; after two minutes change direction."));
            app.Tap(app.Find<Button>(preview, b => "ShowVideo".Equals(b.CommandParameter)));
            Assert.False(Shown("9 cones, 4 balls, bibs"));
            app.Find<Label>(preview, l => l.Text == "Open body shape; pass with the inside of the foot; receive on the back foot");
        }

        static bool First(object o, string name) => ((ApplicationUserDTO)o).FirstName == name;

        // Ticks the named players in the attendance picker and presses Done.
        void Attend(params string[] names)
        {
            var picker = app.WaitForPage<SelectPlayerPage>();
            foreach (var n in names) TapItem(picker, "Players", o => First(o, n));
            Press(picker, c => ((SelectPlayerPageViewModel)c).DoneCommand);
            app.WaitForPage<SessionDeliveryPage>();
        }

        [Fact]
        public void S8_CoachStartsDeliveringWithSquadLocationAndNotes()
        {
            var (_, vm) = Deliver("Wet grass by the goal");
            var id = app.Ui(() => vm.DeliveredSession.ID);
            Assert.Equal(id, app.Ui(() => Settings.CurrentSessionID));
            var d = Call(HttpMethod.Get, "api/sessions/delivered", null).Single(x => (int)x["ID"] == id);
            Assert.Equal(("U12 Lions", "Riverside Park Pitch 1", "Wet grass by the goal"), ((string)d["SquadName"], (string)d["LocationName"], (string)d["HealthIssues"]));
        }

        [Fact]
        public void S9_CoachStepsThroughTheSlidesAndEndsTheSession()
        {
            var (page, vm) = Deliver();
            Attend("Sam");
            var carousel = app.Find<PanCardView.CarouselView>(page);
            Assert.True(app.WaitUntil(() => vm.PageTitle == FenbeTo.Mobile.Resources.AppResources.WarmUp && carousel.CurrentView is SessionWarmUpView));
            TapGesture(page, (v, t) => "forward".Equals(t.CommandParameter));
            Assert.True(app.WaitUntil(() => vm.PageTitle == "Passing triangles" && carousel.CurrentView is SessionPracticeView));
            TapGesture(page, (v, t) => "forward".Equals(t.CommandParameter));
            Assert.True(app.WaitUntil(() => vm.PageTitle == FenbeTo.Mobile.Resources.AppResources.CoolDown && carousel.CurrentView is SessionCoolDownView));
            app.Tap(app.Find<Button>(page, b => b.StyleId == "EndSessionButton" || b.Text == FenbeTo.Mobile.Resources.AppResources.EndSession));
            app.WaitForPage<SessionsLandingPage>();
            Assert.Equal(0, app.Ui(() => Settings.CurrentSessionID));
        }

        [Fact]
        public void S10_CoachRecordsAttendance()
        {
            var (_, vm) = Deliver();
            Attend("Sam", "Mia");
            Toasted(FenbeTo.Mobile.Resources.AppResources.Saved);
            var present = Call(HttpMethod.Get, $"api/sessions/{app.Ui(() => vm.DeliveredSession.ID)}/attendance", null).Select(p => (string)p["FirstName"]);
            Assert.Equal(new[] { "Mia", "Sam" }, present.OrderBy(n => n));
        }

        [Fact]
        public void S11_CoachReportsAPlayersIncident()
        {
            var (page, vm) = Deliver();
            Attend("Sam");
            app.Ui(() => ((IMenuItemController)page.ToolbarItems[0]).Activate());
            TapItem(app.WaitForPage<SelectPlayerPage>(), "Players", o => First(o, "Sam"));
            var incident = app.WaitForPage<SessionIncidentPage>();
            Shows(incident, "Peanuts");
            TapGesture(incident, (v, t) => t.Command is Prism.Navigation.Xaml.NavigateToExtension n && n.Name == "SelectIncidentTypePage");
            TapItem(app.WaitForPage<SelectIncidentTypePage>(), "IncidentTypes", o => Named(o, "Injury"));
            app.WaitForPage<SessionIncidentPage>();
            Shows(incident, "Injury");
            app.Ui(() => app.Find<Editor>(incident).Text = "Twisted ankle");
            Press(incident, c => ((SessionIncidentPageViewModel)c).SubmitCommand);
            Toasted(FenbeTo.Mobile.Resources.AppResources.Reported);
            app.WaitForPage<SessionDeliveryPage>();
        }

        [Fact]
        public void S13_KeyCoachingPointsOfADeliveredSession()
        {
            TapItem(Sessions("coach.anna", "CoachAnna1!"), "DeliveredSessions", o => ((DeliveredSessionDTO)o).ID == 1);
            var page = app.WaitForPage<KeyCoachingPointPage>();
            var carousel = app.Find<PanCardView.CarouselView>(page);
            Assert.True(app.WaitUntil(() => carousel.ItemsSource.Cast<SessionKeyCoachingPointDTO>().Count() == 2));
            app.Find<Label>(page, l => l.Text == "Open body shape; pass with the inside of the foot; receive on the back foot");

            TapItem(Sessions("player.sam", "PlayerSam1!"), "PlayerSessions", o => ((DeliveredSessionDTO)o).ID == 1);
            Assert.True(app.WaitUntil(() => PageLog.Current is KeyCoachingPointPage p && ((KeyCoachingPointPageViewModel)p.BindingContext).KeyCoachingPoints.Count == 2));
        }

        [Fact]
        public void S12_CoachAwardsAPlayerFromTheCoolDown()
        {
            var (page, vm) = Deliver();
            Attend("Sam");
            Assert.True(app.WaitUntil(() => vm.PreparedSessions.Count == 3));
            TapGesture(page, (v, t) => "back".Equals(t.CommandParameter));
            app.Tap(app.Find<Button>(page, b => b.Text == "Award Player(s)"));
            TapItem(app.WaitForPage<SelectPlayerPage>(), "Players", o => First(o, "Sam"));
            var award = app.WaitForPage<AwardSelectorPage>();
            Shows(award, "Sam Lee");
            TapItem(award, "Awards", o => ((AwardDTO)o).ID == 2);
            var reason = "Fastest in the sprints " + Guid.NewGuid().ToString("N").Substring(0, 6);
            app.Ui(() => app.Find<Editor>(award).Text = reason);
            app.Tap(app.Find<Button>(award, b => b.Text == "Save"));
            Toasted(FenbeTo.Mobile.Resources.AppResources.Saved, 2);
            app.WaitForPage<SessionDeliveryPage>();
            var got = Call(HttpMethod.Get, "api/players/00000000-0000-4000-8000-000000000004/awards/0", null).Single(a => (string)a["CoachComment"] == reason);
            Assert.Equal((2, 1), ((int)got["AwardID"], (int)got["SquadID"]));
        }

        [Fact]
        public void HarmlessMistakes_BlankSessionNameAndDeliveryWithoutSquadOrLocation()
        {
            TapGesture(Sessions("coach.anna", "CoachAnna1!"), (v, t) => t.Command is Prism.Navigation.Xaml.NavigateToExtension n && n.Name == "PreparedSessionDetailPage");
            var page = app.WaitForPage<PreparedSessionDetailPage>();
            app.Ui(() => { var e = AppHost.Views(page).OfType<Editor>().ToList(); e[0].Text = "Jog"; e[1].Text = "Stretch"; });
            app.Type(app.Find<Entry>(page), "   ");
            app.Ui(() => ((IMenuItemController)page.ToolbarItems[0]).Activate());
            Toasted("Data Missing");
            Assert.Equal(0, app.Ui(() => ((PreparedSessionDetailPageViewModel)page.BindingContext).PreparedSession.ID));

            var detail = OpenPrepared(Sessions("coach.anna", "CoachAnna1!"), "Passing fundamentals");
            Press(detail, c => ((PreparedSessionDetailPageViewModel)c).DeliverCommand);
            var options = app.WaitForPage<SessionDeliveryOptionsPage>();
            var before = Call(HttpMethod.Get, "api/sessions/delivered", null).Count();
            Press(options, c => ((SessionDeliveryOptionsPageViewModel)c).DeliverCommand);
            Toasted("Missing Fields needs to be filled");
            Assert.IsType<SessionDeliveryOptionsPage>(app.Ui(() => PageLog.Current));
            Assert.Equal(before, Call(HttpMethod.Get, "api/sessions/delivered", null).Count());
        }
    }
}
