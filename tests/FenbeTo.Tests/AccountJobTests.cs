/*
 * End-to-end xUnit tests that drive the running app screen by screen through the shared AppHost.
 * Each test checks what the user would see (pages, popups, labels, toasts, dialogs) and then
 * checks the server's side through HTTP calls, tokens and one SignalR connection. The private
 * helpers build on each other: Restart gives a fresh LoginPage, OpenSignupForm walks from there to
 * a role's form, and FillAddress and SubmitAndExpectSuccess complete a sign-up. Settings, the
 * popup stack and the static toast and dialog lists outlive a single test, so tests clear or count
 * them before they assert. Sign-ups use unique user names so that runs against the same server
 * don't collide.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading;
using Acr.UserDialogs;
using Android.Host;
using FenbeTo.Mobile.Controls;
using FenbeTo.Mobile.Helpers;
using FenbeTo.Mobile.Resources;
using FenbeTo.Mobile.ViewModels;
using FenbeTo.Mobile.Views.Accounts;
using FenbeTo.Mobile.Views.More;
using Microsoft.AspNetCore.SignalR.Client;
using Newtonsoft.Json.Linq;
using Prism;
using Prism.Ioc;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xunit;

namespace FenbeTo.Tests
{
    /// <summary>
    /// xUnit runs classes of one collection one after another, not in parallel, and the AppHost the
    /// constructor takes is that collection's shared fixture. This matters because every test
    /// drives the same app and the same static state.
    /// </summary>
    [Collection("app")]
    public class AccountJobTests
    {
        readonly AppHost app;

        public AccountJobTests(AppHost app) => this.app = app;

        /// <summary>
        /// "N" formats the GUID as 32 hex digits with no hyphens, and eight of them are kept. For
        /// example, stem "p" with a GUID starting 3f2a9c1b gives "p3f2a9c1b".
        /// </summary>
        static string Unique(string stem) => stem + Guid.NewGuid().ToString("N").Substring(0, 8);

        /// <summary>
        /// Resolved from the running app's Prism container on every read, not held by the test, so
        /// each check sees whatever instance the container gives out at that moment.
        /// </summary>
        static ChatViewModel Chat => (ChatViewModel)PrismApplicationBase.Current.Container.Resolve(typeof(ChatViewModel));

        /// <summary>
        /// The tab is found by its localized title, and First throws if no tab has it. CurrentPage
        /// is switched on the UI thread, then the helper waits for the More landing page.
        /// </summary>
        Page OpenMore(TabbedPage tabs)
        {
            var more = app.Ui(() => tabs.Children.First(c => c.Title == AppResources.More));
            app.Ui(() => tabs.CurrentPage = more);
            return app.WaitForPage<MoreLandingPage>();
        }

        /// <summary>
        /// Runs the first TapGestureRecognizer's Command with its CommandParameter, as a tap would.
        /// This raises no Tapped event, so a view wired only through that event would not react. If
        /// no view matches or the view has no recognizer, First throws and the test fails.
        /// </summary>
        void TapGesture(Page page, Func<View, bool> match) => app.Ui(() =>
        {
            var g = AppHost.Views(page).OfType<View>().First(match).GestureRecognizers.OfType<TapGestureRecognizer>().First();
            g.Command.Execute(g.CommandParameter);
        });

        /// <summary>
        /// Requiring a gesture recognizer skips containers that only hold the label, so
        /// First(match) in TapGesture lands on the tappable view. The label text must match
        /// exactly.
        /// </summary>
        static bool HasLabel(View v, string text) => v.GestureRecognizers.Count > 0 && AppHost.Views(v).OfType<Label>().Any(l => l.Text == text);

        /// <summary>
        /// Sets the control's EntryValue directly rather than typing into it. Fields are identified
        /// by the placeholder text exactly as the form shows it.
        /// </summary>
        void Fill(Page form, string placeholder, string value) =>
            app.Ui(() => app.Find<AccountInput>(form, e => e.Placeholder == placeholder).EntryValue = value);

        /// <summary>
        /// Null when no toast has been shown yet.
        /// </summary>
        string LastToast() => UserDialogs.Toasts.LastOrDefault();

        // What the user sees: the last popup, else the page.
        Page Top() => app.Ui(() => (Page)PopupNavigation.Instance.PopupStack.LastOrDefault() ?? PageLog.Current);

        /// <summary>
        /// The page is captured inside the wait, so the page returned is the one that was on top
        /// when the wait succeeded. On timeout, the message names the page that was on top instead.
        /// </summary>
        T Shown<T>() where T : Page
        {
            T page = null;
            Assert.True(app.WaitUntil(() => (page = Top() as T) != null), $"{typeof(T).Name} did not show; the screen shows {Top()?.GetType().Name}");
            return page;
        }

        // A new install: no popup of an earlier run stays over it.
        Page Restart()
        {
            // Popups are not pages of the navigation stack, so one left by an earlier test would
            // sit above the new LoginPage, and Top() would report it.
            app.Ui(() => PopupNavigation.Instance.PopAllAsync(false));
            app.Reset();
            return app.Launch();
        }

        // From LoginPage through Sign up, a role, academy code 1 and Yes, to the role's form.
        T OpenSignupForm<T>(string role) where T : Page
        {
            // The role is picked by the label in its Frame. Code "RYA-1" must lead to the academy
            // named on the next page before Yes is tapped.
            var login = Restart();
            app.Tap(app.Find<Button>(login, b => b.Text == "Sign up"));
            var roles = Shown<SignupRolePage>();
            TapGesture(roles, v => v is Frame && HasLabel(v, role));
            var code = Shown<SignupCodePage>();
            app.Type(app.Find<Entry>(code), "RYA-1");
            TapGesture(code, v => v is Frame && HasLabel(v, AppResources.Enter));
            var academy = Shown<SignupAcademyPage>();
            Assert.NotNull(app.Find<Label>(academy, l => l.Text == "Riverside Youth Academy"));
            TapGesture(academy, v => v is Frame && HasLabel(v, AppResources.Yes));
            return Shown<T>();
        }

        void FillAddress(Page form, string user)
        {
            foreach (var (field, value) in new[] { ("First Name", "Test"), ("Last Name", user), ("Contact Number", "07700 900123"), ("Email Address", user + "@example.com"),
                ("First Line Address", "1 High Street"), ("City / Town", "Exampleton"), ("Post Code / Zip Code", "EX1 1AA"), ("Username", user) })
                Fill(form, field, value);
        }

        void SubmitAndExpectSuccess(Page form)
        {
            // Cleared first, so a "Registration Successful" dialog from an earlier test can't
            // satisfy the wait below.
            Dialogs.Clear();
            app.Tap(app.Find<Button>(form, b => b.Text == "Next"));
            Shown<LoginPage>();
            Assert.True(app.WaitUntil(() => Dialogs.Shown.Any(d => d.Message == "Registration Successful")));
        }

        [Fact]
        public void SignIn_ReachesTheTabs_RegistersPushAndConnectsChat()
        {
            var tabs = app.SignIn("coach.anna", "CoachAnna1!");
            Assert.IsType<FenbeTo.Mobile.Views.MainTabbedPage>(tabs);
            // Chat connection and push registration both finish after sign-in returns, so the test
            // waits for both.
            Assert.True(app.WaitUntil(() => Chat.ServerConnected && !string.IsNullOrEmpty(Settings.PushRegistrationID)));
            // The server has the device's handle bound to the user (seen by another coach).
            var ben = app.Token("coach.ben", "CoachBen1!");
            // A second coach's token is used to read the coach list. The (bool?) cast gives null
            // while pushEnabled is absent, so the wait keeps polling instead of throwing. First
            // still throws if coach.anna is not listed.
            Assert.True(app.WaitUntil(() => (bool?)app.Get("api/coaches", ben).First(c => (string)c["UserName"] == "coach.anna")["pushEnabled"] == true));
        }

        [Fact]
        public void SignOut_FromMore_UnlinksTheDeviceAndShowsLoginPage()
        {
            var tabs = app.SignIn("coach.ben", "CoachBen1!");
            Assert.True(app.WaitUntil(() => Chat.ServerConnected && !string.IsNullOrEmpty(Settings.PushRegistrationID)));
            // Read before logging out, because logging out clears the access token, as asserted
            // below.
            string token = app.Ui(() => Settings.AccessToken), registration = app.Ui(() => Settings.PushRegistrationID);
            app.Tap(app.Find<Button>(OpenMore(tabs), b => b.Text == AppResources.Logout));
            Shown<LoginPage>();
            Assert.True(app.WaitUntil(() => !Chat.ServerConnected));
            Assert.Null(app.Ui(() => Settings.AccessToken));
            Assert.Equal("", app.Ui(() => Settings.GivenName));
            // The old token is used to unlink the registration again, and the test requires "Gone"
            // as the answer.
            Assert.Equal("Gone", (string)app.Call(HttpMethod.Post, "api/notifications/unlink/" + registration, token));
        }

        [Fact]
        public void SignupStart_FindsTheAcademyAndOpensTheRolesForm()
        {
            // The assertions inside OpenSignupForm (academy name, then the parent form) are this
            // test's checks.
            OpenSignupForm<SignupParent>(AppResources.Parent);
        }

        [Fact]
        public void SignupPlayer_RegistersAndTheApprovedPlayerSignsIn()
        {
            var user = Unique("p");
            var form = OpenSignupForm<SignupForm>(AppResources.Player);
            FillAddress(form, user);
            foreach (var field in new[] { "Long Term Illness", "Allergies (Pollens, Latex, etc )", "Bone Fractures", "Other Medical Conditions" })
                Fill(form, field, "None");
            app.Ui(() => app.Find<DatePicker>(form).Date = new DateTime(2012, 5, 1));
            var picker = app.Find<Picker>(form);
            // The picker's items arrive after the form opens, so index 0 is chosen only once the
            // list is non-empty.
            Assert.True(app.WaitUntil(() => picker.ItemsSource?.Count > 0));
            app.Ui(() => picker.SelectedIndex = 0);
            SubmitAndExpectSuccess(form);

            // The user-name check returns true once the name is taken, which shows the
            // registration was stored. The test endpoint then approves it with a password and
            // returns the user.
            Assert.True((bool)app.Get("api/registration/username/" + user));
            Assert.Equal(user, (string)app.Call(HttpMethod.Post, $"test/registrations/{user}/approve?password=Player1!")["UserName"]);
            app.SignIn(user, "Player1!");
            Assert.Equal(user, app.Ui(() => Settings.UserName));
        }

        [Fact]
        public void SignupCoach_RegistersAndTheApprovedCoachSignsIn()
        {
            var user = Unique("c");
            var form = OpenSignupForm<SignupCoach>(AppResources.Coach);
            FillAddress(form, user);
            Fill(form, "Emergency Contact Name", "Pat");
            Fill(form, "Emergency Contact Phone", "07700 900999");
            app.Ui(() => app.Find<DatePicker>(form).Date = new DateTime(1990, 5, 1));
            SubmitAndExpectSuccess(form);

            app.Call(HttpMethod.Post, $"test/registrations/{user}/approve?password=Coach1!");
            var tabs = app.SignIn(user, "Coach1!");
            // A coach gets a Sessions tab and no Practices tab.
            var titles = app.Ui(() => tabs.Children.Select(c => c.Title).ToList());
            Assert.Contains(AppResources.Sessions, titles);
            Assert.DoesNotContain(AppResources.Practices, titles);
            // The new coach's device is registered for push as the sign-in does it.
            var anna = app.Token("coach.anna", "CoachAnna1!");
            Assert.True(app.WaitUntil(() => (bool?)app.Get("api/coaches", anna).First(c => (string)c["UserName"] == user)["pushEnabled"] == true));
        }

        [Fact]
        public void SignupParent_RegistersAndTheParentSignsIn()
        {
            var user = Unique("k");
            var form = OpenSignupForm<SignupParent>(AppResources.Parent);
            FillAddress(form, user);
            Fill(form, "Password", "Parent1!");
            Fill(form, "Confirm Passsword", "Parent1!");
            SubmitAndExpectSuccess(form);

            // Unlike player and coach, the parent signs in with no approval step.
            var tabs = app.SignIn(user, "Parent1!");
            Assert.DoesNotContain(AppResources.Sessions, app.Ui(() => tabs.Children.Select(c => c.Title).ToList()));
        }

        /// <summary>
        /// Registers a parent for academy 1 straight through the API, skipping the sign-up screens,
        /// and returns the unique user name.
        /// </summary>
        string NewParent(string password)
        {
            var user = Unique("s");
            app.Call(HttpMethod.Post, "api/registration/1/parent", null, new { FirstName = "Set", LastName = user, UserName = user, EmailAddress = user + "@example.com", Password = password, ConfirmPassword = password });
            return user;
        }

        /// <summary>
        /// Goes More, then the Settings row, then the named row, and returns whichever of the two
        /// settings pages opens.
        /// </summary>
        Page OpenSettings(TabbedPage tabs, string row)
        {
            TapGesture(OpenMore(tabs), v => v is Grid && HasLabel(v, AppResources.Settings));
            TapGesture(app.WaitForPage<MoreSettingsPage>(), v => v is Grid && HasLabel(v, row));
            return app.WaitForPage<Page>(p => p is ChangeEmailPage || p is ChangePasswordPage);
        }

        [Fact]
        public void ChangeEmail_SavesOnTheServer()
        {
            var user = NewParent("Parent1!");
            var page = (ChangeEmailPage)OpenSettings(app.SignIn(user, "Parent1!"), AppResources.ChangeEmail);
            // Typing waits until the view model has loaded the user (Me).
            Assert.True(app.WaitUntil(() => ((ChangeEmailPageViewModel)page.BindingContext).Me != null));
            app.Type(app.Find<Entry>(page), "new." + user + "@example.com");
            app.Tap(app.Find<Button>(page));
            Assert.True(app.WaitUntil(() => LastToast() == AppResources.Saved));
            app.WaitForPage<MoreLandingPage>();
            // A fresh token reads the stored email back from the server.
            Assert.Equal("new." + user + "@example.com", (string)app.Get("api/me", app.Token(user, "Parent1!"))["Email"]);
        }

        [Fact]
        public void ChangePassword_SavesAndTheNewPasswordSignsIn()
        {
            var user = NewParent("Parent1!");
            var page = OpenSettings(app.SignIn(user, "Parent1!"), AppResources.ChangePassword);
            // The three entries are taken in the order AppHost.Views returns them: current, new,
            // confirm.
            var entries = app.Ui(() => AppHost.Views(page).OfType<Entry>().ToList());
            app.Type(entries[0], "Parent1!");
            app.Type(entries[1], "Parent2!");
            app.Type(entries[2], "Parent2!");
            app.Tap(app.Find<Button>(page));
            Assert.True(app.WaitUntil(() => LastToast() == AppResources.Saved));
            app.WaitForPage<MoreLandingPage>();
            app.SignIn(user, "Parent2!");
            // The old password no longer yields a token.
            Assert.Null(app.Token(user, "Parent1!"));
        }

        [Fact]
        public void MessagesBadge_CountsAMessageThatArrives()
        {
            var tabs = app.SignIn("coach.anna", "CoachAnna1!");
            var vm = app.Ui(() => (MainTabbedPageViewModel)tabs.BindingContext);
            Assert.True(app.WaitUntil(() => Chat.ServerConnected));
            // A short pause before the baseline is read. A MessageCount that is empty or not a
            // number counts as 0.
            Thread.Sleep(500);
            int before = app.Ui(() => int.TryParse(vm.MessageCount, out var n) ? n : 0);

            var ben = new HubConnectionBuilder().WithUrl(app.Server + "/chathub?access_token=" + app.Token("coach.ben", "CoachBen1!")).Build();
            ben.StartAsync().Wait();
            // The text carries a new GUID, so this message can't be mistaken for an earlier one.
            // An empty id would mean the hub did not accept it.
            var id = ben.InvokeAsync<string>("SendMessage", new { ToID = "00000000-0000-4000-8000-000000000002", Text = "Badge " + Guid.NewGuid(), IsGroup = false }).Result;
            ben.DisposeAsync().AsTask().Wait();
            Assert.NotEmpty(id);
            // The badge must rise by exactly one: a baseline of 3 needs "4".
            Assert.True(app.WaitUntil(() => vm.MessageCount == (before + 1).ToString()));
        }

        [Fact]
        public void HarmlessMistakes_AreCaught()
        {
            // Wrong password: the server's message on LoginPage.
            var login = Restart();
            // The two login entries are told apart by IsPassword.
            app.Type(app.Find<Entry>(login, e => !e.IsPassword), "coach.anna");
            app.Type(app.Find<Entry>(login, e => e.IsPassword), "wrong");
            app.Tap(app.Find<Button>(login, b => b.Text == AppResources.Login));
            Assert.True(app.WaitUntil(() => AppHost.Views(login).OfType<Label>().Any(l => l.IsVisible && l.Text == "The user name or password is incorrect.")));
            Assert.IsType<LoginPage>(Top());

            // Empty and unknown academy codes.
            app.Tap(app.Find<Button>(login, b => b.Text == "Sign up"));
            TapGesture(Shown<SignupRolePage>(), v => v is Frame && HasLabel(v, AppResources.Coach));
            var code = Shown<SignupCodePage>();
            // With an empty code, tapping Enter must neither add a toast nor leave the page. The
            // 300 ms pause gives either of these time to happen before the checks.
            int toasts = UserDialogs.Toasts.Count;
            TapGesture(code, v => v is Frame && HasLabel(v, AppResources.Enter));
            Thread.Sleep(300);
            Assert.Same(code, Top());
            Assert.Equal(toasts, UserDialogs.Toasts.Count);
            // An unknown code shows the AcademyDoesntExist toast and the page stays.
            app.Type(app.Find<Entry>(code), "999");
            TapGesture(code, v => v is Frame && HasLabel(v, AppResources.Enter));
            Assert.True(app.WaitUntil(() => LastToast() == AppResources.AcademyDoesntExist));
            Assert.Same(code, Top());

            // A required field left empty, then a taken user name: no registration.
            var user = Unique("m");
            var form = OpenSignupForm<SignupParent>(AppResources.Parent);
            FillAddress(form, user);
            // Last Name is emptied after FillAddress, so the field's label must turn to the
            // required-field text.
            Fill(form, "Last Name", "");
            Fill(form, "Password", "Parent1!");
            Fill(form, "Confirm Passsword", "Parent1!");
            app.Tap(app.Find<Button>(form, b => b.Text == "Next"));
            Assert.True(app.WaitUntil(() => app.Find<AccountInput>(form, e => e.Placeholder == "Last Name").LabelName == AppResources.FieldRequired));
            Fill(form, "Last Name", "Smith");
            // A user name that already exists must be refused on the form itself.
            Fill(form, "Username", "coach.ben");
            app.Tap(app.Find<Button>(form, b => b.Text == "Next"));
            Assert.True(app.WaitUntil(() => app.Find<AccountInput>(form, e => e.Placeholder == "Username").LabelName == "Username is not valid"));
            Thread.Sleep(300);
            Assert.Same(form, Top());
            Assert.DoesNotContain(Dialogs.Shown, d => d.Message == "Registration Successful");
            // The unique name never reached the server.
            Assert.False((bool)app.Get("api/registration/username/" + user));
            // Leaves a fresh LoginPage rather than the half-filled form for the next test.
            Restart();
        }
    }
}
