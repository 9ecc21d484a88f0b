using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using Acr.UserDialogs;
using Android.Host;
using FenbeTo.DTO.Shared;
using FenbeTo.Mobile.ViewModels;
using FenbeTo.Mobile.Views.Accounts;
using FenbeTo.Mobile.Views.Common;
using FenbeTo.Mobile.Views.Home;
using FenbeTo.Mobile.Views.Invoices;
using FenbeTo.Mobile.Views.More;
using FenbeTo.Mobile.Views.Parents;
using FenbeTo.Mobile.Views.Testing;
using Newtonsoft.Json.Linq;
using Syncfusion.ListView.XForms;
using Xamarin.Forms;
using Xunit;
using R = FenbeTo.Mobile.Resources.AppResources;

namespace FenbeTo.Tests
{
    [Collection("app")]
    public class MoreJobTests
    {
        readonly AppHost app;
        readonly int errors = MainLoop.Errors.Length;

        public MoreJobTests(AppHost app) => this.app = app;

        // Nothing the user did threw on the main loop (the local store's own start-up race aside).
        void NoErrors() => Assert.Empty(MainLoop.Errors.Skip(errors));

        string Token => app.Ui(() => FenbeTo.Mobile.Helpers.Settings.AccessToken);

        static string Unique(string name) => name + " " + Guid.NewGuid().ToString("N").Substring(0, 6);

        // Signs in and opens the More tab.
        MoreLandingPage More(string user, string password)
        {
            UserDialogs.Toasts.Clear();
            var tabs = app.SignIn(user, password);
            var tab = app.Ui(() => tabs.Children.First(c => c.Title == "More"));
            app.Ui(() => tabs.CurrentPage = tab);
            return app.Ui(() => (MoreLandingPage)((NavigationPage)tab).RootPage);
        }

        // Taps the view's gesture, as a finger would.
        void TapOn(View view) => app.Ui(() => { var g = view.GestureRecognizers.OfType<TapGestureRecognizer>().First(); g.Command.Execute(g.CommandParameter); });

        // The tappable row (or link) that shows the text.
        View Row(Page page, string text) => app.Find<View>(page, v => v.GestureRecognizers.OfType<TapGestureRecognizer>().Any()
            && (v is Label l && l.Text == text || v is Layout<View> g && g.Children.OfType<Label>().Any(x => x.Text == text)));

        T Open<T>(Page page, string text) where T : Page
        {
            TapOn(Row(page, text));
            return app.WaitForPage<T>();
        }

        // The list bound to the named collection, once it shows an item that matches.
        SfListView List<T>(Page page, string source, Func<T, bool> match)
        {
            SfListView list = null;
            Assert.True(app.WaitUntil(() => (list = AppHost.Views(page).OfType<SfListView>().FirstOrDefault(l => l.IsSet(SfListView.ItemsSourceProperty)
                && l.BindingContext?.GetType().GetProperty(source)?.GetValue(l.BindingContext) == l.ItemsSource)) != null
                && list.ItemsSource.OfType<T>().Any(match)), $"{source} shows no such item");
            return list;
        }

        // Taps the first item of the list that matches, and returns it.
        T TapItem<T>(Page page, string source, Func<T, bool> match)
        {
            var list = List(page, source, match);
            return app.Ui(() => { var item = list.ItemsSource.OfType<T>().First(match); list.RaiseItemTapped(item); return item; });
        }

        void Toasted(string text) => Assert.True(app.WaitUntil(() => UserDialogs.Toasts.Contains(text)), $"no toast {text}: {string.Join(", ", UserDialogs.Toasts)}");

        void Write(Editor editor, string text) => app.Ui(() => editor.Text = text);

        void Back() => app.Ui(() => PageLog.Current.Navigation.PopAsync());

