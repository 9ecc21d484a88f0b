using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using Android.Host;
using FenbeTo.Mobile.Controls;
using FenbeTo.Mobile.Helpers;
using FenbeTo.Mobile.ViewModels;
using FenbeTo.Mobile.Views.Messages;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Syncfusion.ListView.XForms;
using Xamarin.Forms;
using Xunit;

namespace FenbeTo.Tests
{
    [Collection("app")]
    public class AndroidJobTests
    {
        readonly AppHost app;

        public AndroidJobTests(AppHost app) => this.app = app;

        JToken Devices() => app.Get("test/devices?handle=" + Push.Token);

        // Signs in through the app and waits until the server holds this device's token for the user.
        string SignInWithPush(string user, string password)
        {
            app.SignIn(user, password);
            var me = app.Ui(() => Settings.UserID);
            // The user ID is read from the app's settings after sign-in; registration happens
            // after sign-in, so the test polls rather than checks once.
            Assert.True(app.WaitUntil(() => Devices().Any(d => (string)d["UserID"] == me)), "the device was not registered");
            return me;
        }

        Android.App.Notification WaitForNotification(Func<Android.App.Notification, bool> match)
        {
            Android.App.Notification n = null;
            // The lambda keeps the last posted notification that matches; on failure every posted
            // title is listed to show what came instead.
            Assert.True(app.WaitUntil(() => (n = Notifications.Posted.LastOrDefault(match)) != null),
                "no such notification; posted: " + string.Join(" / ", Notifications.Posted.Select(x => x.Title)));
            return n;
        }

        // A new parent account made through the sign-up call; returns its bearer token.
        string NewParent(string first, string last)
        {
            // The first 8 hex digits of a new GUID keep each run's user name distinct from earlier
            // ones.
            var user = "push." + Guid.NewGuid().ToString("N").Substring(0, 8);
            // Sent with no bearer token, to the academy the signed-in app holds in its settings;
            // the password then fetches the new parent's token.
            app.Call(HttpMethod.Post, "api/registration/" + app.Ui(() => Settings.AcademyID) + "/parent", null,
                new { FirstName = first, LastName = last, UserName = user, EmailAddress = user + "@example.org", Password = "Push1234!", ConfirmPassword = "Push1234!" });
            return app.Token(user, "Push1234!");
        }

        [Fact]
        public void SignIn_RegistersTheDeviceTokenWithTheServer()
        {
            var me = SignInWithPush("coach.ben", "CoachBen1!");

            // Exactly one registration is expected under this handle, stored for the FCM platform.
            var device = Assert.Single(Devices());
            Assert.Equal("fcm", (string)device["Platform"]);
            Assert.Equal(me, (string)device["UserID"]);
            Assert.False(string.IsNullOrEmpty(app.Ui(() => Settings.PushRegistrationID)));
        }

        [Fact]
        public void PushesFromTheServerShowAsNotifications()
        {
            var me = SignInWithPush("director", "Director1!");
            // A 6-hex-digit suffix keeps this coach's name unique, so the notification can be told
            // apart from earlier runs.
            var name = "Nell" + Guid.NewGuid().ToString("N").Substring(0, 6);

            // An anonymous coach sign-up; the director signed in above should be pushed a review
            // request.
            app.Call(HttpMethod.Post, "api/registration/" + app.Ui(() => Settings.AcademyID) + "/coach", null,
                new { FirstName = name, LastName = "Coach", UserName = name.ToLower(), DateOfBirth = new DateTime(1990, 1, 1), EmailAddress = name + "@example.org" });
            var reg = WaitForNotification(n => n.Title == "New Coach Registration" && n.Text.StartsWith(name + " Coach"));
            Assert.Equal(name + " Coach has just registered to be a part of the academy. Please review and accept", reg.Text);
            Assert.Equal("GeneralChannel", reg.ChannelId);

            app.Call(HttpMethod.Post, "api/friends/" + me, NewParent(name, "Parent"));
            // The title must match exactly, trailing space included.
            var friend = WaitForNotification(n => n.Title == $"Friend Request from {name} Parent ");
            Assert.Equal("FenbeToFriends", friend.Group);

            // The server's record of what it pushed to this handle; each entry's data.message is
            // itself a JSON string, so it is parsed again.
            var outbox = app.Get("outbox?handle=" + Push.Token).Select(o => JObject.Parse((string)o["data"]["message"])).ToList();
            Assert.Contains(outbox, m => (string)m["NotType"] == "CoachRegistration" && (string)m["UserName"] == name + " Coach");
            Assert.Contains(outbox, m => (string)m["NotType"] == "FriendRequest" && (string)m["UserName"] == name + " Parent");
        }

