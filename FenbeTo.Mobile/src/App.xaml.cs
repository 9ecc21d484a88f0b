/*
 * Starts the Prism/DryIoc mobile app, registers its services and pages, and keeps the chat
 * connection in step with the app lifecycle. Prism calls RegisterTypes first, then OnInitialized.
 * OnInitialized sets up the MonkeyCache barrel, the Syncfusion license, XAML resources, the UI
 * culture and the local database path, then chooses the first page from the login state. The chat
 * service is a container singleton. OnSleep disconnects it, and OnResume reconnects it and
 * refreshes its friends list and unread counts.
 */
using Microsoft.WindowsAzure.Storage;
using Microsoft.WindowsAzure.Storage.Blob;
using Plugin.Multilingual;
using Prism;
using Prism.DryIoc;
using Prism.Ioc;
using Syncfusion.Licensing;
using FenbeTo.Mobile.Abstractions;
using FenbeTo.Mobile.Helpers;
using FenbeTo.Mobile.Resources;
using FenbeTo.Mobile.Services;
using FenbeTo.Mobile.Services.Chat;
using FenbeTo.Mobile.ViewModels;
using FenbeTo.Mobile.Views;
using System;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using FenbeTo.Mobile.Controls;
using FenbeTo.Mobile.Converters;
using MonkeyCache.LiteDB;
using FenbeTo.DTO.Core;
using Prism.Plugin.Popups;

namespace FenbeTo.Mobile
{
    public partial class App : PrismApplication
    {

        /// <summary>
        /// Passes a null initializer, so no platform-specific types are added to the container by
        /// this route.
        /// </summary>
        public App() : this(null) { }

        /// <summary>
        /// The platform projects pass their initializer here. Its registrations are the only
        /// visible source of IDatabaseAccess, which RegisterTypes does not register.
        /// </summary>
        public App(IPlatformInitializer initializer) : base(initializer) { }


        /// <summary>
        /// Runs after RegisterTypes, so Container can resolve everything registered there. The
        /// order of the steps matters. The cache identity is set before anything touches Barrel.
        /// The license is registered before InitializeComponent can build Syncfusion controls from
        /// XAML. The culture is set before any page reads AppResources strings.
        /// </summary>
        protected override async void OnInitialized()
        {
            // If the platform registered no IDatabaseAccess, this call fails or yields null, and
            // the next line throws before any page is shown.
            var databaseAccess = Container.Resolve<IDatabaseAccess>() as IDatabaseAccess;
            // MonkeyCache uses ApplicationId to locate its LiteDB store, so it has to be set
            // before the first use of Barrel.Current.
            Barrel.ApplicationId = databaseAccess.BarrelApplicationID;
            // Encrypts the values MonkeyCache writes to the barrel. Changing it affects reading
            // entries that are already cached.
            Barrel.EncryptionKey = "<barrel-encryption-key>";
            SyncfusionLicenseProvider.RegisterLicense("<syncfusion-license-key>");


            // Loads the XAML resources declared for App, such as styles, converters and controls,
            // so later pages can reference them.
            InitializeComponent();
            // Sets the culture of the generated resource class from the device, so localized
            // strings resolve in the device language.
            AppResources.Culture = CrossMultilingual.Current.DeviceCultureInfo;

            // Falls back to "fenbetov2.db3" when the platform gives no file name.
            Settings.DBPath = databaseAccess.GetLocalFilePath(databaseAccess.FileName ?? "fenbetov2.db3");

            // Awaits on the captured UI context, which plain await also does. It keeps navigation
            // on the UI thread.
            await StartLoginFlow().ConfigureAwait(true);
        }

        /// <summary>
        /// Shared static value that defaults to 0. Nothing in this class assigns it or reads it.
        /// </summary>
        public static int TabHeight { get; set; }

