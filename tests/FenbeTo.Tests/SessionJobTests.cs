/*
 * UI tests that drive the mobile app through a shared host. Each test signs in as a seeded user,
 * walks the session pages by raising taps, commands and property changes on the UI thread, and
 * checks the result both on screen and through the HTTP API. Sessions must run before Call,
 * because it stores the access token that Call sends with every request. Deliver and Attend chain
 * the delivery flow so that later tests start on a live session page with players already marked
 * present.
 */
using System;
using System.Linq;
using System.Net.Http;
using Acr.UserDialogs;
using Android.Host;
using FenbeTo.DTO.Core;
using FenbeTo.DTO.Shared;
using FenbeTo.Mobile.ViewModels;
using FenbeTo.Mobile.Views.Common;
using FenbeTo.Mobile.Views.Sessions;
using FenbeTo.Mobile.Views.Sessions.Templates;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Prism.Navigation.Xaml;
using Syncfusion.ListView.XForms;
using Xamarin.Forms;
using Xunit;
using static FenbeTo.Mobile.Resources.AppResources;
using AppSettings = FenbeTo.Mobile.Helpers.Settings;
using Detail = FenbeTo.Mobile.ViewModels.PreparedSessionDetailPageViewModel;

namespace FenbeTo.Tests;

/// <summary>
/// The xUnit collection fixture hands every test the same AppHost, and tests in one collection
/// never run in parallel, so sign-ins and navigation don't interleave.
/// </summary>
[Collection("app")]
public class SessionJobTests
{
    readonly AppHost app;
    /// <summary>
    /// xUnit builds a new instance for each test, so this is null until Sessions runs; a Call made
    /// before that sends no token.
    /// </summary>
    string token;

    public SessionJobTests(AppHost app) => this.app = app;

    // Signs in (then runs setup with the user's token and starts the app again) and opens the Sessions tab.
    SessionsLandingPage Sessions(string user = "coach.anna", string password = "CoachAnna1!", Action setup = null)
    {
        // Toasts are cleared at each sign-in, so Toasted counts only what happened since;
        // Toasted(Saved, 2) relies on this.
        UserDialogs.Toasts.Clear();
        var tabs = app.SignIn(user, password);
        token = app.Ui(() => AppSettings.AccessToken);
        // Setup runs after sign-in so its API calls carry the new token; the relaunch makes the
        // lists load the data it created, and the tabs are read again from the relaunched app.
        if (setup != null) { setup(); app.Launch(); tabs = app.Tabs(); }
        // Assigning CurrentPage switches to the Sessions tab; that child is a NavigationPage whose
        // root is the landing page.
        return app.Ui(() => (SessionsLandingPage)((NavigationPage)(tabs.CurrentPage = tabs.Children.First(c => c.Title == "Sessions"))).RootPage);
    }

    /// <summary>
    /// A null body means GET and anything else means POST, so NewSession passes "" to POST with an
    /// empty body.
    /// </summary>
    JToken Call(string path, object body = null) => app.Call(body == null ? HttpMethod.Get : HttpMethod.Post, path, token, body);

    const string Points = "Open body shape; pass with the inside of the foot; receive on the back foot";

    /// <summary>
    /// The "N" format gives 32 hex digits without hyphens, and six are kept, so names look like
    /// "Session 3f9a1c" and don't clash with those from earlier runs.
    /// </summary>
    static string Unique(string prefix) => prefix + " " + Guid.NewGuid().ToString("N").Substring(0, 6);

    // A prepared session of the signed-in coach holding "Passing triangles".
    string NewSession()
    {
        var name = Unique("Session");
        // The inner POST creates the session and returns it; its ID builds the path of the second
        // POST, which adds practice 1.
        Call("api/sessions/" + Call("api/sessions", new { Name = name, WarmUp = "Jog", CoolDown = "Stretch" })["ID"] + "/practice/1", "");
        return name;
    }

