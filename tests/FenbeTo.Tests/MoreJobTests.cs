using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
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

        readonly int errors = MainLoop.Errors.Length;

        // The tests end here: nothing the user did threw on the main loop.
        void NoErrors() => Assert.Empty(MainLoop.Errors.Skip(errors));

        // Signs in and opens the More tab.
        MoreLandingPage More(string user, string password)
        {
            UserDialogs.Toasts.Clear();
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
            Assert.Equal("100001", vm.UniqueReference);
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
            NoErrors();
        }

        string Token => app.Ui(() => FenbeTo.Mobile.Helpers.Settings.AccessToken);

        [Fact]
        public void O2_Locations_ListAndAddWithAddressFromTheMapsService()
        {
            var list = Open<LocationListPage>(More("director", "Director1!"), "Locations");
            List(list, "Locations", o => ((LocationDTO)o).Name == "Riverside Park Pitch 1");
            app.Ui(() => app.Find<ImageButton>(list).Command.Execute(null));
            var add = app.WaitForPage<LocationAddPage>();
            var name = "Pitch " + Guid.NewGuid().ToString("N").Substring(0, 6);
            var entries = app.Ui(() => AppHost.Views(add).OfType<Entry>().ToList());
            app.Type(entries[0], name);
            app.Type(entries[1], "Hillside");
            app.Ui(() => entries[1].ReturnCommand.Execute(null));
            var places = List(add, "Places", o => ((FenbeTo.DTO.Core.GooglePlaceAutoCompletePrediction)o).PlaceId == "place-2");
            app.Ui(() => places.RaiseItemTapped(places.ItemsSource.Cast<object>().First()));
            Assert.True(app.WaitUntil(() => entries[1].Text == "Hillside Road, Exampleton EX5 6EF"));
            app.Tap(app.Find<Button>(add));
            list = app.WaitForPage<LocationListPage>();
            List(list, "Locations", o => ((LocationDTO)o).Name == name);
            var stored = app.Get("api/locations", Token).First(l => (string)l["Name"] == name);
            Assert.Equal("51.523,-0.1105", (string)stored["LongitudeLatitude"]);
            NoErrors();
        }

        // Taps the squad (expands it), then the action row with the text.
        void SquadAction(SquadListPage page, string action, string name = "U12 Lions")
        {
            var list = List(page, "Squads", o => ((SquadDTO)o).Name == name);
            var squad = app.Ui(() => list.ItemsSource.Cast<SquadDTO>().First(x => x.Name == name));
            if (!app.Ui(() => squad.IsExpanded)) app.Ui(() => list.RaiseItemTapped(squad));
            TapOn(app.Ui(() => Row(page, action)));
        }

        // Picks the player on the single-choice player picker.
        void PickPlayer(string firstName)
        {
            var picker = app.WaitForPage<SelectPlayerPage>();
            var list = List(picker, "Players", o => ((ApplicationUserDTO)o).FirstName == firstName);
            app.Ui(() => list.RaiseItemTapped(list.ItemsSource.Cast<ApplicationUserDTO>().First(p => p.FirstName == firstName)));
        }

        void Back() => app.Ui(() => PageLog.Current.Navigation.PopAsync());

        [Fact]
        public void O3_Squads_CountsAndEachAction()
        {
            var squads = Open<SquadListPage>(More("coach.anna", "CoachAnna1!"), "Squads");
            var list = List(squads, "Squads", o => ((SquadDTO)o).Name == "U12 Lions");
            Assert.Equal(3, app.Ui(() => list.ItemsSource.Cast<SquadDTO>().First().PlayerCount));
            SquadAction(squads, "Physical Testing");
            app.WaitForPage<FenbeTo.Mobile.Views.Testing.PhysicalTestingHistory>(); Back();
            SquadAction(squads, "Player Scoring");
            app.WaitForPage<FenbeTo.Mobile.Views.Testing.ProfileHistory>(); Back();
            SquadAction(squads, "Psychometric Analysis");
            app.WaitForPage<FenbeTo.Mobile.Views.Testing.QuestionnaireHistory>(); Back();
            SquadAction(squads, "Player Invoice");
            PickPlayer("Leo");
            var payments = app.WaitForPage<PaymentListPage>(p => p.Title == "Leo Brown");
            List(payments, "Payments", o => ((InvoiceRecipientDTO)o).InvoiceName == "Spring term fees"); Back();
            SquadAction(squads, "Player Profile");
            PickPlayer("Mia");
            app.WaitForPage<FenbeTo.Mobile.Views.Home.PlayerProfilePage>();
            NoErrors();
        }

        // Fills the invoice page: name, notes and amount.
        FenbeTo.Mobile.Views.Invoices.InvoiceAddPage FillInvoice(string name, string amount)
        {
            var add = app.WaitForPage<FenbeTo.Mobile.Views.Invoices.InvoiceAddPage>();
            var entries = app.Ui(() => AppHost.Views(add).OfType<Entry>().ToList());
            app.Type(entries[0], name);
            app.Ui(() => app.Find<Editor>(add).Text = "Notes for " + name);
            app.Type(entries[1], amount);
            return add;
        }

        static string Unique(string name) => name + " " + Guid.NewGuid().ToString("N").Substring(0, 6);

        [Fact]
        public void O6_Invoices_ListCreateForASquadAndEdit()
        {
            var list = Open<FenbeTo.Mobile.Views.Invoices.InvoiceListPage>(More("director", "Director1!"), "Invoices");
            List(list, "Invoices", o => ((InvoiceDTO)o).Name == "Spring term fees");
            app.Ui(() => list.ToolbarItems[0].Command.Execute(null));
            var name = Unique("Tour");
            var add = FillInvoice(name, "45");
            app.Ui(() => AppHost.Views(add).OfType<Switch>().Last().IsToggled = true);
            TapOn(app.Ui(() => AppHost.Views(add).OfType<Grid>().First(g => g.GestureRecognizers.Any())));
            var squads = app.WaitForPage<SelectSquadPage>();
            var squadList = List(squads, "Squads", o => ((SquadDTO)o).Name == "U14 Tigers");
            app.Ui(() => squadList.RaiseItemTapped(squadList.ItemsSource.Cast<SquadDTO>().First(x => x.Name == "U14 Tigers")));
            app.WaitForPage<FenbeTo.Mobile.Views.Invoices.InvoiceAddPage>();
            app.Tap(app.Find<Button>(add, b => b.Text == "Save"));
            list = app.WaitForPage<FenbeTo.Mobile.Views.Invoices.InvoiceListPage>();
            var shown = List(list, "Invoices", o => ((InvoiceDTO)o).Name == name);
            var invoice = app.Ui(() => shown.ItemsSource.Cast<InvoiceDTO>().First(x => x.Name == name));
            Assert.Equal(45m, invoice.Amount);
            var billed = app.Get($"api/invoices/{invoice.ID}/recipients", Token).Select(r => (string)r["RecipientFirstName"]).ToList();
            Assert.Equal(new[] { "Max", "Zoe" }, billed.OrderBy(x => x));

            app.Ui(() => shown.RaiseItemTapped(invoice));
            add = app.WaitForPage<FenbeTo.Mobile.Views.Invoices.InvoiceAddPage>(p => p.Title == name);
            app.Type(app.Find<Entry>(add), name + " trip");
            app.Tap(app.Find<Button>(add, b => b.Text == "Save"));
            list = app.WaitForPage<FenbeTo.Mobile.Views.Invoices.InvoiceListPage>();
            List(list, "Invoices", o => ((InvoiceDTO)o).Name == name + " trip");
            Assert.Equal(name + " trip", (string)app.Get($"api/invoices/{invoice.ID}", Token)["Name"]);
            NoErrors();
        }

        [Fact]
        public void O7_InvoiceRecipients_ChosenOnThePlayerPicker()
        {
            var list = Open<FenbeTo.Mobile.Views.Invoices.InvoiceListPage>(More("director", "Director1!"), "Invoices");
            app.Ui(() => list.ToolbarItems[0].Command.Execute(null));
            var name = Unique("Camp");
            var add = FillInvoice(name, "30");
            app.Tap(app.Find<Button>(add, b => b.Text.StartsWith("Recipients")));
            var page = app.WaitForPage<FenbeTo.Mobile.Views.Invoices.InvoiceRecipientPage>();
            app.Tap(app.Find<Button>(page));
            var picker = app.WaitForPage<SelectPlayerPage>();
            var squadList = List(picker, "Squads", o => ((SquadDTO)o).Name == "U14 Tigers");
            app.Ui(() => squadList.RaiseItemTapped(squadList.ItemsSource.Cast<SquadDTO>().First(x => x.Name == "U14 Tigers")));
            var players = List(picker, "Players", o => ((ApplicationUserDTO)o).FirstName == "Zoe");
            app.Ui(() => players.RaiseItemTapped(players.ItemsSource.Cast<ApplicationUserDTO>().First(x => x.FirstName == "Zoe")));
            app.Tap(app.Find<Button>(picker, b => b.Text == "Done"));
            page = app.WaitForPage<FenbeTo.Mobile.Views.Invoices.InvoiceRecipientPage>();
            List(page, "InvoiceRecipients", o => ((InvoiceRecipientDTO)o).RecipientFirstName == "Zoe");
            Toasted(Mobile.Resources.AppResources.Saved);
            var id = app.Ui(() => ((InvoiceRecipientPageViewModel)page.BindingContext).InvoiceRecipients[0].InvoiceID);
            var stored = app.Get($"api/invoices/{id}/recipients", Token).Single();
            Assert.Equal("Zoe", (string)stored["RecipientFirstName"]);
            Assert.Equal(30m, (decimal)stored["Amount"]);
            NoErrors();
        }

        // Director: Squads, the squad, Player Invoice, the player: the player's payments.
        PaymentListPage PlayerPayments(string firstName, string squad)
        {
            var squads = Open<SquadListPage>(More("director", "Director1!"), "Squads");
            SquadAction(squads, "Player Invoice", squad);
            PickPlayer(firstName);
            return app.WaitForPage<PaymentListPage>(p => p.Title.StartsWith(firstName));
        }

        // A recurring invoice for one player, made as O6b does it (Player Invoice, "+", Save).
        InvoiceRecipientDTO InvoicePlayer(string firstName, string squad, string name)
        {
            var payments = PlayerPayments(firstName, squad);
            TapOn(app.Find<Frame>(payments, f => f.GestureRecognizers.Any()));
            var add = FillInvoice(name, "12.50");
            app.Ui(() => AppHost.Views(add).OfType<Switch>().First().IsToggled = true);
            app.Tap(app.Find<Button>(add, b => b.Text == "Save"));
            payments = app.WaitForPage<PaymentListPage>();
            var list = List(payments, "Payments", o => ((InvoiceRecipientDTO)o).InvoiceName == name);
            return app.Ui(() => list.ItemsSource.Cast<InvoiceRecipientDTO>().First(x => x.InvoiceName == name));
        }

        [Fact]
        public void O4_Payments_OnePlayersWithANewInvoice_AndOwn()
        {
            var name = Unique("Boots");
            var payment = InvoicePlayer("Leo", "U12 Lions", name);
            Assert.Equal(12.5m, payment.Amount);
            Assert.Equal(FenbeTo.DTO.Core.InvoiceState.Pending, payment.Status);
            Assert.Contains(app.Get("api/players/00000000-0000-4000-8000-000000000006/payments", Token), p => (string)p["InvoiceName"] == name);

            var own = Open<PaymentListPage>(More("player.leo", "PlayerLeo1!"), "Payments");
            List(own, "Payments", o => ((InvoiceRecipientDTO)o).InvoiceName == name);
            List(own, "Payments", o => ((InvoiceRecipientDTO)o).InvoiceName == "Spring term fees");
            NoErrors();
        }

        [Fact]
        public void O5_PaymentDetail_PayAutoChargeAndMarkPaid()
        {
            var name = Unique("Kit");
            InvoicePlayer("Max", "U14 Tigers", name);

            var own = Open<PaymentListPage>(More("player.max", "PlayerMax1!"), "Payments");
            var list = List(own, "Payments", o => ((InvoiceRecipientDTO)o).InvoiceName == name);
            var payment = app.Ui(() => list.ItemsSource.Cast<InvoiceRecipientDTO>().First(x => x.InvoiceName == name));
            app.Ui(() => list.RaiseItemTapped(payment));
            var detail = app.WaitForPage<PaymentDetailPage>();
            var pay = app.Find<Button>(detail, b => b.Text == Mobile.Resources.AppResources.Pay);
            Assert.True(app.Ui(() => pay.IsVisible));
            app.Tap(pay);
            Assert.EndsWith("/pay/" + payment.ID, Xamarin.Essentials.Browser.LastOpened);
            app.Ui(() => app.Find<Switch>(detail).IsToggled = true);
            Toasted(Mobile.Resources.AppResources.Saved);
            Assert.True((bool)app.Get($"api/payments/{payment.ID}", Token)["AutoChargeCard"]);
            Assert.Equal(0, (int)app.Get($"api/payments/{payment.ID}", Token)["Status"]);

            list = List(PlayerPayments("Max", "U14 Tigers"), "Payments", o => ((InvoiceRecipientDTO)o).ID == payment.ID);
            app.Ui(() => list.RaiseItemTapped(list.ItemsSource.Cast<InvoiceRecipientDTO>().First(x => x.ID == payment.ID)));
            detail = app.WaitForPage<PaymentDetailPage>();
            app.Tap(app.Find<Button>(detail, b => b.Text == Mobile.Resources.AppResources.MarkPaid));
            Toasted(Mobile.Resources.AppResources.Saved);
            Assert.Equal(1, (int)app.Get($"api/payments/{payment.ID}", Token)["Status"]);
            NoErrors();
        }

        JToken Post(string path, object body)
        {
            var reply = app.Http.PostAsync(path, new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json")).Result;
            var text = reply.Content.ReadAsStringAsync().Result;
            return string.IsNullOrEmpty(text) ? null : JToken.Parse(text);
        }

        // A new account of the academy (a parent, or an approved player of U12 Lions) and its reference number.
        int NewUser(string kind, string user)
        {
            Post("api/registration/1/" + kind, new { FirstName = "New", LastName = user, UserName = user, Password = "Secret1!", ConfirmPassword = "Secret1!", DateOfBirth = "2014-05-01", SquadIdentifier = 1 });
            if (kind == "player") Post($"test/registrations/{user}/approve?password=Secret1!", null);
            return (int)app.Get("api/me", TokenOf(user))["UniqueReference"];
        }

        string TokenOf(string user) => (string)JToken.Parse(app.Http.PostAsync("connect/token", new FormUrlEncodedContent(new Dictionary<string, string>
            { ["client_id"] = "app", ["grant_type"] = "password", ["username"] = user, ["password"] = "Secret1!" })).Result.Content.ReadAsStringAsync().Result)["access_token"];

        // Opens the add form from the toolbar and types the code twice.
        void AddByCode(Page page, string code, string again)
        {
            app.Ui(() => page.ToolbarItems[0].Command.Execute(null));
            var entries = app.Ui(() => AppHost.Views(page).OfType<Entry>().ToList());
            app.Type(entries[0], code);
            app.Type(entries[1], again);
            app.Tap(app.Find<Button>(page));
        }

        [Fact]
        public void O8_ParentAddsAndVerifiesAPlayer_PlayerLinksAParent()
        {
            var id = Guid.NewGuid().ToString("N").Substring(0, 6);
            int player = NewUser("player", "pl" + id), parent = NewUser("parent", "pa" + id), other = NewUser("parent", "pb" + id);
            var players = Open<FenbeTo.Mobile.Views.Parents.PlayerPage>(More("pa" + id, "Secret1!"), "Players");
            AddByCode(players, player.ToString(), player.ToString());
            Toasted("Player Added");
            var list = List(players, "PlayerList", o => ((ApplicationUserDTO)o).LastName == "pl" + id);
            var row = app.Ui(() => list.ItemsSource.Cast<ApplicationUserDTO>().Single());
            Assert.False(row.IsParentPlayerLinked);
            var alert = (string)app.Get("api/alerts", TokenOf("pl" + id)).First()["Text"];
            Dialogs.Answers.Enqueue(alert.Substring(alert.Length - 6));
            app.Ui(() => list.RaiseItemTapped(row));
            TapOn(app.Ui(() => Row(players, "Player Profile")));
            Toasted("Successful");
            app.WaitForPage<FenbeTo.Mobile.Views.Home.PlayerProfilePage>();
            Assert.True((bool)app.Get("api/players", TokenOf("pa" + id)).Single()["IsParentPlayerLinked"]);

            var parents = Open<FenbeTo.Mobile.Views.Parents.ParentPage>(More("pl" + id, "Secret1!"), "Parents");
            List(parents, "ParentList", o => ((ApplicationUserDTO)o).LastName == "pa" + id);
            AddByCode(parents, other.ToString(), other.ToString());
            Toasted("Parent Linked");
            List(parents, "ParentList", o => ((ApplicationUserDTO)o).LastName == "pb" + id);
            Assert.Equal(2, app.Get("api/parents", Token).Count());
            NoErrors();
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
            NoErrors();
        }
    }
}