        [Fact]
        public void MoreMenuByRole_DigitalId_TermsPrivacy_Settings()
        {
            var more = More("director", "Director1!");
            bool Shown(string text) => app.Ui(() => Row(more, text).IsVisible);
            Assert.True(Shown("Locations") && Shown("Squads") && Shown("Invoices") && Shown("Settings") && Shown("Contact Us"));
            Assert.False(Shown("Payments") || Shown("Parents") || Shown("Players"));
            Assert.Equal("100001", app.Ui(() => ((MoreLandingPageViewModel)more.BindingContext).UniqueReference));
            app.Find<FFImageLoading.Forms.CachedImage>(more, i => i.Source is StreamImageSource);

            TapOn(Row(more, "Terms & Conditions"));
            var terms = Xamarin.Essentials.Browser.LastOpened;
            Assert.StartsWith("http", terms);
            TapOn(Row(more, "Privacy Policy"));
            Assert.NotEqual(terms, Xamarin.Essentials.Browser.LastOpened);
            Open<ChangeEmailPage>(Open<MoreSettingsPage>(more, "Settings"), "Change email");

            more = More("player.mia", "PlayerMia1!");
            Assert.True(Shown("Payments") && Shown("Parents"));
            Assert.False(Shown("Locations") || Shown("Players"));
            NoErrors();
        }

        [Fact]
        public void Locations_ListAndAddWithAddressFromTheMapsService()
        {
            var list = Open<LocationListPage>(More("director", "Director1!"), "Locations");
            List<LocationDTO>(list, "Locations", l => l.Name == "Riverside Park Pitch 1");
            app.Ui(() => app.Find<ImageButton>(list).Command.Execute(null));
            var add = app.WaitForPage<LocationAddPage>();
            var name = Unique("Pitch");
            var entries = app.Ui(() => AppHost.Views(add).OfType<Entry>().ToList());
            app.Type(entries[0], name);
            app.Type(entries[1], "Hillside");
            app.Ui(() => entries[1].ReturnCommand.Execute(null));
            TapItem<FenbeTo.DTO.Core.GooglePlaceAutoCompletePrediction>(add, "Places", p => p.PlaceId == "place-2");
            Assert.True(app.WaitUntil(() => entries[1].Text == "Hillside Road, Exampleton EX5 6EF"));
            app.Tap(app.Find<Button>(add));
            list = app.WaitForPage<LocationListPage>();
            TapItem<LocationDTO>(list, "Locations", l => l.Name == name);
            add = app.WaitForPage<LocationAddPage>();
            Write(app.Find<Editor>(add), "Gate on Hillside Road");
            app.Tap(app.Find<Button>(add));
            List<LocationDTO>(app.WaitForPage<LocationListPage>(), "Locations", l => l.Name == name && l.Description == "Gate on Hillside Road");
            var stored = app.Get("api/locations", Token).Single(l => (string)l["Name"] == name);
            Assert.Equal("51.523,-0.1105", (string)stored["LongitudeLatitude"]);
            Assert.Equal("Gate on Hillside Road", (string)stored["Description"]);
            NoErrors();
        }

        // Expands the squad, then taps its action.
        void SquadAction(SquadListPage page, string action, string name = "U12 Lions")
        {
            var list = List<SquadDTO>(page, "Squads", s => s.Name == name);
            var squad = app.Ui(() => list.ItemsSource.OfType<SquadDTO>().First(s => s.Name == name));
            if (!app.Ui(() => squad.IsExpanded)) app.Ui(() => list.RaiseItemTapped(squad));
            TapOn(Row(page, action));
        }

        void PickPlayer(string firstName) => TapItem<ApplicationUserDTO>(app.WaitForPage<SelectPlayerPage>(), "Players", p => p.FirstName == firstName);

        [Fact]
        public void Squads_CountsAndEachAction()
        {
            var squads = Open<SquadListPage>(More("coach.anna", "CoachAnna1!"), "Squads");
            List<SquadDTO>(squads, "Squads", s => s.Name == "U12 Lions" && s.PlayerCount == 3 && s.CoachCount == 1);
            SquadAction(squads, "Physical Testing");
            app.WaitForPage<PhysicalTestingHistory>(); Back();
            SquadAction(squads, "Player Scoring");
            app.WaitForPage<ProfileHistory>(); Back();
            SquadAction(squads, "Psychometric Analysis");
            app.WaitForPage<QuestionnaireHistory>(); Back();
            SquadAction(squads, "Player Invoice");
            PickPlayer("Leo");
            List<InvoiceRecipientDTO>(app.WaitForPage<PaymentListPage>(p => p.Title == "Leo Brown"), "Payments", p => p.InvoiceName == "Spring term fees");
            Back();
            SquadAction(squads, "Player Profile");
            PickPlayer("Mia");
            app.WaitForPage<PlayerProfilePage>();
            NoErrors();
        }

