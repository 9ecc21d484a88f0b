/*
 * Drives the running app end to end as a signed-in coach through a squad's testing pages. Results
 * are checked both on screen and through the server API with the session's access token.
 * OpenFromSquad is the shared entry: it opens the squad list, expands one squad and taps the
 * action whose command parameter names the wanted page. New histories get a random suffix so
 * repeated runs against the same server data don't collide. A save is confirmed by clearing the
 * toast list first and then waiting for the Saved toast.
 */
using System;
using System.Collections;
using System.Linq;
using Acr.UserDialogs;
using Android.Host;
using FenbeTo.DTO.Core;
using FenbeTo.DTO.Shared;
using FenbeTo.Mobile.Controls;
using FenbeTo.Mobile.ViewModels;
using FenbeTo.Mobile.Views.More;
using FenbeTo.Mobile.Views.Popups;
using FenbeTo.Mobile.Views.Testing;
using Rg.Plugins.Popup.Services;
using Syncfusion.ListView.XForms;
using Xamarin.Forms;
using Xunit;

namespace FenbeTo.Tests
{
    [Collection("app")]
    public class TestingJobTests
    {
        readonly AppHost app;

        public TestingJobTests(AppHost app) => this.app = app;

        // Signs in as coach.anna, opens More > Squads, expands U12 Lions and taps the named action.
        T OpenFromSquad<T>(string action) where T : Page
        {
            // SignIn returns the tab container. The More tab is chosen by finding the navigation
            // page rooted at MoreLandingPage, not by tab position.
            var tabs = app.SignIn("coach.anna", "CoachAnna1!");
            app.Ui(() => tabs.CurrentPage = tabs.Children.OfType<NavigationPage>().First(n => n.RootPage is MoreLandingPage));
            var more = app.WaitForPage<MoreLandingPage>();
            // The label has no tap recognizer of its own; its parent view carries it, which is why
            // the parent is tapped.
            Tap(app.Find<Label>(more, l => l.Text == "Squads").Parent as View);
            var squads = app.WaitForPage<SquadListPage>();
            var list = app.Find<SfListView>(squads);
            object lions = null;
            // The list fills asynchronously, so the poll assigns the match into lions and the wait
            // and the lookup happen in one step.
            Assert.True(app.WaitUntil(() => (lions = Items(list).OfType<SquadDTO>().FirstOrDefault(s => s.Name == "U12 Lions")) != null));
            // Tapping the squad expands it, which brings its action views into the tree searched
            // next.
            app.Ui(() => list.RaiseItemTapped(lions));
            // The action view is the one whose TapGestureRecognizer has a CommandParameter equal
            // to the action string. For example, "PhysicalTestingHistory" opens the physical test
            // histories.
            Tap(app.Ui(() => AppHost.Views(squads).OfType<View>().First(v => v.GestureRecognizers.OfType<TapGestureRecognizer>().Any(g => Equals(g.CommandParameter, action)))));
            return app.WaitForPage<T>();
        }

        /// <summary>
        /// ItemsSource is null until the list is bound. The empty array lets the polling queries
        /// find nothing instead of throwing.
        /// </summary>
        static IEnumerable Items(SfListView list) => list.ItemsSource ?? new object[0];

        void Tap(View view) => app.Ui(() =>
        {
            // Only the first tap recognizer is used, and its command is run directly with its own
            // parameter. A view without one makes First throw.
            var g = view.GestureRecognizers.OfType<TapGestureRecognizer>().First();
            g.Command.Execute(g.CommandParameter);
        });

