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
            var tabs = app.SignIn("coach.anna", "CoachAnna1!");
            app.Ui(() => tabs.CurrentPage = tabs.Children.OfType<NavigationPage>().First(n => n.RootPage is MoreLandingPage));
            var more = app.WaitForPage<MoreLandingPage>();
            Tap(app.Find<Label>(more, l => l.Text == "Squads").Parent as View);
            var squads = app.WaitForPage<SquadListPage>();
            var list = app.Find<SfListView>(squads);
            object lions = null;
            Assert.True(app.WaitUntil(() => (lions = Items(list).OfType<SquadDTO>().FirstOrDefault(s => s.Name == "U12 Lions")) != null));
            app.Ui(() => list.RaiseItemTapped(lions));
            Tap(app.Ui(() => AppHost.Views(squads).OfType<View>().First(v => v.GestureRecognizers.OfType<TapGestureRecognizer>().Any(g => Equals(g.CommandParameter, action)))));
            return app.WaitForPage<T>();
        }

        static IEnumerable Items(SfListView list) => list.ItemsSource ?? new object[0];

        void Tap(View view) => app.Ui(() =>
        {
            var g = view.GestureRecognizers.OfType<TapGestureRecognizer>().First();
            g.Command.Execute(g.CommandParameter);
        });

        // Taps Add, types the name into the popup and taps Save; returns to the history page.
        void AddHistory(Page page, string name)
        {
            app.Ui(() => ((IMenuItemController)page.ToolbarItems.First(t => t.Text == "Add")).Activate());
            AddNamePopup popup = null;
            Assert.True(app.WaitUntil(() => (popup = PopupNavigation.Instance.PopupStack.OfType<AddNamePopup>().LastOrDefault()) != null), "AddNamePopup did not show");
            app.Ui(() => app.Find<CustomEditor>(popup).Text = name);
            app.Tap(app.Find<Button>(popup));
            Assert.True(app.WaitUntil(() => !PopupNavigation.Instance.PopupStack.Any()), "AddNamePopup did not close");
        }

        string Token() => app.Ui(() => FenbeTo.Mobile.Helpers.Settings.AccessToken);

        [Fact]
        public void T1_PhysicalTestHistories_ListAndCreate()
        {
            var page = OpenFromSquad<PhysicalTestingHistory>("PhysicalTestingHistory");
            var list = app.Find<SfListView>(page);
            Assert.True(app.WaitUntil(() => Items(list).OfType<PhysicalTestingHistoryDTO>().Any(h => h.Name == "Autumn fitness")));
            var name = "Fitness " + Guid.NewGuid().ToString("N").Substring(0, 6);
            AddHistory(page, name);
            Assert.True(app.WaitUntil(() => Items(list).OfType<PhysicalTestingHistoryDTO>().Any(h => h.Name == name)), "the new history is not listed");
            Assert.Contains(app.Get("api/squads/1/physicaltest", Token()), h => (string)h["Name"] == name);
        }
    }
}