        // Fills the invoice page's name, notes and amount.
        InvoiceAddPage FillInvoice(string name, string amount)
        {
            var add = app.WaitForPage<InvoiceAddPage>();
            var entries = app.Ui(() => AppHost.Views(add).OfType<Entry>().ToList());
            app.Type(entries[0], name);
            Write(app.Find<Editor>(add), "Notes for " + name);
            app.Type(entries[1], amount);
            return add;
        }

        InvoiceAddPage NewInvoice(string name, string amount, bool entireSquad)
        {
            var list = Open<InvoiceListPage>(More("director", "Director1!"), "Invoices");
            List<InvoiceDTO>(list, "Invoices", i => i.Name == "Spring term fees");
            app.Ui(() => list.ToolbarItems[0].Command.Execute(null));
            var add = FillInvoice(name, amount);
            app.Ui(() => AppHost.Views(add).OfType<Switch>().Last().IsToggled = entireSquad);
            return add;
        }

        void Save(Page page) => app.Tap(app.Find<Button>(page, b => b.Text == R.Save));

        [Fact]
        public void Invoices_ListCreateForASquadAndEdit()
        {
            var name = Unique("Tour");
            var add = NewInvoice(name, "45", true);
            TapOn(app.Ui(() => AppHost.Views(add).OfType<Grid>().First(g => g.GestureRecognizers.Any())));
            TapItem<SquadDTO>(app.WaitForPage<SelectSquadPage>(), "Squads", s => s.Name == "U14 Tigers");
            app.WaitForPage<InvoiceAddPage>();
            Save(add);
            var list = app.WaitForPage<InvoiceListPage>();
            var invoice = TapItem<InvoiceDTO>(list, "Invoices", i => i.Name == name && i.Amount == 45m);
            var billed = app.Get($"api/invoices/{invoice.ID}/recipients", Token).Select(r => (string)r["RecipientFirstName"]);
            Assert.Equal(new[] { "Max", "Zoe" }, billed.OrderBy(x => x));

            add = app.WaitForPage<InvoiceAddPage>(p => p.Title == name);
            app.Type(app.Find<Entry>(add), name + " trip");
            Save(add);
            list = app.WaitForPage<InvoiceListPage>();
            Assert.True(app.WaitUntil(() => AppHost.Views(list).OfType<Label>().Any(l => l.Text == name + " trip")));
            Assert.Equal(name + " trip", (string)app.Get($"api/invoices/{invoice.ID}", Token)["Name"]);
            NoErrors();
        }

        [Fact]
        public void InvoiceRecipients_ChosenOnThePlayerPicker()
        {
            var name = Unique("Camp");
            app.Tap(app.Find<Button>(NewInvoice(name, "30", false), b => b.Text.StartsWith("Recipients")));
            var page = app.WaitForPage<InvoiceRecipientPage>(p => ((InvoiceRecipientPageViewModel)p.BindingContext).Title == name);
            app.Tap(app.Find<Button>(page));
            var picker = app.WaitForPage<SelectPlayerPage>();
            TapItem<SquadDTO>(picker, "Squads", s => s.Name == "U14 Tigers");
            TapItem<ApplicationUserDTO>(picker, "Players", p => p.FirstName == "Zoe");
            app.Tap(app.Find<Button>(picker, b => b.Text == "Done"));
            List<InvoiceRecipientDTO>(app.WaitForPage<InvoiceRecipientPage>(), "InvoiceRecipients", r => r.RecipientFirstName == "Zoe");
            Toasted(R.Saved);
            var id = app.Ui(() => ((InvoiceRecipientPageViewModel)page.BindingContext).InvoiceRecipients.Single().InvoiceID);
            var stored = app.Get($"api/invoices/{id}/recipients", Token).Single();
            Assert.Equal("Zoe", (string)stored["RecipientFirstName"]);
            Assert.Equal(30m, (decimal)stored["Amount"]);
            NoErrors();
        }