        /// <summary>
        /// Registers the services (chat shares its state, so it and its view model are single) and
        /// every page with its view model; the platform's own services come from the initializer.
        /// </summary>
        protected override void RegisterTypes(IContainerRegistry containerRegistry)
        {
            // Register is transient in Prism: each Resolve, or each constructor injection, gets a
            // new instance. These services keep no state between pages through the container.
            containerRegistry.Register<IApiService, ApiService>();
            containerRegistry.Register<IAlertService, AlertService>();
            containerRegistry.Register<IAuthService, AuthService>();
            containerRegistry.Register<Services.Auth.IAccessCheckService, Services.Auth.AccessCheckService>();
            containerRegistry.Register<IAwardService, AwardService>();
            containerRegistry.Register<ICoachService, CoachService>();
            containerRegistry.Register<IEventService, EventService>();
            containerRegistry.Register<INotificationService, NotificationService>();
            containerRegistry.Register<ILocationService, LocationService>();
            containerRegistry.Register<INewsService, NewsService>();
            containerRegistry.Register<IParentService, ParentService>();
            containerRegistry.Register<IPlayerService, PlayerService>();
            containerRegistry.Register<Services.Auth.IRegistrationService, Services.Auth.RegistrationService>();
            containerRegistry.Register<ISessionService, SessionService>();
            containerRegistry.Register<ISquadService, SquadService>();
            containerRegistry.Register<ISupportService, SupportService>();
            containerRegistry.Register<ITestingService, TestingService>();
            containerRegistry.Register<IUtilitiesService, UtilitiesService>();
            containerRegistry.Register<IWearableService, WearableService>();
            containerRegistry.Register<Services.Friends.IFriendService, Services.Friends.FriendService>();
            containerRegistry.Register<Services.Invoice.IInvoiceService, Services.Invoice.InvoiceService>();
            containerRegistry.Register<Services.Locations.IGoogleMapsService, Services.Locations.GoogleMapsService>();
            // Blob storage access is registered only closed over BlobDTO. Resolving IBlobAccess
            // with any other type argument is not covered here.
            containerRegistry.Register<Services.Storage.IBlobAccess<BlobDTO>, Services.Storage.BlobAccess<BlobDTO>>();
            containerRegistry.RegisterSingleton<ChatViewModel>();
            // Because this is a singleton, the instance that OnSleep and OnResume resolve is the
            // same one the chat pages use. Disconnecting and reconnecting therefore acts on the
            // live connection.
            containerRegistry.RegisterSingleton<IChatService, ChatService>();
            // Uses the popup-aware navigation service from Prism.Plugin.Popups, so the popup pages
            // registered below can be navigated to by name like ordinary pages.
            containerRegistry.RegisterPopupNavigationService();
            // The navigation key defaults to the type name. That is how the "NavigationPage"
            // segment in StartLoginFlow's URI resolves.
            containerRegistry.RegisterForNavigation<NavigationPage>();
            containerRegistry.RegisterForNavigation<Views.EmptyRootPage, EmptyRootViewModel>();
            // No view model type is given here. Prism's ViewModelLocator conventions decide its
            // binding context.
            containerRegistry.RegisterForNavigation<Views.MainMasterDetailPage>();
            containerRegistry.RegisterForNavigation<Views.MainTabbedPage, MainTabbedPageViewModel>();
            containerRegistry.RegisterForNavigation<Views.Accounts.ChangeEmailPage, ChangeEmailPageViewModel>();
            containerRegistry.RegisterForNavigation<Views.Accounts.ChangePasswordPage, ChangePasswordPageViewModel>();
            // Its key defaults to "LoginPage", the name StartLoginFlow navigates to when nobody is
            // logged in.
            containerRegistry.RegisterForNavigation<Views.Accounts.LoginPage, LoginPageViewModel>();
            containerRegistry.RegisterForNavigation<Views.Accounts.SignupAcademyPage, SignupAcademyViewModel>();
            containerRegistry.RegisterForNavigation<Views.Accounts.SignupCoach, SignupCoachViewModel>();
            containerRegistry.RegisterForNavigation<Views.Accounts.SignupCodePage, SignupCodeViewModel>();
            containerRegistry.RegisterForNavigation<Views.Accounts.SignupForm, SignupFormViewModel>();
            containerRegistry.RegisterForNavigation<Views.Accounts.SignupParent, SignupParentViewModel>();
            containerRegistry.RegisterForNavigation<Views.Accounts.SignupRolePage, SignupRoleViewModel>();
            containerRegistry.RegisterForNavigation<Views.Common.ImagePreview, ImagePreviewViewModel>();
            containerRegistry.RegisterForNavigation<Views.Common.SelectCoachPage, SelectCoachPageViewModel>();
            containerRegistry.RegisterForNavigation<Views.Common.SelectIncidentTypePage, SelectIncidentTypePageViewModel>();
            containerRegistry.RegisterForNavigation<Views.Common.SelectLocationPage, SelectLocationPageViewModel>();
            containerRegistry.RegisterForNavigation<Views.Common.SelectPlayerPage, SelectPlayerPageViewModel>();
            containerRegistry.RegisterForNavigation<Views.Common.SelectSquadPage, SelectSquadPageViewModel>();
            containerRegistry.RegisterForNavigation<Views.Common.SupportPage, SupportViewModel>();
            containerRegistry.RegisterForNavigation<Views.Common.UploadPage, UploadPageViewModel>();
            containerRegistry.RegisterForNavigation<Views.Events.AddEventPage, AddEventPageViewModel>();
            containerRegistry.RegisterForNavigation<Views.Events.EventEditPage, EventEditPageViewModel>();
            containerRegistry.RegisterForNavigation<Views.Events.EventViewPage, EventViewPageViewModel>();
            containerRegistry.RegisterForNavigation<Views.Events.EventsLandingPage, EventsLandingPageViewModel>();
            containerRegistry.RegisterForNavigation<Views.Events.MatchReportPage, MatchReportPageViewModel>();
            containerRegistry.RegisterForNavigation<Views.Events.MatchViewPage, MatchViewPageViewModel>();
            containerRegistry.RegisterForNavigation<Views.Home.HomeLandingPage, HomeLandingPageViewModel>();
            containerRegistry.RegisterForNavigation<Views.Home.MiniPlayerProfilePage, MiniPlayerProfileViewModel>();
            containerRegistry.RegisterForNavigation<Views.Home.NewPostPage, NewPostPageViewModel>();
            containerRegistry.RegisterForNavigation<Views.Home.NewsCommentPage, NewsCommentPageViewModel>();
            // The key is the type name exactly, so navigation must use
            // "PerformancePeriodPagePage", with the doubled suffix.
            containerRegistry.RegisterForNavigation<Views.Home.PerformancePeriodPagePage, PerformancePeriodPageViewModel>();
            containerRegistry.RegisterForNavigation<Views.Home.PlayerProfilePage, PlayerProfilePageViewModel>();
            containerRegistry.RegisterForNavigation<Views.Home.ReportPostPage, ReportPostViewModel>();
            containerRegistry.RegisterForNavigation<Views.Invoices.InvoiceAddPage, InvoiceAddPageViewModel>();
            containerRegistry.RegisterForNavigation<Views.Invoices.InvoiceListPage, InvoiceListPageViewModel>();
            containerRegistry.RegisterForNavigation<Views.Invoices.InvoiceRecipientPage, InvoiceRecipientPageViewModel>();
            containerRegistry.RegisterForNavigation<Views.Messages.ChatWindowPage, ChatWindowPageViewModel>();
            containerRegistry.RegisterForNavigation<Views.Messages.ConversationWindowPage, ConversationWindowPageViewModel>();
            containerRegistry.RegisterForNavigation<Views.Messages.FriendsPage, FriendsPageViewModel>();
            containerRegistry.RegisterForNavigation<Views.Messages.MessagesLandingPage, MessagesLandingPageViewModel>();
            containerRegistry.RegisterForNavigation<Views.Messages.NewContactPage, NewContactPageViewModel>();
            containerRegistry.RegisterForNavigation<Views.Messages.NewGroupPage, NewGroupPageViewModel>();
            containerRegistry.RegisterForNavigation<Views.More.LocationAddPage, LocationAddPageViewModel>();
            containerRegistry.RegisterForNavigation<Views.More.LocationListPage, LocationListPageViewModel>();
            containerRegistry.RegisterForNavigation<Views.More.MoreLandingPage, MoreLandingPageViewModel>();
            containerRegistry.RegisterForNavigation<Views.More.MoreSettingsPage, MoreSettingsPageViewModel>();
            containerRegistry.RegisterForNavigation<Views.More.PaymentDetailPage, PaymentDetailPageViewModel>();
            containerRegistry.RegisterForNavigation<Views.More.PaymentListPage, PaymentListPageViewModel>();
            containerRegistry.RegisterForNavigation<Views.More.SquadListPage, SquadListPageViewModel>();
            containerRegistry.RegisterForNavigation<Views.Parents.ParentPage, ParentPageViewModel>();
            containerRegistry.RegisterForNavigation<Views.Parents.PlayerPage, PlayerPageViewModel>();
            containerRegistry.RegisterForNavigation<Views.Popups.AddNamePopup, AddNamePopupViewModel>();
            containerRegistry.RegisterForNavigation<Views.Popups.AlertPopup, AlertPopupViewModel>();
            containerRegistry.RegisterForNavigation<Views.Popups.ResultSelectorPopup, ResultSelectorPopupViewModel>();
            containerRegistry.RegisterForNavigation<Views.Popups.TimePopup, TimePopupViewModel>();
            containerRegistry.RegisterForNavigation<Views.Sessions.AgeGroupSelectorPage, AgeGroupSelectorViewModel>();
            containerRegistry.RegisterForNavigation<Views.Sessions.AwardSelectorPage, AwardSelectorViewModel>();
            containerRegistry.RegisterForNavigation<Views.Sessions.KeyCoachingPointPage, KeyCoachingPointPageViewModel>();
            containerRegistry.RegisterForNavigation<Views.Sessions.PlayerSessionPage, PlayerSessionPageViewModel>();
            containerRegistry.RegisterForNavigation<Views.Sessions.PracticeListPage, PracticeListViewModel>();
            containerRegistry.RegisterForNavigation<Views.Sessions.PracticePreviewPage, PracticePreviewPageViewModel>();
            containerRegistry.RegisterForNavigation<Views.Sessions.PracticeTypeSelector, PracticeTypeSelectorViewModel>();
            containerRegistry.RegisterForNavigation<Views.Sessions.PracticeWebPage, PracticeWebPageViewModel>();
            containerRegistry.RegisterForNavigation<Views.Sessions.PreparedSessionDetailPage, PreparedSessionDetailPageViewModel>();
            containerRegistry.RegisterForNavigation<Views.Sessions.SessionDeliveryOptionsPage, SessionDeliveryOptionsPageViewModel>();
            containerRegistry.RegisterForNavigation<Views.Sessions.SessionDeliveryPage, SessionDeliveryPageViewModel>();
            containerRegistry.RegisterForNavigation<Views.Sessions.SessionIncidentPage, SessionIncidentPageViewModel>();
            containerRegistry.RegisterForNavigation<Views.Sessions.SessionsLandingPage, SessionsLandingPageViewModel>();
            containerRegistry.RegisterForNavigation<Views.Testing.PhysicalTestAssessment, PhysicalTestAssessmentViewModel>();
            containerRegistry.RegisterForNavigation<Views.Testing.PhysicalTestingHistory, PhysicalTestingHistoryViewModel>();
            containerRegistry.RegisterForNavigation<Views.Testing.PlayerAppraisalPage, PlayerAppraisalPageViewModel>();
            containerRegistry.RegisterForNavigation<Views.Testing.ProfileAssessment, ProfileAssessmentViewModel>();
            containerRegistry.RegisterForNavigation<Views.Testing.ProfileHistory, ProfileHistoryViewModel>();
            containerRegistry.RegisterForNavigation<Views.Testing.QuestionnaireHistory, QuestionnaireHistoryViewModel>();
        }