    // The list bound to the named view model collection, once it shows an item that matches.
    SfListView List(Element page, string source, Func<object, bool> match)
    {
        SfListView list = null;
        // The lambda assigns list, so the polled value is the list that is returned. The list is
        // matched by reference: its ItemsSource must be the very object that the named property of
        // its binding context holds.
        Until(() => (list = AppHost.Views(page).OfType<SfListView>().FirstOrDefault(l => l.ItemsSource != null
            && l.BindingContext?.GetType().GetProperty(source)?.GetValue(l.BindingContext) == l.ItemsSource)) != null
            && list.DataSource.DisplayItems.Cast<object>().Any(match), source + " showing the item");
        return list;
    }

    void TapItem(Element page, string source, Func<object, bool> match)
    {
        var list = List(page, source, match);
        // The list raises its own item-tapped event with the first matching display item, as a
        // finger tap would.
        app.Ui(() => list.RaiseItemTapped(list.DataSource.DisplayItems.Cast<object>().First(match)));
    }

    void TapGesture(Element page, Func<View, TapGestureRecognizer, bool> match) => app.Ui(() =>
    {
        // First throws when no gesture matches. Executing with the recognizer's own
        // CommandParameter reproduces what a tap sends.
        var tap = AppHost.Views(page).OfType<View>().SelectMany(v => v.GestureRecognizers.OfType<TapGestureRecognizer>().Where(t => match(v, t))).First();
        tap.Command.Execute(tap.CommandParameter);
    });

    /// <summary>
    /// Picks taps whose command is a NavigateTo markup extension aimed at the named page.
    /// </summary>
    void TapTo(Element page, string name) => TapGesture(page, (v, t) => t.Command is NavigateToExtension n && n.Name == name);

    /// <summary>
    /// string.Equals(object) is false for null or non-string parameters, so only gestures whose
    /// parameter equals the direction text match.
    /// </summary>
    void TapSlide(Page page, string direction) => TapGesture(page, (v, t) => direction.Equals(t.CommandParameter));

    /// <summary>
    /// The selector reads a command from the button's view model through dynamic, and the button
    /// matches when its Command is that same object; the ViewModelBase check limits the lookup to
    /// buttons bound to a view model.
    /// </summary>
    void Press(Page page, Func<dynamic, object> command) => app.Tap(app.Find<Button>(page, b => b.BindingContext is ViewModelBase && b.Command == command(b.BindingContext)));

    // Pulls the list down, as the user does to reload it.
    void Pull(Page page, string list) => app.Ui(() => app.Find<RefreshView>(page, r => list.Equals(r.CommandParameter)).IsRefreshing = true);

    /// <summary>
    /// Activating the first toolbar item stands in for tapping it; on the detail page it saves
    /// (CreateEditDelete) or enters edit mode (AddPractice), and on the delivery page it opens the
    /// incident player picker.
    /// </summary>
    void Toolbar(Page page) => app.Ui(() => ((IMenuItemController)page.ToolbarItems[0]).Activate());

    void Until(Func<bool> condition, string what = "it") => Assert.True(app.WaitUntil(condition), what + " did not happen");

    /// <summary>
    /// times lets a later identical toast be awaited, such as the second Saved after an edit.
    /// </summary>
    void Toasted(string text, int times = 1) => Until(() => UserDialogs.Toasts.Count(t => t == text) >= times, "toast " + text);

    void Shows(Page page, string text) => Until(() => AppHost.Views(page).OfType<Label>().Any(l => l.Text == text), text);

    /// <summary>
    /// A dynamic read of Name, so it throws for items without that member.
    /// </summary>
    static bool Named(object o, string name) => (string)((dynamic)o).Name == name;

    PreparedSessionDetailPage OpenPrepared(SessionsLandingPage landing, string name)
    {
        TapItem(landing, "PreparedSessions", o => Named(o, name));
        // Waits until practices have loaded, so this only suits sessions with at least one
        // practice; the empty session is reached by sliding instead.
        return app.WaitForPage<PreparedSessionDetailPage>(p => ((Detail)p.BindingContext).Practices.Any());
    }