        // Director: Squads, the squad, Player Invoice, the player: the player's payments.
        PaymentListPage PlayerPayments(string firstName, string squad)
        {
            SquadAction(Open<SquadListPage>(More("director", "Director1!"), "Squads"), "Player Invoice", squad);
            PickPlayer(firstName);
            return app.WaitForPage<PaymentListPage>(p => p.Title.StartsWith(firstName));
        }

        // A recurring invoice for one player, made as O6b does it (Player Invoice, "+", Save).
        InvoiceRecipientDTO InvoicePlayer(string firstName, string squad, string name)
        {
            TapOn(app.Find<Frame>(PlayerPayments(firstName, squad), f => f.GestureRecognizers.Any()));
            var add = FillInvoice(name, "12.50");
            app.Ui(() => AppHost.Views(add).OfType<Switch>().First().IsToggled = true);
            Save(add);
            var list = List<InvoiceRecipientDTO>(app.WaitForPage<PaymentListPage>(), "Payments", p => p.InvoiceName == name);
            return app.Ui(() => list.ItemsSource.OfType<InvoiceRecipientDTO>().First(p => p.InvoiceName == name));
        }

        [Fact]
        public void Payments_OnePlayersWithANewInvoice_AndOwn()
        {
            var name = Unique("Boots");
            var payment = InvoicePlayer("Leo", "U12 Lions", name);
            Assert.Equal(12.5m, payment.Amount);
            Assert.Equal(FenbeTo.DTO.Core.InvoiceState.Pending, payment.Status);
            Assert.Contains(app.Get($"api/players/{payment.RecipientID}/payments", Token), p => (string)p["InvoiceName"] == name);

            var own = Open<PaymentListPage>(More("player.leo", "PlayerLeo1!"), "Payments");
            List<InvoiceRecipientDTO>(own, "Payments", p => p.InvoiceName == name);
            List<InvoiceRecipientDTO>(own, "Payments", p => p.InvoiceName == "Spring term fees");
            NoErrors();
        }

        [Fact]
        public void PaymentDetail_PayAutoChargeAndMarkPaid()
        {
            var name = Unique("Kit");
            InvoicePlayer("Max", "U14 Tigers", name);

            var payment = TapItem<InvoiceRecipientDTO>(Open<PaymentListPage>(More("player.max", "PlayerMax1!"), "Payments"), "Payments", p => p.InvoiceName == name);
            var detail = app.WaitForPage<PaymentDetailPage>();
            var pay = app.Find<Button>(detail, b => b.Text == R.Pay);
            Assert.True(app.Ui(() => pay.IsVisible));
            app.Tap(pay);
            Assert.EndsWith("/pay/" + payment.ID, Xamarin.Essentials.Browser.LastOpened);
            app.Ui(() => app.Find<Switch>(detail).IsToggled = true);
            Toasted(R.Saved);
            var stored = app.Get($"api/payments/{payment.ID}", Token);
            Assert.True((bool)stored["AutoChargeCard"]);
            Assert.Equal(0, (int)stored["Status"]);

            TapItem<InvoiceRecipientDTO>(PlayerPayments("Max", "U14 Tigers"), "Payments", p => p.ID == payment.ID);
            app.Tap(app.Find<Button>(app.WaitForPage<PaymentDetailPage>(), b => b.Text == R.MarkPaid));
            Toasted(R.Saved);
            Assert.Equal(1, (int)app.Get($"api/payments/{payment.ID}", Token)["Status"]);
            NoErrors();
        }

        string TokenOf(string user) => app.Token(user, "Secret1!");

        // A new account of the academy (a parent, or an approved player of U12 Lions) and its reference number.
        int NewUser(string kind, string user)
        {
            app.Call(HttpMethod.Post, "api/registration/1/" + kind, null, new StringContent(new JObject { ["FirstName"] = "New", ["LastName"] = user, ["UserName"] = user, ["Password"] = "Secret1!",
                ["ConfirmPassword"] = "Secret1!", ["DateOfBirth"] = "2014-05-01", ["SquadIdentifier"] = 1 }.ToString(), System.Text.Encoding.UTF8, "application/json"));
            if (kind == "player") app.Call(HttpMethod.Post, $"test/registrations/{user}/approve?password=Secret1!");
            return (int)app.Get("api/me", TokenOf(user))["UniqueReference"];
        }