        // Taps Add, types the name into the popup and taps Save; returns to the history page.
        void AddHistory(Page page, string name)
        {
            // Activate runs the toolbar item as a user tap would.
            app.Ui(() => ((IMenuItemController)page.ToolbarItems.First(t => t.Text == "Add")).Activate());
            AddNamePopup popup = null;
            // LastOrDefault takes the top-most popup of that type.
            Assert.True(app.WaitUntil(() => (popup = PopupNavigation.Instance.PopupStack.OfType<AddNamePopup>().LastOrDefault()) != null), "AddNamePopup did not show");
            app.Ui(() => app.Find<CustomEditor>(popup).Text = name);
            app.Tap(app.Find<Button>(popup));
            // The wait needs the whole popup stack to be empty, so any other open popup also keeps
            // it from passing.
            Assert.True(app.WaitUntil(() => !PopupNavigation.Instance.PopupStack.Any()), "AddNamePopup did not close");
        }

        // Opens a new physical test history of U12 Lions (created through the app) and waits for its rows.
        (PhysicalTestAssessment page, PhysicalTestingHistoryDTO history) OpenNewAssessment()
        {
            var histories = OpenFromSquad<PhysicalTestingHistory>("PhysicalTestingHistory");
            // Six hex characters of a new Guid make the history name unique across runs.
            var name = "Run " + Guid.NewGuid().ToString("N").Substring(0, 6);
            var list = app.Find<SfListView>(histories);
            // Waiting for the seeded history shows the list's first load has finished before a new
            // history is added.
            Assert.True(app.WaitUntil(() => Items(list).OfType<PhysicalTestingHistoryDTO>().Any(h => h.Name == "Autumn fitness")));
            AddHistory(histories, name);
            PhysicalTestingHistoryDTO history = null;
            Assert.True(app.WaitUntil(() => (history = Items(list).OfType<PhysicalTestingHistoryDTO>().FirstOrDefault(h => h.Name == name)) != null));
            app.Ui(() => list.RaiseItemTapped(history));
            var page = app.WaitForPage<PhysicalTestAssessment>();
            // The page counts as ready once three player rows are listed and the first category
            // has been selected.
            Assert.True(app.WaitUntil(() => Rows(page).Count() == 3 && Vm(page).TestCategory?.Name == "30 m sprint (s)"), "the squad's players did not show");
            return (page, history);
        }

        /// <summary>
        /// The cast throws if the page is bound to any other view model.
        /// </summary>
        static PhysicalTestAssessmentViewModel Vm(Page page) => (PhysicalTestAssessmentViewModel)page.BindingContext;

        /// <summary>
        /// The rows are copied into an array on the UI thread, so later LINQ reads a snapshot
        /// rather than the live collection.
        /// </summary>
        PhysicalTestAssessmentDTO[] Rows(Page page) => app.Ui(() => Vm(page).PhysicalTestAssessments.ToArray());

        /// <summary>
        /// Rows are matched by name prefix. First throws if no row starts with the given text.
        /// </summary>
        PhysicalTestAssessmentDTO Row(Page page, string name) => Rows(page).First(r => r.Name.StartsWith(name));

        /// <summary>
        /// BindingContext is typed object, so == compares references and matches only the entry
        /// bound to this exact row.
        /// </summary>
        Entry ResultEntry(Page page, PhysicalTestAssessmentDTO row) => app.Find<Entry>(page, e => e.BindingContext == row);

        void PickRun(Page page, string run)
        {
            app.Ui(() => ((IMenuItemController)page.ToolbarItems.First(t => t.Text == "Run")).Activate());
            ResultSelectorPopup popup = null;
            Assert.True(app.WaitUntil(() => (popup = PopupNavigation.Instance.PopupStack.OfType<ResultSelectorPopup>().LastOrDefault()) != null), "ResultSelectorPopup did not show");
            // The run option is found by a CommandParameter equal to the run string.
            Tap(app.Ui(() => AppHost.Views(popup).OfType<View>().First(v => v.GestureRecognizers.OfType<TapGestureRecognizer>().Any(g => Equals(g.CommandParameter, run)))));
            // The wait also needs ResultID to equal the parsed run, for example "2" gives 2, so
            // callers must pass numeric strings.
            Assert.True(app.WaitUntil(() => !PopupNavigation.Instance.PopupStack.Any() && Vm(page).ResultID == int.Parse(run)));
        }