    // Delivers a new session of coach.anna to U12 Lions at Riverside Park; the attendance picker then shows.
    (SessionDeliveryPage page, SessionDeliveryPageViewModel vm) Deliver(string notes = "Wet grass")
    {
        var name = "";
        // C# evaluates arguments left to right, so Sessions runs its setup and sets name before
        // the second argument reads it.
        Press(OpenPrepared(Sessions(setup: () => name = NewSession()), name), c => c.DeliverCommand);
        var options = app.WaitForPage<SessionDeliveryOptionsPage>();
        TapTo(options, "SelectSquadPage");
        TapItem(app.WaitForPage<SelectSquadPage>(), "Squads", o => Named(o, "U12 Lions"));
        // Each picker returns to the options page, and the test waits for that before the next
        // tap.
        app.WaitForPage<SessionDeliveryOptionsPage>();
        TapTo(options, "SelectLocationPage");
        TapItem(app.WaitForPage<SelectLocationPage>(), "Locations", o => Named(o, "Riverside Park Pitch 1"));
        app.WaitForPage<SessionDeliveryOptionsPage>();
        // The notes reach the server as HealthIssues, as StartDelivery checks.
        app.Ui(() => app.Find<Editor>(options).Text = notes);
        Press(options, c => c.DeliverCommand);
        app.WaitForPage<SelectPlayerPage>();
        // The attendance picker is on top, so the delivery page is taken from lower in the
        // navigation stack; Single fails if it is there twice.
        var page = app.Ui(() => PageLog.Current.Navigation.NavigationStack.OfType<SessionDeliveryPage>().Single());
        return (page, app.Ui(() => (SessionDeliveryPageViewModel)page.BindingContext));
    }

    // Ticks the named players in the attendance picker and presses Done.
    void Attend(params string[] names)
    {
        var picker = app.WaitForPage<SelectPlayerPage>();
        foreach (var n in names) TapItem(picker, "Players", o => Named(o, n));
        Press(picker, c => c.DoneCommand);
        // Done returns to the delivery page, and the caller continues from there.
        app.WaitForPage<SessionDeliveryPage>();
    }

    [Fact]
    public void SessionLists_CoachPlayerParent()
    {
        var page = Sessions();
        List(page, "PreparedSessions", o => Named(o, "Passing fundamentals"));
        List(page, "SharedSessions", o => Named(o, "Sharp and quick"));
        // Delivered sessions are matched by squad, because the cast DTO is read for SquadName
        // instead of Name.
        List(page, "DeliveredSessions", o => ((DeliveredSessionDTO)o).SquadName == "U12 Lions");
        List(page, "Practices", o => Named(o, "Rondo 4v1"));
        List(Sessions("player.sam", "PlayerSam1!"), "PlayerSessions", o => Named(o, "Passing fundamentals"));

        var tabs = app.SignIn("parent.kate", "ParentKate1!");
        app.Ui(() => tabs.CurrentPage = tabs.Children.First(c => c.Title == "More"));
        // The Players row of the More page is the grid holding a "Players" label.
        TapGesture(app.WaitForPage<FenbeTo.Mobile.Views.More.MoreLandingPage>(), (v, t) => v is Grid g && g.Children.OfType<Label>().Any(l => l.Text == "Players"));
        var players = app.WaitForPage<FenbeTo.Mobile.Views.Parents.PlayerPage>();
        TapItem(players, "PlayerList", o => Named(o, "Sam Lee"));
        // Only the gesture whose parent is visible is taken, so a hidden "Sessions" tap target
        // can't be chosen.
        TapGesture(players, (v, t) => "Sessions".Equals(t.CommandParameter) && ((View)v.Parent).IsVisible);
        List(app.WaitForPage<SessionsLandingPage>(), "PlayerSessions", o => Named(o, "Passing fundamentals"));
    }