        // Opens the add form from the toolbar, types the code twice and taps Add.
        void AddByCode(Page page, string code, string again)
        {
            app.Ui(() => page.ToolbarItems[0].Command.Execute(null));
            var entries = app.Ui(() => AppHost.Views(page).OfType<Entry>().ToList());
            app.Type(entries[0], code);
            app.Type(entries[1], again);
            app.Tap(app.Find<Button>(page));
        }

        [Fact]
        public void ParentAddsAndVerifiesAPlayer_PlayerLinksAParent()
        {
            var id = Guid.NewGuid().ToString("N").Substring(0, 6);
            int player = NewUser("player", "pl" + id), other = NewUser("parent", "pb" + id);
            NewUser("parent", "pa" + id);
            var players = Open<PlayerPage>(More("pa" + id, "Secret1!"), "Players");
            AddByCode(players, player.ToString(), player.ToString());
            Toasted("Player Added");
            var alert = (string)app.Get("api/alerts", TokenOf("pl" + id)).First()["Text"];
            Dialogs.Answers.Enqueue(alert.Substring(alert.Length - 6));
            TapItem<ApplicationUserDTO>(players, "PlayerList", p => p.LastName == "pl" + id && !p.IsParentPlayerLinked);
            TapOn(Row(players, "Player Profile"));
            Toasted("Successful");
            app.WaitForPage<PlayerProfilePage>();
            Assert.True((bool)app.Get("api/players", TokenOf("pa" + id)).Single()["IsParentPlayerLinked"]);

            var parents = Open<ParentPage>(More("pl" + id, "Secret1!"), "Parents");
            List<ApplicationUserDTO>(parents, "ParentList", p => p.LastName == "pa" + id);
            AddByCode(parents, other.ToString(), other.ToString());
            Toasted("Parent Linked");
            List<ApplicationUserDTO>(parents, "ParentList", p => p.LastName == "pb" + id);
            Assert.Equal(2, app.Get("api/parents", Token).Count());
            NoErrors();
        }

        [Fact]
        public void ContactUs_StoresATicket()
        {
            var support = Open<SupportPage>(More("player.leo", "PlayerLeo1!"), "Contact Us");
            var subject = Unique("Kit size");
            app.Type(app.Find<Entry>(support), subject);
            Write(app.Find<Editor>(support), "My shirt is too small.");
            app.Tap(app.Find<Button>(support));
            Assert.True(app.WaitUntil(() => Dialogs.Shown.Any(d => d.Message == R.Sent)));
            Assert.Contains(app.Get("test/support"), t => (string)t["Subject"] == subject);
            NoErrors();
        }

        [Fact]
        public void HarmlessMistakes_AreToldAndNothingIsStored()
        {
            var support = Open<SupportPage>(More("player.leo", "PlayerLeo1!"), "Contact Us");
            var tickets = app.Get("test/support").Count();
            Write(app.Find<Editor>(support), "No subject given");
            app.Tap(app.Find<Button>(support));
            Toasted("Data Missing");
            Assert.Equal(tickets, app.Get("test/support").Count());

            var parents = Open<ParentPage>(More("player.leo", "PlayerLeo1!"), "Parents");
            AddByCode(parents, "100009", "");
            Toasted("Code Missing");
            AddByCode(parents, "100009", "100008");
            Toasted("Code Mismatch");
            AddByCode(parents, "12a", "12a");
            Toasted("Failed");
            Assert.DoesNotContain(app.Get("api/parents", Token), p => (string)p["UserName"] == "parent.kate");
            var players = Open<PlayerPage>(More("parent.kate", "ParentKate1!"), "Players");
            AddByCode(players, "100006", "100005");
            Toasted("Code Mismatch");
            AddByCode(players, "3000000000", "3000000000");
            Toasted("Failed");
            Assert.DoesNotContain(app.Get("api/players", Token), p => (string)p["UserName"] == "player.leo");

            var name = Unique("No squad");
            Save(NewInvoice(name, "10", true));
            Toasted(R.SquadMissing);
            Assert.DoesNotContain(app.Get("api/invoices", Token), i => (string)i["Name"] == name);
            NoErrors();
        }
    }
}
