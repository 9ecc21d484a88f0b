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

        void Toasted(string text) => Assert.True(app.WaitUntil(() => UserDialogs.Toasts.Contains(text)), $"no toast {text}: {string.Join(", ", UserDialogs.Toasts)}");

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
            var page = app.Ui(() => PageLog.Visible.OfType<SessionDeliveryPage>().Single());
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
    }
}