        [Fact]
        public void AnImageFromTheKeyboardReachesTheOpenChat()
        {
            var tabs = app.SignIn("coach.anna", "CoachAnna1!");
            // Tabs may hold a page directly or wrapped in a NavigationPage, so wrappers are
            // unwrapped before looking for the messages page.
            var messages = app.Ui(() => tabs.Children.Select(c => c is NavigationPage n ? n.RootPage : c).OfType<MessagesLandingPage>().Single());
            // Selects whichever tab child is the messages page or wraps it.
            app.Ui(() => { tabs.CurrentPage = tabs.Children.First(c => c == messages || c is NavigationPage n && n.RootPage == messages); });
            app.Ui(() => ((MessagesLandingPageViewModel)messages.BindingContext).OpenFriendsCommand.Execute());
            var friends = app.WaitForPage<FriendsPage>();
            var list = app.Find<SfListView>(friends);
            Assert.True(app.WaitUntil(() => list.ItemsSource?.Cast<object>().Any() == true), "no friends listed");
            // Opens the chat with the first listed friend whose name contains "Ben".
            app.Ui(() => list.RaiseItemTapped(list.ItemsSource.Cast<FenbeTo.DTO.Shared.FriendDTO>().First(f => f.Name.Contains("Ben"))));
            var chat = app.WaitForPage<ChatWindowPage>();

            // The Android head draws the chat editor (and the bar) with ChatBarRenderer, whose ChatEditText takes the
            // keyboard's images; every other Editor with CustomEditorRenderer; GradientStack with GradientStackRenderer.
            var renderers = Xamarin.Forms.Internals.Registrar.Registered;
            Assert.Equal(typeof(Mobile.Droid.Renderers.ChatBarRenderer), renderers.GetHandlerType(typeof(ChatEditor)));
            Assert.Equal(typeof(Mobile.Droid.Renderers.ChatBarRenderer), renderers.GetHandlerType(typeof(ChatBar)));
            Assert.Equal(typeof(Mobile.Droid.Renderers.CustomEditorRenderer), renderers.GetHandlerType(typeof(Editor)));
            Assert.Equal(typeof(Mobile.Droid.Renderers.GradientStackRenderer), renderers.GetHandlerType(typeof(GradientStack)));

            // What ChatBarRenderer does when the keyboard commits an image into the chat bar's editor.
            var path = System.IO.Path.GetTempFileName();
            app.Ui(() => app.Find<ChatEditor>(chat).LoadImage(path, "sticker"));

            var upload = app.WaitForPage<FenbeTo.Mobile.Views.Common.UploadPage>();
            // The same path must reach both the upload page and the chat's selected image.
            Assert.Equal(path, app.Ui(() => ((UploadPageViewModel)upload.BindingContext).ImagePath));
            Assert.Equal(path, app.Ui(() => ((ChatWindowPageViewModel)chat.BindingContext).SelectedImage));
        }

        [Fact]
        public void HarmlessMistakes_AMessageThatIsNotJson_ShowsTheGeneralFallback()
        {
            SignInWithPush("coach.anna", "CoachAnna1!");
            // A payload whose message is plain text, not JSON, delivered as if from the push
            // service; Wait blocks until it is handled.
            Push.DeliverAsync(new Dictionary<string, string> { ["message"] = "Pitch 2 is closed today" }).Wait();

            var n = WaitForNotification(x => x.Text == "Pitch 2 is closed today");
            Assert.Equal("New Notification", n.Title);
            Assert.Equal("GeneralChannel", n.ChannelId);
            // Tag and ID are compared together as one tuple.
            Assert.Equal(("General", 1004), (n.Tag, n.Id));
        }
    }
}