    [Fact]
    public void PreparedDetailAndPaging()
    {
        string full = null, empty = Unique("Empty");
        var landing = Sessions(setup: () => { full = NewSession(); Call("api/sessions", new { Name = empty, WarmUp = "Jog", CoolDown = "Stretch" }); });
        var page = OpenPrepared(landing, "Passing fundamentals");
        var vm = app.Ui(() => (Detail)page.BindingContext);
        Assert.Equal(new[] { "Passing triangles", "Rondo 4v1" }, app.Ui(() => vm.Practices.Select(p => p.Name).ToArray()));
        Shows(page, "Passing fundamentals");
        var ids = app.Ui(() => vm.PreparedSessionsList);
        // Example: ids [3, 1, 5] gives IndexOf(1) = 1, so the test slides back and expects 3; with
        // ids [1, 3] it slides forward and expects 3.
        var back = ids.IndexOf(1) > 0;
        TapSlide(page, back ? "back" : "forward");
        Until(() => vm.PreparedSession.ID == ids[ids.IndexOf(1) + (back ? -1 : 1)]);
        Shows(page, app.Ui(() => vm.PreparedSession.Name));

        // From a session with practices to the newer one with none: its list is empty.
        app.Back();
        // The new session is opened, so sliding back has to reach the empty one created after it
        // in setup.
        page = OpenPrepared(landing, full);
        vm = app.Ui(() => (Detail)page.BindingContext);
        TapSlide(page, "back");
        Until(() => vm.PreparedSession.Name == empty && !vm.Practices.Any(), "an empty practice list");
    }

    [Fact]
    public void CreateEditDelete()
    {
        var landing = Sessions();
        TapTo(landing, "PreparedSessionDetailPage");
        var page = app.WaitForPage<PreparedSessionDetailPage>();
        var vm = app.Ui(() => (Detail)page.BindingContext);
        var name = Unique("Created");
        app.Type(app.Find<Entry>(page), name);
        // The first editor holds the warm-up and the second the cool-down, as the WarmUp read from
        // the API confirms.
        app.Ui(() => { var e = AppHost.Views(page).OfType<Editor>().ToList(); e[0].Text = "Jog twice"; e[1].Text = "Stretch"; });
        Toolbar(page);
        Toasted(Saved);
        // The ID turns positive only once the server has stored the new session.
        Until(() => vm.PreparedSession.ID > 0);
        var path = "api/sessions/" + app.Ui(() => vm.PreparedSession.ID);
        Assert.Equal("Jog twice", (string)Call(path)["WarmUp"]);

        app.Type(app.Find<Entry>(page), name + " v2");
        Toolbar(page);
        Toasted(Saved, 2);
        // Saving an existing session ends edit mode; the name is then read back from the API.
        Until(() => !vm.EditingSession);
        Assert.Equal(name + " v2", (string)Call(path)["Name"]);
        // The landing list reloads only when pulled, so the rename is checked after a pull.
        Pull(landing, "prepared");
        List(landing, "PreparedSessions", o => Named(o, name + " v2"));

        // The queued answer confirms the delete prompt.
        Dialogs.Answers.Enqueue("OK");
        Press(page, c => c.DeleteCommand);
        Toasted(Deleted);
        // After the delete the detail page is left; the session must then be gone from both the
        // API and the reloaded list.
        Until(() => !(PageLog.Current is PreparedSessionDetailPage));
        Assert.DoesNotContain(Call("api/sessions"), s => (string)s["Name"] == name + " v2");
        Pull(landing, "prepared");
        Until(() => !((SessionsLandingPageViewModel)landing.BindingContext).PreparedSessions.Any(s => s.Name == name + " v2"));
    }

