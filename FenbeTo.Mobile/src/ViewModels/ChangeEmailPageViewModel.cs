/*
 * Changes the signed-in user's email address. Initialize fetches the profile into Me.
 * ChangeEmailAction copies the profile's fields into an ApplicationUserDTO with the new address
 * and sends it through UpdateUser. On success the stored Settings.Email is updated and navigation
 * returns to the root; otherwise a failure toast is shown.
 */
using System;
using System.Threading.Tasks;
using Prism.Commands;
using Prism.Navigation;
using FenbeTo.DTO.Shared;
using FenbeTo.Mobile.Services;
using Acr.UserDialogs;
using FenbeTo.Mobile.Resources;
using FenbeTo.Mobile.Helpers;

namespace FenbeTo.Mobile.ViewModels
{
    public class ChangeEmailPageViewModel : ViewModelBase
    {
        IAuthService authService;

        MeDTO me;
        public MeDTO Me
        {
            get { return me; }
            set { SetProperty(ref me, value); }
        }

        /// <summary>
        /// Read from Settings when the view model is created. It is not refreshed after a change.
        /// </summary>
        string currentEmail = Settings.Email;
        public string CurrentEmail
        {
            get { return currentEmail; }
            set { SetProperty(ref currentEmail, value); }
        }

        string newEmail;
        public string NewEmail
        {
            get { return newEmail; }
            set { SetProperty(ref newEmail, value); }
        }

        public DelegateCommand ChangeEmailCommand { get; }

        public ChangeEmailPageViewModel(INavigationService navigationService, IAuthService authService) : base(navigationService)
        {
            this.authService = authService;

            ChangeEmailCommand = new DelegateCommand(ChangeEmailAction);
        }

        async void ChangeEmailAction()
        {
            // Empty input or the same address ignoring case is skipped; Me is null until LoadUser
            // finishes, so an early tap is skipped too.
            if (Me is null || string.IsNullOrWhiteSpace(NewEmail) || string.Equals(Me.Email, NewEmail, StringComparison.OrdinalIgnoreCase))
            {
                return;
            }

            using (UserDialogs.Instance.Loading(AppResources.PleaseWait, null, null, true))
            {
                // Only these profile fields are sent, with UserPicture mapped to userImage.
                var user = new ApplicationUserDTO
                {
                    AcademyID = Me.AcademyID,
                    FirstName = Me.FirstName,
                    LastName = Me.LastName,
                    Email = NewEmail,
                    LanguageID = Me.LanguageID,
                    userImage = Me.UserPicture
                };
                var result = await authService.UpdateUser(user);
                if (result is not null)
                {
                    UserDialogs.Instance.Toast(AppResources.Saved);
                    // The stored email changes only after the server accepts the update.
                    Settings.Email = NewEmail;
                    await NavigationService.GoBackToRootAsync();
                }
                else
                {
                    UserDialogs.Instance.Toast(AppResources.Failed);
                }
            }
        }

        async Task LoadUser()
        {
            var me = await authService.GetMe();
            // A null answer leaves Me null, so ChangeEmailAction keeps returning early.
            if (me is not null)
            {
                Me = me;
            }
        }

        public override async void Initialize(INavigationParameters parameters)
        {
            await LoadUser();
        }
    }
}