        /// <summary>
        /// Called once at the end of OnInitialized. It replaces the whole navigation stack with
        /// either the main tabs or the login page.
        /// </summary>
        async Task StartLoginFlow()
        {
            // A new AuthService is created here because the registration is transient. The
            // logged-in check relies on whatever state that service reads, not on an instance
            // shared with pages.
            var authService = Container.Resolve<IAuthService>() as IAuthService;

            //Check if user is logged in and navigate to proper page


            if (authService.IsUserLoggedIn())
            {
                // The leading slash makes the URI absolute and resets the stack. The back button
                // cannot return past this page, and MainTabbedPage is hosted inside a
                // NavigationPage so its pages get a navigation bar.
                await NavigationService.NavigateAsync("/NavigationPage/MainTabbedPage");
            }
            else
            {
                // Also absolute, so LoginPage becomes the only page, with no NavigationPage
                // wrapped around it.
                await NavigationService.NavigateAsync("/LoginPage");
            }
        }

        protected override void OnSleep()
        {
            base.OnSleep();
            // The returned task is not awaited, so OnSleep returns while the disconnect may still
            // be in progress. The null-conditional operator skips the call if Resolve yields null.
            Container.Resolve<IChatService>()?.DisconnectFromServerAsync();
        }

        protected override void OnResume()
        {
            base.OnResume();

            // Resolves the same singleton that OnSleep disconnected.
            var chatService = Container.Resolve<IChatService>();
            // Not awaited, so the two refresh calls below start without waiting for the connection
            // to be established.
            chatService?.ConnectToServerAsync();
            chatService?.RefreshFriendsList();
            chatService?.RefreshConversationUnreadCount();
        }

        /// <summary>
        /// Adds nothing to the base behaviour. Startup work lives in OnInitialized, which Prism
        /// runs before the app starts.
        /// </summary>
        protected override void OnStart()
        {
            base.OnStart();
        }
    }
}