        /// <summary>
        /// The token is read on the UI thread from the app's settings, so the API checks use the
        /// same session as the UI.
        /// </summary>
        string Token() => app.Ui(() => FenbeTo.Mobile.Helpers.Settings.AccessToken);

        [Fact]
        public void PhysicalTestHistories_ListAndCreate()
        {
            var page = OpenFromSquad<PhysicalTestingHistory>("PhysicalTestingHistory");
            var list = app.Find<SfListView>(page);
            Assert.True(app.WaitUntil(() => Items(list).OfType<PhysicalTestingHistoryDTO>().Any(h => h.Name == "Autumn fitness")));
            var name = "Fitness " + Guid.NewGuid().ToString("N").Substring(0, 6);
            AddHistory(page, name);
            Assert.True(app.WaitUntil(() => Items(list).OfType<PhysicalTestingHistoryDTO>().Any(h => h.Name == name)), "the new history is not listed");
            // The API path uses squad 1, and the new name must be among the histories it returns.
            Assert.Contains(app.Get("api/squads/1/physicaltest", Token()), h => (string)h["Name"] == name);
        }

        [Fact]
        public void PhysicalTestAssessment_StopwatchAndResultsAreSavedAndShownAgain()
        {
            var (page, history) = OpenNewAssessment();
            // The page holds more than one SfListView, so the one bound to the assessments
            // collection is picked.
            var list = app.Find<SfListView>(page, l => l.ItemsSource == Vm(page).PhysicalTestAssessments);
            // Run 2 is chosen before timing; the stored results are read back later from a path
            // ending in that run number.
            PickRun(page, "2");
            var sam = Row(page, "Sam");
            // The first tap on a row starts its stopwatch; the second tap at the next step stops
            // it.
            app.Ui(() => list.RaiseItemTapped(sam));
            Assert.True(app.WaitUntil(() => sam.IsRunning && sam.TimeTaken > TimeSpan.FromSeconds(1.1)), "the stopwatch did not run");
            app.Ui(() => list.RaiseItemTapped(sam));
            Assert.False(sam.IsRunning);
            // More than 1.1 s of timing must produce a Result between 0.01 and 0.05. The exact
            // value is kept for the server comparison.
            Assert.InRange(app.Ui(() => sam.Result), 0.01, 0.05);
            var samResult = app.Ui(() => sam.Result);
            app.Type(ResultEntry(page, Row(page, "Mia")), "6.25");
            // Clearing the toasts first means only a toast from this save can satisfy the wait.
            UserDialogs.Toasts.Clear();
            app.Tap(app.Find<Button>(page));
            Assert.True(app.WaitUntil(() => UserDialogs.Toasts.Contains(Mobile.Resources.AppResources.Saved)), "no Saved toast");

            var stored = app.Get($"api/physicaltesting/{history.ID}/1/2", Token());
            // The stored value must equal the displayed Result exactly, with no tolerance.
            Assert.Equal(samResult, (double)stored.First(r => (string)r["PlayerID"] == sam.ID)["Result"]);
            Assert.Equal(6.25, (double)stored.First(r => (string)r["PlayerID"] == Row(page, "Mia").ID)["Result"]);

            PickRun(page, "1");
            // Run 1 has nothing saved for this new history, so every row drops to 0. Switching
            // back must reload 6.25 from the server into the entry.
            Assert.True(app.WaitUntil(() => Rows(page).All(r => r.Result == 0)));
            PickRun(page, "2");
            Assert.True(app.WaitUntil(() => app.Ui(() => ResultEntry(page, Row(page, "Mia")).Text) == "6.25"), "the saved result is not shown again");
        }

