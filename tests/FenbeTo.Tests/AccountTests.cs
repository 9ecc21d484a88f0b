/*
 * Checks the start-up and sign-in flow in the running app. It looks at which page the app opens on
 * with and without a stored user, which tabs each role gets, and how the resolved auth service
 * answers right and wrong passwords.
 */
using System.Linq;
using FenbeTo.DTO.Shared;
using FenbeTo.Mobile.Services;
using FenbeTo.Mobile.Views.Accounts;
using Prism;
using Prism.Ioc;
using Xunit;

namespace FenbeTo.Tests
{
    [Collection("app")]
    public class AccountTests
    {
        readonly AppHost app;

        public AccountTests(AppHost app) => this.app = app;

        [Fact]
        public void Start_WithNoStoredUser_ShowsLoginPage()
        {
            // Reset clears every stored preference, so Launch runs as on a fresh install.
            app.Reset();
            Assert.IsType<LoginPage>(app.Launch());
        }

        [Fact]
        public void Start_WithAStoredUser_ShowsTheTabsTheirRoleAllows()
        {
            // SignIn resets, launches and logs in; the second Launch then restarts the app, so the
            // tabs checked come from the stored user alone.
            app.SignIn("coach.anna", "CoachAnna1!");
            app.Launch();
            var tabs = app.Tabs();
            Assert.Contains("Sessions", app.Ui(() => tabs.Children.Select(c => c.Title).ToList()));

            // SignIn resets first, so the coach stored above is forgotten before the parent signs
            // in.
            app.SignIn("parent.kate", "ParentKate1!");
            app.Launch();
            tabs = app.Tabs();
            var titles = app.Ui(() => tabs.Children.Select(c => c.Title).ToList());
            Assert.DoesNotContain("Sessions", titles);
            Assert.Contains("Messages", titles);
        }

        [Fact]
        public void AuthService_SignsInThroughTheSettingAndRefusesAWrongPassword()
        {
            app.Reset();
            app.Launch();
            // Resolved after Launch, so the service comes from the container of the app just
            // started.
            var auth = (IAuthService)PrismApplicationBase.Current.Container.Resolve(typeof(IAuthService));

            // Runs on the app's main loop and blocks until the result is back.
            var refused = app.Ui(() => auth.LoginUser(new LoginModel { UserName = "coach.anna", Password = "wrong" }));
            Assert.False(refused.Success);
            Assert.Equal("The user name or password is incorrect.", refused.ErrorMessage);

            var result = app.Ui(() => auth.LoginUser(new LoginModel { UserName = "coach.anna", Password = "CoachAnna1!" }));
            Assert.True(result.Success);
            MeDTO me = app.Ui(() => auth.GetMe());
            Assert.Equal("coach.anna", me.UserName);
        }
    }
}
