using FenbeTo.DTO.Shared;
using FenbeTo.Mobile.Abstractions;
using FenbeTo.Mobile.Resources;
using FenbeTo.Mobile.Services;
using FenbeTo.Mobile.Services.Chat;
using Prism.Commands;
using Prism.Navigation;
using System.Threading.Tasks;

namespace FenbeTo.Mobile.ViewModels
{
    /// <summary>
    /// Signs the user in; on success registers the device for push, connects chat and opens the
    /// main tabs as a new stack. A refused sign-in shows the server's reason.
    /// </summary>
    public class LoginPageViewModel : ViewModelBase
    {
        private readonly IAuthService authService;
        private readonly IChatService chatService;
        private readonly IPushNotification pushNotification;

        public LoginPageViewModel(INavigationService navigationService,
            IAuthService authService,
            IChatService chatService,
            IPushNotification pushNotification,
            IWhitelabelService whitelabelService) : base(navigationService)
        {
            this.authService = authService;
            this.chatService = chatService;
            this.pushNotification = pushNotification;
            TermsURL = whitelabelService.WhiteLabel.TermsAndConditionsLink;
            WhiteLabellerName = whitelabelService.WhiteLabel.WhitelabelName;
            LoginCommand = new DelegateCommand(async () => await Login());
            // Registration opens even while a sign-in is running; IsConnecting is not checked
            // here.
            SignupCommand = new DelegateCommand(async () => await NavigationService.NavigateAsync("SignupRolePage"));
        }

        private LoginModel _loginModel = new LoginModel();
        public LoginModel LoginModel
        {
            get { return _loginModel; }
            set { SetProperty(ref _loginModel, value); }
        }

        private bool _isConnecting;
        public bool IsConnecting
        {
            get { return _isConnecting; }
            set { SetProperty(ref _isConnecting, value); }
        }

        private string _errorMessage;
        public string ErrorMessage
        {
            get { return _errorMessage; }
            set { SetProperty(ref _errorMessage, value); }
        }

        public string TermsURL { get; }

        public string WhiteLabellerName { get; }

        public DelegateCommand LoginCommand { get; }

        /// <summary>
        /// Opens the role choice that starts registration.
        /// </summary>
        public DelegateCommand SignupCommand { get; }

        async Task Login()
        {
            // A second tap while the first sign-in is running is ignored.
            if (IsConnecting)
                return;
            // This check runs before IsConnecting is set, so empty fields never show the busy
            // state.
            if (string.IsNullOrWhiteSpace(LoginModel.UserName) || string.IsNullOrWhiteSpace(LoginModel.Password))
            {
                ErrorMessage = AppResources.FieldRequired;
                return;
            }

            ErrorMessage = null;
            IsConnecting = true;
            try
            {
                LoginResultModel result = await authService.LoginUser(LoginModel);
                if (!result.Success)
                {
                    // An empty reason from the server falls back to the generic error text.
                    ErrorMessage = string.IsNullOrWhiteSpace(result.ErrorMessage) ? AppResources.Error : result.ErrorMessage;
                    // Returning inside the try still runs the finally block, which clears
                    // IsConnecting.
                    return;
                }

                // Push registration happens only after a successful sign-in.
                pushNotification.RegisterPushNotification();
                // Not awaited: the tabs open while the hub connects.
                _ = chatService.ConnectToServerAsync();
                // The leading slash resets the stack, so going back from the tabs cannot return to
                // this page.
                await NavigationService.NavigateAsync("/NavigationPage/MainTabbedPage");
            }
            finally
            {
                // This runs on every exit, including a thrown exception, so sign-in can be tried
                // again.
                IsConnecting = false;
            }
        }
    }
}