        [Fact]
        public void PlayerAppraisal_CommentsAreSavedAndShownAgain()
        {
            var (page, history) = OpenNewAssessment();
            var leo = Row(page, "Leo");
            // Tapping the player's image opens the appraisal page for that row.
            Tap(app.Find<FFImageLoading.Forms.CachedImage>(page, i => i.BindingContext == leo));
            var appraisal = app.WaitForPage<PlayerAppraisalPage>();
            Assert.True(app.WaitUntil(() => appraisal.Title == leo.Name && ((PlayerAppraisalPageViewModel)appraisal.BindingContext).PlayerTest.PlayerID == leo.ID), "the appraisal did not load");
            var text = "Quick turns " + history.ID;
            // The editor is told apart from others on the page by its placeholder.
            app.Ui(() => app.Find<CustomEditor>(appraisal, e => e.Placeholder == "Coach Performance").Text = text);
            UserDialogs.Toasts.Clear();
            app.Tap(app.Find<Button>(appraisal));
            Assert.True(app.WaitUntil(() => UserDialogs.Toasts.Contains(Mobile.Resources.AppResources.Saved)), "no Saved toast");
            Assert.Equal(text, (string)app.Get($"api/players/{leo.ID}/appraisal/{history.ID}", Token())["CoachPerformance"]);

            app.Ui(() => appraisal.Navigation.PopAsync());
            app.WaitForPage<PhysicalTestAssessment>();
            Tap(app.Find<FFImageLoading.Forms.CachedImage>(page, i => i.BindingContext == leo));
            // The predicate waits for a new page instance, so the text checked next has to be
            // loaded again rather than left over on the old page.
            appraisal = app.WaitForPage<PlayerAppraisalPage>(p => p != appraisal);
            Assert.True(app.WaitUntil(() => app.Ui(() => app.Find<CustomEditor>(appraisal, e => e.Placeholder == "Coach Performance").Text) == text));
        }

        [Fact]
        public void ProfileHistories_ListAndCreate()
        {
            var page = OpenFromSquad<ProfileHistory>("ProfileHistory");
            var list = app.Find<SfListView>(page);
            Assert.True(app.WaitUntil(() => Items(list).OfType<GamificationHistoryDTO>().Any(h => h.Name == "Winter review")));
            var name = "Review " + Guid.NewGuid().ToString("N").Substring(0, 6);
            AddHistory(page, name);
            Assert.True(app.WaitUntil(() => Items(list).OfType<GamificationHistoryDTO>().Any(h => h.Name == name)), "the new history is not listed");
            Assert.Contains(app.Get("api/squads/1/playerprofile", Token()), h => (string)h["Name"] == name);
        }

