/*
 * Sends the old, new and confirmation passwords held in PasswordReset to ChangePassword, then
 * clears the fields and returns to the root page on success.
 */
using System;
using Prism.Commands;
using Prism.Navigation;
using FenbeTo.DTO.Shared;
using FenbeTo.Mobile.Services;
using Acr.UserDialogs;
using FenbeTo.Mobile.Resources;

namespace FenbeTo.Mobile.ViewModels
{
    public class ChangePasswordPageViewModel : ViewModelBase
    {
        IAuthService authService;

        public DelegateCommand ChangePasswordCommand { get; }

        ChangePasswordDTO passwordReset = new ChangePasswordDTO();
        public ChangePasswordDTO PasswordReset
        {
            get { return passwordReset; }
            set { SetProperty(ref passwordReset, value); }
        }

        public ChangePasswordPageViewModel(INavigationService navigationService, IAuthService authService) : base(navigationService)
        {
            this.authService = authService;

            ChangePasswordCommand = new DelegateCommand(ChangePasswordAction);
        }

        async void ChangePasswordAction()
        {
            // All three fields are required. Whether the new and confirmation passwords match is
            // not checked here.
            if (string.IsNullOrWhiteSpace(PasswordReset.OldPassword) || string.IsNullOrWhiteSpace(PasswordReset.NewPassword) || string.IsNullOrWhiteSpace(PasswordReset.ConfirmPassword))
            {
                return;
            }
            using (UserDialogs.Instance.Loading(AppResources.Loading, null, null, true))
            {
                var result = await authService.ChangePassword(PasswordReset);
                // An empty or whitespace result means success, and any other text means failure.
                if (string.IsNullOrWhiteSpace(result))
                {
                    UserDialogs.Instance.Toast(AppResources.Saved);
                    // Replacing the DTO clears the bound fields.
                    PasswordReset = new ChangePasswordDTO();
                    await NavigationService.GoBackToRootAsync();
                }
                else
                {
                    UserDialogs.Instance.Toast(AppResources.Failed);
                }
            }
        }
    }
}
