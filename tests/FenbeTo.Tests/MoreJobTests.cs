using System;
using System.Collections;
using System.Linq;
using Acr.UserDialogs;
using Android.Host;
using FenbeTo.DTO.Shared;
using FenbeTo.Mobile.ViewModels;
using FenbeTo.Mobile.Views.Common;
using FenbeTo.Mobile.Views.More;
using Syncfusion.ListView.XForms;
using Xamarin.Forms;
using Xunit;

namespace FenbeTo.Tests
{
    [Collection("app")]
    public class MoreJobTests
    {
        readonly AppHost app;

        public MoreJobTests(AppHost app) => this.app = app;

        // Signs in and opens the More tab.
        MoreLandingPage More(string user, string password)
        {
            var tabs = app.SignIn(user, password);
            var tab = app.Ui(() => tabs.Children.First(c => c.Title == "More"));
            app.Ui(() => tabs.CurrentPage = tab);
            return app.Ui(() => (MoreLandingPage)((NavigationPage)tab).RootPage);
        }

        // Taps the views the gesture sits on, as a finger would.
        void TapOn(View view) => app.Ui(() => { var g = view.GestureRecognizers.OfType<TapGestureRecognizer>().First(); g.Command.Execute(g.CommandParameter); });

        // The menu row (or link) that shows the text.
        View Row(Page page, string text) => app.Find<View>(page, v => v.GestureRecognizers.OfType<TapGestureRecognizer>().Any()
            && (v is Label l && l.Text == text || v is Layout<View> g && g.Children.OfType<Label>().Any(x => x.Text == text)));

        T Open<T>(Page page, string text) where T : Page
        {
            TapOn(Row(page, text));
            return app.WaitForPage<T>();
        }

        // The list bound to the named collection, once it shows an item matching the test.
        SfListView List(Page page, string source, Func<object, bool> match)
        {
            SfListView list = null;
            Assert.True(app.WaitUntil(() => (list = AppHost.Views(page).OfType<SfListView>().FirstOrDefault(l => l.IsSet(SfListView.ItemsSourceProperty)
                && l.BindingContext?.GetType().GetProperty(source)?.GetValue(l.BindingContext) == l.ItemsSource)) != null
                && list.ItemsSource.Cast<object>().Any(match)), $"{source} shows no such item");
            return list;
        }

        void Toasted(string text) => Assert.True(app.WaitUntil(() => UserDialogs.Toasts.Contains(text)), $"no toast {text}: {string.Join(", ", UserDialogs.Toasts)}");

        [Fact]
        public void O1_MoreMenuByRole_DigitalId_TermsPrivacy_Settings()
        {
            var more = More("director", "Director1!");
            bool Shown(string text) => app.Ui(() => Row(more, text).IsVisible);
            Assert.True(Shown("Locations") && Shown("Squads") && Shown("Invoices") && Shown("Settings") && Shown("Contact Us"));
            Assert.False(Shown("Payments") || Shown("Parents") || Shown("Players"));
            var vm = app.Ui(() => (MoreLandingPageViewModel)more.BindingContext);
            Assert.NotEmpty(vm.UniqueReference);
            Assert.NotNull(app.Ui(() => app.Find<FFImageLoading.Forms.CachedImage>(more, i => i.Source is StreamImageSource)));

            TapOn(Row(more, "Terms & Conditions"));
            Assert.StartsWith("http", Xamarin.Essentials.Browser.LastOpened);
            var terms = Xamarin.Essentials.Browser.LastOpened;
            TapOn(Row(more, "Privacy Policy"));
            Assert.NotEqual(terms, Xamarin.Essentials.Browser.LastOpened);

            var settings = Open<MoreSettingsPage>(more, "Settings");
            Open<FenbeTo.Mobile.Views.Accounts.ChangeEmailPage>(settings, "Change email");

            more = More("player.mia", "PlayerMia1!");
            Assert.True(Shown("Payments") && Shown("Parents"));
            Assert.False(Shown("Locations") || Shown("Players"));
        }

        [Fact]
        public void O9_ContactUs_StoresATicket()
        {
            var support = Open<SupportPage>(More("player.leo", "PlayerLeo1!"), "Contact Us");
            var subject = "Kit size " + Guid.NewGuid().ToString("N").Substring(0, 6);
            app.Type(app.Find<Entry>(support), subject);
            app.Ui(() => app.Find<Editor>(support).Text = "My shirt is too small.");
            app.Tap(app.Find<Button>(support));
            Assert.True(app.WaitUntil(() => Dialogs.Shown.Any(d => d.Message == Mobile.Resources.AppResources.Sent || d.Title == Mobile.Resources.AppResources.Sent)));
            Assert.Contains(app.Get("test/support"), t => (string)t["Subject"] == subject);
        }
    }
}