        [Fact]
        public void ProfileAssessment_ScoresAreSavedAndShownAgain()
        {
            var histories = OpenFromSquad<ProfileHistory>("ProfileHistory");
            var name = "Scores " + Guid.NewGuid().ToString("N").Substring(0, 6);
            var list = app.Find<SfListView>(histories);
            Assert.True(app.WaitUntil(() => Items(list).OfType<GamificationHistoryDTO>().Any(h => h.Name == "Winter review")));
            AddHistory(histories, name);
            GamificationHistoryDTO history = null;
            Assert.True(app.WaitUntil(() => (history = Items(list).OfType<GamificationHistoryDTO>().FirstOrDefault(h => h.Name == name)) != null));
            app.Ui(() => list.RaiseItemTapped(history));
            var page = app.WaitForPage<ProfileAssessment>();
            var vm = (ProfileAssessmentViewModel)page.BindingContext;
            var players = app.Find<SfListView>(page, l => l.ItemsSource == vm.Players);
            ApplicationUserDTO mia = null, sam = null;
            // Both players are captured once the list loads: one receives the score, and the other
            // shows that values don't carry across players.
            Assert.True(app.WaitUntil(() => (mia = vm.Players.FirstOrDefault(p => p.FirstName == "Mia")) != null && (sam = vm.Players.FirstOrDefault(p => p.FirstName == "Sam")) != null));
            app.Ui(() => players.RaiseItemTapped(mia));
            // Tapping a player loads eight attributes to score.
            Assert.True(app.WaitUntil(() => vm.ProfileTestAssessments.Count == 8), "the attributes to score did not show");
            // The entry is looked up again on each call because the rows are rebuilt when the
            // player changes. It can be null meanwhile, hence the ?. at the later checks.
            Entry Passing() => app.Ui(() => AppHost.Views(page).OfType<Entry>().FirstOrDefault(e => (e.BindingContext as ProfileTestAssessmentDTO)?.Name == "Passing"));
            app.Type(Passing(), "7");
            UserDialogs.Toasts.Clear();
            app.Tap(app.Find<Button>(page, b => b.Text == "Save"));
            Assert.True(app.WaitUntil(() => UserDialogs.Toasts.Contains(Mobile.Resources.AppResources.Saved)), "no Saved toast");
            // The server row with GamificationSubCategoryID 1 is the one checked for the score 7.
            Assert.Equal(7, (int)app.Get($"api/profiletesting/{history.ID}/{mia.Id}", Token()).First(r => (int)r["GamificationSubCategoryID"] == 1)["Score"]);

            app.Ui(() => players.RaiseItemTapped(sam));
            // The other player must show 0 before the first player is reopened and expected to
            // show 7 again.
            Assert.True(app.WaitUntil(() => vm.ProfileTestAssessments.Count == 8 && Passing()?.Text == "0"));
            app.Ui(() => players.RaiseItemTapped(mia));
            Assert.True(app.WaitUntil(() => Passing()?.Text == "7"), "the saved score is not shown again");
        }

        [Fact]
        public void QuestionnaireHistories_ListAndCreate()
        {
            var page = OpenFromSquad<QuestionnaireHistory>("QuestionnaireHistory");
            var list = app.Find<SfListView>(page);
            Assert.True(app.WaitUntil(() => Items(list).OfType<QuestionnaireHistoryDTO>().Any(h => h.Name == "Wellbeing check")));
            var name = "Mood " + Guid.NewGuid().ToString("N").Substring(0, 6);
            AddHistory(page, name);
            Assert.True(app.WaitUntil(() => Items(list).OfType<QuestionnaireHistoryDTO>().Any(h => h.Name == name)), "the new history is not listed");
            Assert.Contains(app.Get("api/squads/1/questionnaire", Token()), h => (string)h["Name"] == name);
        }

        [Fact]
        public void HarmlessMistakes_NonNumericResultAndBlankHistoryName()
        {
            var (page, history) = OpenNewAssessment();
            var sam = Row(page, "Sam");
            // Text that is not a number leaves Result at 0. The save still succeeds and stores 0
            // under the default run, the last path segment 1.
            app.Type(ResultEntry(page, sam), "fast");
            Assert.Equal(0, app.Ui(() => sam.Result));
            UserDialogs.Toasts.Clear();
            app.Tap(app.Find<Button>(page));
            Assert.True(app.WaitUntil(() => UserDialogs.Toasts.Contains(Mobile.Resources.AppResources.Saved)));
            Assert.Equal(0, (double)app.Get($"api/physicaltesting/{history.ID}/1/1", Token()).First(r => (string)r["PlayerID"] == sam.ID)["Result"]);

            app.Ui(() => page.Navigation.PopAsync());
            var histories = app.WaitForPage<PhysicalTestingHistory>();
            var list = app.Find<SfListView>(histories);
            // The shown and stored counts are taken before adding a name made only of spaces.
            int shown = app.Ui(() => Items(list).Cast<object>().Count()), stored = app.Get("api/squads/1/physicaltest", Token()).Count();
            AddHistory(histories, "   ");
            // A fixed pause stands in for a wait, since nothing is expected to change; both counts
            // must stay the same.
            System.Threading.Thread.Sleep(500);
            Assert.Equal(shown, app.Ui(() => Items(list).Cast<object>().Count()));
            Assert.Equal(stored, app.Get("api/squads/1/physicaltest", Token()).Count());
        }
    }
}
