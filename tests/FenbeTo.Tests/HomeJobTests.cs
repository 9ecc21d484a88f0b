/*
 * Drives the mobile app's Home tab end to end through the shared AppHost. Each test first seeds
 * data through the server API using tokens of the seeded accounts, then signs a user in with Home.
 * It works the Xamarin.Forms view tree on the UI thread by firing tap recognizers, executing
 * commands or raising list taps. It then checks the outcome in both the view models and a fresh
 * API read. Post bodies and names carry a new Guid so a test finds its own data among rows left by
 * earlier runs on the same server.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using Acr.UserDialogs;
using Android.Host;
using FenbeTo.DTO.Shared;
using FenbeTo.Mobile.Helpers;
using FenbeTo.Mobile.ViewModels;
using FenbeTo.Mobile.Views.Common;
using FenbeTo.Mobile.Views.Home;
using FenbeTo.Mobile.Views.Popups;
using Newtonsoft.Json;
using Rg.Plugins.Popup.Services;
using Newtonsoft.Json.Linq;
using Syncfusion.ListView.XForms;
using Xamarin.Forms;
using Xunit;

namespace FenbeTo.Tests
{
    /// <summary>
    /// AppHost comes from the xUnit collection named "app", so every class in that collection
    /// shares one running host and none of them run in parallel with each other.
    /// </summary>
    [Collection("app")]
    public class HomeJobTests
    {
        readonly AppHost app;

        /// <summary>
        /// Each test gets a new instance of the class, but the same host, so app state such as
        /// popups and the signed-in user carries over between tests.
        /// </summary>
        public HomeJobTests(AppHost app) => this.app = app;

        // Seeded passwords follow the user name: coach.anna signs in with CoachAnna1!.
        static string Pw(string user) => string.Concat(user.Split('.').Select(w => char.ToUpper(w[0]) + w.Substring(1))) + "1!";

        /// <summary>
        /// Reads api/me with the given token and joins FirstName and LastName with one space, the
        /// form the app shows in alert rows and block options.
        /// </summary>
        string Name(string token) { var me = app.Call(HttpMethod.Get, "api/me", token); return me["FirstName"] + " " + me["LastName"]; }

        /// <summary>
        /// Signs in through the API only, not the UI; "director" gives the password "Director1!". A
        /// user name with an empty segment, such as a double dot, makes w[0] throw.
        /// </summary>
        string Token(string user) => app.Token(user, Pw(user));

        /// <summary>
        /// Creates a news post as the given user and returns the new post's ID as a string, which
        /// later checks compare against the API's ID field.
        /// </summary>
        string Post(string user, string body) => (string)app.Call(HttpMethod.Post, "api/news", Token(user), new { Body = body })["ID"];

        // Signs in and waits for the feed on the Home tab.
        (HomeLandingPage page, HomeLandingPageViewModel vm) Home(string user)
        {
            // Clears any popup left open by an earlier test, such as the alert popup, before
            // signing in.
            app.Ui(() => PopupNavigation.Instance.PopAllAsync(false));
            var tabs = app.SignIn(user, Pw(user));
            // Tabs may be wrapped in a NavigationPage, so each child is unwrapped to its current
            // page before looking for the Home page; First throws if no tab holds one.
            var page = app.Ui(() => tabs.Children.Select(c => (c as NavigationPage)?.CurrentPage ?? c).OfType<HomeLandingPage>().First());
            var vm = app.Ui(() => (HomeLandingPageViewModel)page.BindingContext);
            // The feed is refreshed explicitly, and the wait below needs both a non-empty list and
            // loading finished, so tests never read a half-loaded feed.
            Refresh(page);
            Assert.True(app.WaitUntil(() => vm.NewsArticles.Count > 0 && !vm.IsLoading), "the feed stayed empty");
            return (page, vm);
        }

        // The feed's row of a post, as the user sees it.
        View Row(Page page, string body) => app.Ui(() => AppHost.Views(page).OfType<Label>().FirstOrDefault(l => l.Text == body)?.Parent?.Parent as View);

        /// <summary>
        /// Fires every tap recognizer on the view itself, not on its children; a view with none is
        /// silently left untapped.
        /// </summary>
        void TapOn(View view) => app.Ui(() => { foreach (var g in view.GestureRecognizers.OfType<TapGestureRecognizer>()) g.SendTapped(view); });

        /// <summary>
        /// Finds the first view under root whose tap recognizer is bound to this exact command
        /// instance; First throws if there is none.
        /// </summary>
        View Tappable(Element root, System.Windows.Input.ICommand command) => app.Ui(() => AppHost.Views(root).OfType<View>().First(v => v.GestureRecognizers.OfType<TapGestureRecognizer>().Any(g => g.Command == command)));

        /// <summary>
        /// The token of whoever is signed in to the app, so API checks see the same data as the
        /// signed-in user.
        /// </summary>
        string Token() => app.Ui(() => Settings.AccessToken);

        /// <summary>
        /// Runs the RefreshView's command directly instead of a pull gesture, with a null
        /// parameter.
        /// </summary>
        void Refresh(Page page) => app.Ui(() => app.Find<RefreshView>(page).Command.Execute(null));

        /// <summary>
        /// Commands such as new post and open profile live on the page's title view, not in its
        /// body.
        /// </summary>
        void TapTitle(Page page, System.Windows.Input.ICommand command) => TapOn(Tappable(app.Ui(() => NavigationPage.GetTitleView(page)), command));

        /// <summary>
        /// Copies the view tree into a list on the UI thread so the caller can enumerate it off
        /// that thread.
        /// </summary>
        IEnumerable<Element> Views(Page p) => app.Ui(() => AppHost.Views(p).ToList());

        [Fact]
        public void Feed_ListsThePostsNewestFirst_AndRefreshShowsANewOne()
        {
            var (page, vm) = Home("coach.anna");
            var dates = app.Ui(() => vm.NewsArticles.Select(n => n.DatePublished).ToList());
            // OrderByDescending is stable, so posts with equal dates keep their order and still
            // pass.
            Assert.Equal(dates.OrderByDescending(d => d).ToList(), dates);
            // Post 1 must already be in the seeded feed and be drawn as a row with its body.
            Assert.NotNull(Row(page, app.Ui(() => vm.NewsArticles.First(n => n.ID == 1).Body)));

            var body = "Refresh " + Guid.NewGuid();
            Post("director", body);
            Refresh(page);
            // Because the feed is newest first, the just-created post has to come back as the
            // first item.
            Assert.True(app.WaitUntil(() => vm.NewsArticles.FirstOrDefault()?.Body == body));
            Assert.NotNull(Row(page, body));
        }

        [Fact]
        public void NewPost_TextAcademyWide_GoesBackToTheFeed_AndPhotoPostIsUploaded()
        {
            var (page, vm) = Home("coach.anna");
            TapTitle(page, vm.NewPostCommand);
            var post = app.WaitForPage<NewPostPage>();
            var body = "Text post " + Guid.NewGuid();
            app.Ui(() => app.Find<Editor>(post).Text = body);
            // The switch marks the post academy-wide, which the API read below confirms through
            // IsAcademyWide.
            app.Ui(() => app.Find<Switch>(post).IsToggled = true);
            TapOn(app.Find<Label>(post, l => l.Text == "Post"));
            // Posting has to pop the new-post page; any other page on top counts as success.
            app.WaitForPage<Page>(p => !(p is NewPostPage));
            Assert.True(app.WaitUntil(() => Row(page, body) != null));
            Assert.True((bool)app.Get("api/news", Token()).First(n => (string)n["Body"] == body)["IsAcademyWide"]);

            var png = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".png");
            // The photo is a fixed byte sequence written to a unique temp file, so the download
            // below can be compared byte for byte.
            File.WriteAllBytes(png, Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8z8BQDwAEhQGAhKmMIQAAAABJRU5ErkJggg=="));
            // Set before the photo pick and cleared in the finally block, so no later test sees
            // the variable even if these steps fail.
            Environment.SetEnvironmentVariable("FENBETO_MEDIA_FILE", png);
            try
            {
                TapTitle(page, vm.NewPostCommand);
                // The earlier NewPostPage instance may still be the last page logged, so the wait
                // asks for a different one.
                post = app.WaitForPage<NewPostPage>(p => p != post);
                var pvm = app.Ui(() => (NewPostPageViewModel)post.BindingContext);
                // The photo picker is the label whose tap recognizer passes "pickphoto" as its
                // command parameter.
                TapOn(app.Ui(() => AppHost.Views(post).OfType<Label>().First(l => l.GestureRecognizers.OfType<TapGestureRecognizer>().Any(g => (string)g.CommandParameter == "pickphoto"))));
                Assert.True(app.WaitUntil(() => pvm.CurrentFile != null));
                body = "Photo post " + Guid.NewGuid();
                app.Ui(() => app.Find<Editor>(post).Text = body);
                TapOn(app.Find<Label>(post, l => l.Text == "Post"));
                // The confirmation is accepted whether "Uploaded News" was shown as the title or
                // as the message.
                Assert.True(app.WaitUntil(() => Dialogs.Shown.Any(d => d.Title == "Uploaded News" || d.Message == "Uploaded News")));
            }
            finally { Environment.SetEnvironmentVariable("FENBETO_MEDIA_FILE", null); }
            var url = (string)app.Get("api/news", Token()).First(n => (string)n["Body"] == body)["ImageURL"];
            Assert.Contains("mobilefeed", url);
            // Fetches the uploaded image from the URL the server stored and requires the exact
            // bytes of the local file.
            Assert.Equal(File.ReadAllBytes(png), new HttpClient().GetByteArrayAsync(url).Result);
        }

        [Fact]
        public void Comments_OpenFromTheFeed_AndANewCommentAppearsUnderThePost()
        {
            var body = "Comment on me " + Guid.NewGuid();
            // One user posts and a different user comments, so the comment count is checked on
            // someone else's post.
            var id = Post("coach.ben", body);
            var (page, vm) = Home("player.mia");
            // Raises the list's item-tapped event with the article itself, which is how the feed
            // opens its comment page.
            app.Ui(() => app.Find<SfListView>(page).RaiseItemTapped(vm.NewsArticles.First(n => n.Body == body)));
            var comments = app.WaitForPage<NewsCommentPage>();
            Assert.NotNull(app.Find<Label>(comments, l => l.Text == body));

            var text = "Nice one " + Guid.NewGuid();
            app.Ui(() => app.Find<Editor>(comments).Text = text);
            app.Tap(app.Find<Button>(comments, b => b.Text == "Send"));
            Assert.True(app.WaitUntil(() => Views(comments).OfType<Label>().Any(l => l.Text == text)));
            // The comment must also reach the server, under the post's own comments endpoint.
            Assert.Contains(app.Get($"api/news/{id}/comments", Token()), c => (string)c["Body"] == text);

            // Back with the device's button: the feed row shows the new count.
            app.Back();
            app.WaitForPage<HomeLandingPage>();
            // The post is new and unique, so exactly one comment means this comment; the feed
            // item's count must update after going back.
            Assert.True(app.WaitUntil(() => vm.NewsArticles.First(n => n.Body == body).CommentCount == 1));
        }

        [Fact]
        public void Like_CountsOnce_AndStaysAfterRefresh_ShareOpensTheShareSheet()
        {
            var body = "Like me " + Guid.NewGuid();
            var id = Post("coach.ben", body);
            var (page, vm) = Home("player.zoe");
            var row = Row(page, body);
            // The like control is the first view in the row carrying ViewTappedButtonBehavior.
            TapOn(app.Ui(() => AppHost.Views(row).OfType<View>().First(v => v.Behaviors.OfType<Mobile.Behaviors.ViewTappedButtonBehavior>().Any())));
            Assert.True(app.WaitUntil(() => vm.NewsArticles.First(n => n.Body == body).LikeCount == 1));
            Refresh(page);
            Assert.True(app.WaitUntil(() => !vm.IsLoading));
            // After a refresh the count is still 1, which shows the like was stored once and not
            // applied again locally.
            Assert.Equal(1, app.Ui(() => vm.NewsArticles.First(n => n.Body == body).LikeCount));
            Assert.Equal(1, (int)app.Get("api/news", Token()).First(n => (string)n["ID"] == id)["LikeCount"]);

            TapOn(Tappable(row, vm.ShareCommand));
            // Sharing is checked through the last share request recorded by Xamarin.Essentials,
            // whose Uri has to equal the post's ShareLink.
            Assert.True(app.WaitUntil(() => Xamarin.Essentials.Share.LastRequest?.Uri == vm.NewsArticles.First(n => n.Body == body).ShareLink));
        }

        [Fact]
        public void ImagePreview_ShowsThePostsPicture_AndXClosesIt()
        {
            // A unique image URL on the test server, so the preview can be matched to this one
            // post.
            var image = app.Server + "/images/" + Guid.NewGuid() + ".png";
            app.Call(HttpMethod.Post, "api/news", Token("coach.ben"), new { Body = "Picture", ImageURL = image });
            var (page, vm) = Home("player.max");
            // The preview target is the view bound to this post's NewsArticleDTO that also carries
            // the PreviewImageCommand recognizer.
            TapOn(app.Ui(() => AppHost.Views(page).OfType<View>().First(v => v.BindingContext is NewsArticleDTO n && n.ImageURL == image
                && v.GestureRecognizers.OfType<TapGestureRecognizer>().Any(g => g.Command == vm.PreviewImageCommand))));
            var preview = app.WaitForPage<ImagePreview>();
            // The preview's image editor must load the same URL through a UriImageSource; any
            // other source type yields null and fails.
            Assert.Equal(image, app.Ui(() => (app.Find<Syncfusion.SfImageEditor.XForms.SfImageEditor>(preview).Source as UriImageSource)?.Uri.ToString()));
            TapOn(app.Find<Label>(preview, l => l.Text == "X"));
            app.WaitForPage<Page>(p => !(p is ImagePreview));
        }

        [Fact]
        public void Report_SendsTheReason_AndBlock_RemovesTheAuthorsPosts()
        {
            var body = "Report me " + Guid.NewGuid();
            Post("player.max", body);
            var (page, vm) = Home("player.zoe");
            // The answer is queued before the tap, so the action sheet opened by the More command
            // picks "Report Post".
            Dialogs.Answers.Enqueue("Report Post");
            TapOn(Tappable(Row(page, body), vm.MoreCommand));
            var report = app.WaitForPage<ReportPostPage>();
            app.Type(app.Find<Entry>(report), "Not about football");
            app.Tap(app.Find<Button>(report));
            // Both the title and the message must match here, unlike the post confirmations above.
            Assert.True(app.WaitUntil(() => Dialogs.Shown.Any(d => d.Title == "Reported" && d.Message == "We will investigate this ASAP")));
            app.WaitForPage<HomeLandingPage>();

            // The block option is worded with the author's full name, as returned by Name for that
            // account.
            Dialogs.Answers.Enqueue("Block Max Novak");
            TapOn(Tappable(Row(page, body), vm.MoreCommand));
            // Blocking must remove not only this row but every feed item whose author first name
            // is Max.
            Assert.True(app.WaitUntil(() => Row(page, body) == null && vm.NewsArticles.All(n => n.AuthorFirstName != "Max")));
            Assert.DoesNotContain(app.Get("api/news", Token()), n => (string)n["Body"] == body);
        }

        static readonly string[] Users = { "coach.anna", "coach.ben", "player.sam", "player.mia", "player.leo", "player.zoe", "director" };

        // Friend requests to the user from as many others as asked (those not yet asked or friends); their names.
        string[] Requests(string user, int count)
        {
            var id = (string)app.Call(HttpMethod.Get, "api/me", Token(user))["Id"];
            var names = new List<string>();
            // Tries every other seeded user in order and stops adding once count senders have
            // succeeded; later users still sign in but send nothing.
            foreach (var u in Users.Where(u => u != user))
            {
                var token = Token(u);
                // A null response from the friend request counts as sent; users already asked or
                // already friends are skipped.
                if (names.Count < count && app.Call(HttpMethod.Post, "api/friends/" + id, token) == null)
                    names.Add(Name(token));
            }
            // Fails the calling test when fewer than count users could still send a request.
            Assert.Equal(count, names.Count);
            return names.ToArray();
        }

        (AlertPopup popup, AlertPopupViewModel vm) OpenAlerts(HomeLandingPage page, HomeLandingPageViewModel vm)
        {
            // Waits for the banner to count at least one alert, since tapping it with none need
            // not open the popup.
            Assert.True(app.WaitUntil(() => vm.AlertCount > 0));
            TapOn(Tappable(page, vm.OpenAlertCommand));
            AlertPopup popup = null;
            // The popup is the top of the popup stack, captured through the assignment inside the
            // wait condition.
            Assert.True(app.WaitUntil(() => (popup = PopupNavigation.Instance.PopupStack.LastOrDefault() as AlertPopup) != null), "no alert popup");
            return (popup, app.Ui(() => (AlertPopupViewModel)popup.BindingContext));
        }

        /// <summary>
        /// Picks a button by its text within the alert row bound to the AlertDTO of that name, so
        /// same-named buttons in other rows are skipped.
        /// </summary>
        Button RowButton(Page popup, string name, string text) => app.Find<Button>(popup, b => b.Text == text && b.BindingContext is AlertDTO a && a.Name == name);

        [Fact]
        public void AlertsBanner_CountsTheUsersAlerts_AndOpensThePopupListingThem()
        {
            // One fresh friend request ensures player.max has at least one alert.
            var from = Requests("player.max", 1)[0];
            var (page, vm) = Home("player.max");
            var alerts = app.Get("api/alerts", Token());
            // The banner count must equal the server's count for this user, not just the one
            // request just sent.
            Assert.True(app.WaitUntil(() => vm.AlertCount == alerts.Count()));
            // For three alerts the banner reads "You have 3 alert(s)".
            Assert.NotNull(app.Find<Label>(page, l => l.Text == $"You have {alerts.Count()} alert(s)"));
            var (popup, pvm) = OpenAlerts(page, vm);
            Assert.Equal(alerts.Count(), app.Ui(() => pvm.Alerts.Count));
            Assert.NotNull(app.Find<Label>(popup, l => l.Text == from + " sent you a friend request"));
            app.Tap(app.Find<Button>(popup, b => b.Text == "X"));
            // The X button must close the popup, leaving the popup stack empty.
            Assert.True(app.WaitUntil(() => PopupNavigation.Instance.PopupStack.Count == 0));
        }

        [Fact]
        public void FriendRequestAlert_AcceptAndDecline_RemoveTheRows_AndAnswerTheRequests()
        {
            var from = Requests("player.zoe", 2);
            var (page, vm) = Home("player.zoe");
            var (popup, pvm) = OpenAlerts(page, vm);
            app.Tap(RowButton(popup, from[0], "Accept"));
            app.Tap(RowButton(popup, from[1], "Decline"));
            // Accept and Decline both remove their rows, and the server no longer lists either
            // alert.
            Assert.True(app.WaitUntil(() => pvm.Alerts.All(a => a.Name != from[0] && a.Name != from[1])));
            Assert.DoesNotContain(app.Get("api/alerts", Token()), a => (string)a["Name"] == from[0] || (string)a["Name"] == from[1]);
            var friends = app.Get("api/friends", Token()).Select(f => (string)f["Name"]).ToList();
            Assert.Contains(from[0], friends);
            // Only the accepted sender becomes a friend; the declined one does not.
            Assert.DoesNotContain(from[1], friends);
        }

        [Fact]
        public void PaymentAlert_PayNowOpensThePayment_AndRunningSessionAlert_ContinueOpensTheDelivery()
        {
            var invoice = "Kit " + Guid.NewGuid();
            // An invoice for the whole of squad 2 raises a payment alert, named after the invoice,
            // for each member of that squad.
            app.Call(HttpMethod.Post, "api/invoices", Token("director"), new { Name = invoice, Amount = 12.5, EntireSquad = true, SquadID = 2 });
            var (page, vm) = Home("player.max");
            var (popup, pvm) = OpenAlerts(page, vm);
            app.Tap(RowButton(popup, invoice, "Pay"));
            var pay = app.WaitForPage<Mobile.Views.More.PaymentDetailPage>();
            // Pay must open the payment page for this invoice, checked by the invoice name on its
            // view model.
            Assert.True(app.WaitUntil(() => (pay.BindingContext as PaymentDetailPageViewModel)?.Invoice?.InvoiceName == invoice));

            var session = "Running " + Guid.NewGuid();
            // Starting a delivery as coach.ben leaves a running-session alert for that coach,
            // named after the session.
            app.Call(HttpMethod.Post, "api/sessions/deliver", Token("coach.ben"), new { Name = session, SquadID = 2, LocationID = 1, PreparedSessionID = 2 });
            (page, vm) = Home("coach.ben");
            (popup, pvm) = OpenAlerts(page, vm);
            app.Tap(RowButton(popup, session, "Continue"));
            var delivery = app.WaitForPage<Mobile.Views.Sessions.SessionDeliveryPage>();
            // The alert's RecordID is the delivered session's ID, which the delivery page must
            // load.
            var id = (int)app.Get("api/alerts", Token()).First(a => (string)a["Name"] == session)["RecordID"];
            Assert.True(app.WaitUntil(() => (delivery.BindingContext as SessionDeliveryPageViewModel)?.DeliveredSessionID == id));
        }

        [Fact]
        public void TappingAnAlert_ResolvesIt_AndTheBannerCountsOneLess()
        {
            var kate = Token("parent.kate");
            // The players checked are the three after the first three Users (player.mia,
            // player.leo, player.zoe); the first for whom the parent's link request returns true
            // is used, and First throws if none does.
            var player = Users.Skip(3).Take(3).First(u => (bool)app.Call(HttpMethod.Post, "api/parents/player/" + (int)app.Call(HttpMethod.Get, "api/me", Token(u))["UniqueReference"], kate));
            var (page, vm) = Home(player);
            var (popup, pvm) = OpenAlerts(page, vm);
            // Several alerts may share the parent's name from earlier runs, so the last one in the
            // list is taken.
            var alert = app.Ui(() => pvm.Alerts.Last(a => a.Name == "Kate Lee"));
            Assert.NotNull(app.Find<Label>(popup, l => l.Text == "Kate Lee" && l.BindingContext == alert));
            var before = app.Ui(() => pvm.Alerts.Count);
            // Tapping an alert row, not a button in it, resolves the alert and removes it from the
            // popup and from the server.
            app.Ui(() => app.Find<SfListView>(popup).RaiseItemTapped(alert));
            Assert.True(app.WaitUntil(() => !pvm.Alerts.Contains(alert)));
            Assert.DoesNotContain(app.Get("api/alerts", Token()), a => (int)a["ID"] == alert.ID);
            app.Tap(app.Find<Button>(popup, b => b.Text == "X"));
            // The banner drops by one once the popup closes, for example from 3 to 2.
            Assert.True(app.WaitUntil(() => vm.AlertCount == before - 1));
        }

        (PlayerProfilePage page, PlayerProfilePageViewModel vm) Profile()
        {
            // The profile opens from the Home page's title view as player.sam.
            var (home, hvm) = Home("player.sam");
            TapTitle(home, hvm.OpenPlayerProfileCommand);
            var page = app.WaitForPage<PlayerProfilePage>();
            return (page, app.Ui(() => (PlayerProfilePageViewModel)page.BindingContext));
        }

        [Fact]
        public void PlayerProfile_ShowsHeaderGradeScores_AndTheProfileAndAwardsPanels()
        {
            var (page, vm) = Profile();
            // Waits until assessments, selected awards and the grade name have all loaded before
            // reading the page.
            Assert.True(app.WaitUntil(() => vm.ProfileTestAssessments.Count > 0 && vm.Awards.Any(a => a.IsSelected) && vm.PlayerGrade?.GradeName != null));
            Assert.NotNull(app.Find<Label>(page, l => l.Text == vm.PlayerGrade.GradeName));
            Assert.NotNull(app.Find<Label>(page, l => l.Text == "Passing"));
            // The "#,#.00" format gives 1234.5 as "1,234.50" and 0.5 as ".50", with no leading
            // zero.
            Assert.NotNull(app.Find<Label>(page, l => l.Text == vm.TechScore.ToString("#,#.00")));
            app.Tap(app.Find<Button>(page, b => b.Text == "Awards"));
            Assert.True(app.WaitUntil(() => vm.ShowAwards && !vm.ShowProfile));
            // The awards the server says the player holds must be exactly the awards shown as
            // selected, compared as sorted ID lists.
            var held = app.Get("api/players/" + app.Ui(() => vm.PlayerID) + "/awards/0", Token());
            Assert.Equal(held.Select(a => (int)a["AwardID"]).OrderBy(i => i), app.Ui(() => vm.Awards.Where(a => a.IsSelected).Select(a => a.ID).OrderBy(i => i).ToList()));
        }

        [Fact]
        public void StatsPanel_ShowsChartsAttendanceUploadsAndMatches_AndAnUploadOpensItsPerformancePeriods()
        {
            var (page, vm) = Profile();
            app.Tap(app.Find<Button>(page, b => b.Text == "Stats"));
            // Every stats collection must be loaded, and attendance must have exactly two entries.
            Assert.True(app.WaitUntil(() => vm.ShowStats && vm.TrackerUploads.Count > 0 && vm.Matches.Count > 0 && vm.AttendanceData.Count == 2 && vm.ProfileData.Count > 0 && vm.PhysicalTesting.Count > 0));
            Assert.NotNull(app.Find<Label>(page, l => l.Text == "Hillside FC"));
            var upload = app.Find<Label>(page, l => l.Text == "U12 Lions v Hillside FC");
            // The upload's tap handler sits on the label's grandparent, the row view.
            TapOn(app.Ui(() => (View)upload.Parent.Parent));
            var period = app.WaitForPage<PerformancePeriodPagePage>();
            // The upload has two performance periods, and the page labels the first as "Period 1
            // of 2".
            Assert.True(app.WaitUntil(() => ((PerformancePeriodPageViewModel)period.BindingContext).PlayerData.Count == 2 && Views(period).OfType<Label>().Any(l => l.Text == "Period 1 of 2")));
            Assert.Contains(Views(period).OfType<Label>(), l => l.Text == "0.6");
        }

        [Fact]
        public void HarmlessMistakes_BlankPost_BlankComment_BlankReportReason()
        {
            var (page, vm) = Home("player.leo");
            // The server's post count before the blank attempts must match the count at the end,
            // showing no blank post was created.
            var count = app.Get("api/news", Token()).Count();
            TapTitle(page, vm.NewPostCommand);
            var post = app.WaitForPage<NewPostPage>();
            // Whitespace-only text counts as empty and brings up the "Empty Post" dialog instead
            // of posting.
            app.Ui(() => app.Find<Editor>(post).Text = "   ");
            TapOn(app.Find<Label>(post, l => l.Text == "Post"));
            Assert.True(app.WaitUntil(() => Dialogs.Shown.Any(d => d.Title == "Empty Post" || d.Message == "Empty Post")));
            // PageLog.Current shows the app stayed on the new-post page after the dialog.
            Assert.IsType<NewPostPage>(app.Ui(() => PageLog.Current));
            TapOn(app.Find<Label>(post, l => l.Text == "Cancel"));
            app.WaitForPage<HomeLandingPage>();

            // The target must be someone else's post with a body, since its row is found by body
            // text.
            var article = app.Ui(() => vm.NewsArticles.First(n => n.AuthorFirstName != "Leo" && !string.IsNullOrEmpty(n.Body)));
            var comments = app.Get($"api/news/{article.ID}/comments", Token()).Count();
            app.Ui(() => app.Find<SfListView>(page).RaiseItemTapped(article));
            var commentPage = app.WaitForPage<NewsCommentPage>();
            app.Ui(() => app.Find<Editor>(commentPage).Text = "  ");
            app.Tap(app.Find<Button>(commentPage, b => b.Text == "Send"));
            Assert.DoesNotContain(Views(commentPage).OfType<Label>(), l => l.Text == "  ");
            // A blank comment must neither appear on the page nor reach the server.
            Assert.Equal(comments, app.Get($"api/news/{article.ID}/comments", Token()).Count());
            app.Ui(() => commentPage.Navigation.PopAsync());
            app.WaitForPage<HomeLandingPage>();

            Dialogs.Answers.Enqueue("Report Post");
            TapOn(Tappable(Row(page, article.Body), vm.MoreCommand));
            var report = app.WaitForPage<ReportPostPage>();
            app.Type(app.Find<Entry>(report), " ");
            app.Tap(app.Find<Button>(report));
            // A blank report reason gives the app's Error toast and leaves the report page open.
            Assert.True(app.WaitUntil(() => UserDialogs.Toasts.Contains(Mobile.Resources.AppResources.Error)));
            Assert.IsType<ReportPostPage>(app.Ui(() => PageLog.Current));
            Assert.Equal(count, app.Get("api/news", Token()).Count());
        }
    }
}