    [Fact]
    public void ShareWithCoach()
    {
        var name = "";
        var detail = OpenPrepared(Sessions(setup: () => name = NewSession()), name);
        Press(detail, c => c.ShareCommand);
        var select = app.WaitForPage<SelectCoachPage>();
        TapItem(select, "Coaches", o => Named(o, "Ben Okafor"));
        Press(select, c => c.DoneCommand);
        Toasted(Shared);
        // A tapped squad narrows the list to its coaches.
        Press(detail, c => c.ShareCommand);
        select = app.WaitForPage<SelectCoachPage>();
        List(select, "Coaches", o => Named(o, "Ben Okafor"));
        TapItem(select, "Squads", o => Named(o, "U12 Lions"));
        // With the squad chosen, only that squad's coach stays in the list.
        Until(() => ((SelectCoachPageViewModel)select.BindingContext).Coaches.Select(c => c.Name).SequenceEqual(new[] { "Anna Clarke" }), "the squad's coaches");
        // Signing in as the coach who was given the session shows it among his shared sessions.
        List(Sessions("coach.ben", "CoachBen1!"), "SharedSessions", o => Named(o, name));
    }

    [Fact]
    public void AddPractice()
    {
        var name = "";
        var page = OpenPrepared(Sessions(setup: () => name = NewSession()), name);
        var id = app.Ui(() => ((Detail)page.BindingContext).PreparedSession.ID);
        Toolbar(page);
        // In edit mode the tapped image starts adding a practice.
        TapGesture(page, (v, t) => v is FFImageLoading.Forms.CachedImage);
        var types = app.WaitForPage<PracticeTypeSelector>();
        TapItem(types, "PracticeTypes", o => Named(o, "Technical"));
        TapItem(types, "PracticeSubCategories", o => Named(o, "Passing"));
        var ages = app.WaitForPage<AgeGroupSelectorPage>();
        Until(() => ((AgeGroupSelectorViewModel)ages.BindingContext).Squads.Any(), "squads loading");
        // The "my" button picks the coach's own squads, which must load first.
        app.Tap(app.Find<Button>(ages, b => "my".Equals(b.CommandParameter)));
        TapItem(app.WaitForPage<PracticeListPage>(), "Practices", o => Named(o, "Rondo 4v1"));
        var preview = app.WaitForPage<PracticePreviewPage>();
        // Clicking the preview's image button adds the practice to the session and returns to the
        // practice list.
        app.Ui(() => ((IButtonController)app.Find<ImageButton>(preview)).SendClicked());
        app.WaitForPage<PracticeListPage>();
        Assert.Contains(Call($"api/sessions/{id}/practices"), p => (string)p["Name"] == "Rondo 4v1");
        // Signing in again reloads the session, which must now list the added practice.
        OpenPrepared(Sessions(), name);
        Until(() => ((Detail)PageLog.Current.BindingContext).Practices.Any(p => p.Name == "Rondo 4v1"));
    }

    [Fact]
    public void SearchLibrary()
    {
        var page = Sessions();
        var list = List(page, "Practices", o => Named(o, "Cone slalom dribbling"));
        app.Ui(() => app.Find<SearchBar>(page).Text = "RONDO");
        // "RONDO" matches "Rondo 4v1", so the search ignores case and narrows the list to that
        // single practice.
        Until(() => list.DataSource.DisplayItems.Cast<ActivityPlan_TDTO>().Select(p => p.Name).SequenceEqual(new[] { "Rondo 4v1" }));
        TapItem(page, "Practices", o => Named(o, "Rondo 4v1"));
        var preview = app.WaitForPage<PracticePreviewPage>(p => p.Title == "Rondo 4v1");
        // Opened from the library rather than a session, the preview hides its add button.
        Assert.False(app.Ui(() => app.Find<ImageButton>(preview).IsVisible));
    }

    [Fact]
    public void PracticePreview()
    {
        var page = OpenPrepared(Sessions(), "Passing fundamentals");
        // Setting the selected item is what opens the preview.
        app.Ui(() => app.Find<CollectionView>(page).SelectedItem = ((Detail)page.BindingContext).Practices.First());
        var preview = app.WaitForPage<PracticePreviewPage>(p => p.Title == "Passing triangles");
        // Visibility is read from each label's parent, which the tab buttons show and hide.
        bool Shown(string text) => app.Ui(() => ((View)app.Find<Label>(preview, l => l.Text == text).Parent).IsVisible);
        const string detail = "Pass and follow round the triangle; after two minutes change direction.", kit = "9 cones, 4 balls, bibs";
        Assert.True(Shown(detail));
        app.Tap(app.Find<Button>(preview, b => "ShowEquipment".Equals(b.CommandParameter)));
        // The equipment tab shows the kit and hides the detail text.
        Assert.True(Shown(kit) && !Shown(detail));
        app.Tap(app.Find<Button>(preview, b => "ShowVideo".Equals(b.CommandParameter)));
        Assert.False(Shown(kit));
        Shows(preview, Points);

        // Back on the session, the same practice opens again.
        app.Back();
        app.WaitForPage<PreparedSessionDetailPage>();
        app.Ui(() => app.Find<CollectionView>(page).SelectedItem = ((Detail)page.BindingContext).Practices.First());
        // Selecting again opens a new preview page, not the earlier one.
        app.WaitForPage<PracticePreviewPage>(p => p != preview);
    }

    [Fact]
    public void StartDelivery()
    {
        var (_, vm) = Deliver("Wet grass by the goal");
        var id = app.Ui(() => vm.DeliveredSession.ID);
        // Starting a delivery records its ID as the current session.
        Assert.Equal(id, app.Ui(() => AppSettings.CurrentSessionID));
        var d = Call("api/sessions/delivered").Single(x => (int)x["ID"] == id);
        Assert.Equal(("U12 Lions", "Riverside Park Pitch 1", "Wet grass by the goal"), ((string)d["SquadName"], (string)d["LocationName"], (string)d["HealthIssues"]));
    }

    [Fact]
    public void SlidesAndEnd()
    {
        var (page, vm) = Deliver();
        Attend("Sam Lee");
        var carousel = app.Find<PanCardView.CarouselView>(page);
        // The carousel runs warm-up, practice and cool-down in that order.
        Until(() => vm.PageTitle == WarmUp && carousel.CurrentView is SessionWarmUpView);
        TapSlide(page, "forward");
        Until(() => vm.PageTitle == "Passing triangles" && carousel.CurrentView is SessionPracticeView);
        TapSlide(page, "forward");
        Until(() => vm.PageTitle == CoolDown && carousel.CurrentView is SessionCoolDownView);
        // Forward wraps to the warm-up, and on to the practice.
        TapSlide(page, "forward");
        Until(() => vm.PageTitle == WarmUp);
        TapSlide(page, "forward");
        Until(() => vm.PageTitle == "Passing triangles" && carousel.CurrentView is SessionPracticeView);
        TapSlide(page, "forward");
        Until(() => carousel.CurrentView is SessionCoolDownView);
        app.Tap(app.Find<Button>(page, b => b.Text == EndSession));
        app.WaitForPage<SessionsLandingPage>();
        // Ending the session resets the current session ID to 0 and returns to the landing page.
        Assert.Equal(0, app.Ui(() => AppSettings.CurrentSessionID));
    }

    [Fact]
    public void Attendance()
    {
        var (_, vm) = Deliver();
        Attend("Sam Lee", "Mia Patel");
        Toasted(Saved);
        var present = Call($"api/sessions/{app.Ui(() => vm.DeliveredSession.ID)}/attendance").Select(p => (string)p["FirstName"]);
        // Sorted, because the order in which the API lists attendance is not checked.
        Assert.Equal(new[] { "Mia", "Sam" }, present.OrderBy(n => n));
    }

    [Fact]
    public void Incident()
    {
        var (page, _) = Deliver();
        Attend("Sam Lee");
        Toolbar(page);
        TapItem(app.WaitForPage<SelectPlayerPage>(), "Players", o => Named(o, "Sam Lee"));
        var incident = app.WaitForPage<SessionIncidentPage>();
        // The incident page shows the chosen player's seeded details.
        Shows(incident, "Peanuts");
        TapTo(incident, "SelectIncidentTypePage");
        TapItem(app.WaitForPage<SelectIncidentTypePage>(), "IncidentTypes", o => Named(o, "Injury"));
        app.WaitForPage<SessionIncidentPage>();
        Shows(incident, "Injury");
        app.Ui(() => app.Find<Editor>(incident).Text = "Twisted ankle");
        Press(incident, c => c.SubmitCommand);
        Toasted(Reported);
        app.WaitForPage<SessionDeliveryPage>();
    }

    [Fact]
    public void AwardFromCoolDown()
    {
        var (page, vm) = Deliver();
        Attend("Sam Lee");
        // Three slides are warm-up, one practice and cool-down; back from the warm-up wraps round
        // to the cool-down, which holds the award button.
        Until(() => vm.PreparedSessions.Count == 3);
        TapSlide(page, "back");
        app.Tap(app.Find<Button>(page, b => b.Text == "Award Player(s)"));
        TapItem(app.WaitForPage<SelectPlayerPage>(), "Players", o => Named(o, "Sam Lee"));
        var award = app.WaitForPage<AwardSelectorPage>();
        Shows(award, "Sam Lee");
        TapItem(award, "Awards", o => ((AwardDTO)o).ID == 2);
        var reason = Unique("Fastest in the sprints");
        app.Ui(() => app.Find<Editor>(award).Text = reason);
        app.Tap(app.Find<Button>(award, b => b.Text == "Save"));
        // The first Saved came from attendance, so the award makes the second.
        Toasted(Saved, 2);
        app.WaitForPage<SessionDeliveryPage>();
        // The award is found by its unique reason, so awards left by earlier runs don't match.
        var got = Call("api/players/00000000-0000-4000-8000-000000000004/awards/0").Single(a => (string)a["CoachComment"] == reason);
        Assert.Equal((2, 1), ((int)got["AwardID"], (int)got["SquadID"]));
    }

    [Fact]
    public void KeyCoachingPoints()
    {
        TapItem(Sessions(), "DeliveredSessions", o => ((DeliveredSessionDTO)o).ID == 1);
        var page = app.WaitForPage<KeyCoachingPointPage>();
        var carousel = app.Find<PanCardView.CarouselView>(page);
        // Delivered session 1 has two key coaching points in its carousel.
        Until(() => carousel.ItemsSource.Cast<SessionKeyCoachingPointDTO>().Count() == 2);
        Shows(page, Points);

        TapItem(Sessions("player.sam", "PlayerSam1!"), "PlayerSessions", o => ((DeliveredSessionDTO)o).ID == 1);
        // The player opening the same session sees the same two points.
        Until(() => PageLog.Current is KeyCoachingPointPage p && ((KeyCoachingPointPageViewModel)p.BindingContext).KeyCoachingPoints.Count == 2);
    }

    [Fact]
    public void HarmlessMistakes_BlankNameAndNoSquadOrLocation()
    {
        TapTo(Sessions(), "PreparedSessionDetailPage");
        var page = app.WaitForPage<PreparedSessionDetailPage>();
        app.Ui(() => { var e = AppHost.Views(page).OfType<Editor>().ToList(); e[0].Text = "Jog"; e[1].Text = "Stretch"; });
        // A name of only spaces counts as blank.
        app.Type(app.Find<Entry>(page), "   ");
        Toolbar(page);
        Toasted("Data Missing");
        // ID 0 means nothing was saved.
        Assert.Equal(0, app.Ui(() => ((Detail)page.BindingContext).PreparedSession.ID));

        Press(OpenPrepared(Sessions(), "Passing fundamentals"), c => c.DeliverCommand);
        var options = app.WaitForPage<SessionDeliveryOptionsPage>();
        var before = Call("api/sessions/delivered").Count();
        // Delivering with no squad or location must stay on the options page and create no
        // delivered session.
        Press(options, c => c.DeliverCommand);
        Toasted("Missing Fields needs to be filled");
        Assert.IsType<SessionDeliveryOptionsPage>(app.Ui(() => PageLog.Current));
        Assert.Equal(before, Call("api/sessions/delivered").Count());
    }
}
