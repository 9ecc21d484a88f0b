/*
 * Registers a coach with an academy. Initialize takes the academy ID from the "academyid"
 * navigation parameter. SubmitCommand validates the form, requires a date of birth, calls the
 * registration service, and then goes to the login page on success or alerts and closes popups on
 * failure.
 */
using System;
using Acr.UserDialogs;
using FenbeTo.DTO.Core;
using FenbeTo.DTO.Shared;
using FenbeTo.Mobile.Behaviors;
using FenbeTo.Mobile.Services.Auth;
using Newtonsoft.Json;
using Prism.Commands;
using Prism.Navigation;

namespace FenbeTo.Mobile.ViewModels
{
    public class SignupCoachViewModel : ViewModelBase
    {
        public DelegateCommand<ValidationGroupBehavior> SubmitCommand { get; }

        private int academyID;
        public int AcademyID { get => academyID; set { if (academyID == value) return; academyID = value; RaisePropertyChanged(nameof(AcademyID)); } }

        private RegisteredCoachDTO coach = new RegisteredCoachDTO();
        public RegisteredCoachDTO Coach { get => coach; set { if (Equals(coach, value)) return; coach = value; RaisePropertyChanged(nameof(Coach)); } }

        private readonly IRegistrationService registrationService;

        public SignupCoachViewModel(INavigationService navigationService, IRegistrationService registrationService) : base(navigationService)
        {
            this.registrationService = registrationService;
            SubmitCommand = new DelegateCommand<ValidationGroupBehavior>(SubmitAction);
        }

        /// <summary>
        /// The validation group is passed as the command parameter so the form's fields are
        /// rechecked at submit time.
        /// </summary>
        async void SubmitAction(ValidationGroupBehavior validationGroup)
        {
            // Update refreshes IsValid, so it must be awaited before IsValid is read.
            await validationGroup.Update();

            if (!validationGroup.IsValid)
                return;

            // Date of birth is checked separately here in addition to the validation group.
            if (!Coach.DateOfBirth.HasValue)
            {
                await Acr.UserDialogs.UserDialogs.Instance.AlertAsync("Date of Birth Missing");
                return;
            }

            // The isSaving guard drops taps that arrive while a registration call is still
            // running, so the same coach is not submitted twice.
            if (isSaving)
                return;

            // The loading indicator shows for the whole call and is dismissed when the using block
            // is left.
            using (Acr.UserDialogs.UserDialogs.Instance.Loading())
            {
                isSaving = true;
                var registeredUser = await registrationService.RegisterCoach(AcademyID, Coach);
                if (registeredUser != null)
                {
                    
                    Acr.UserDialogs.UserDialogs.Instance.Alert("Registration Successful");
                    // The leading slash makes the navigation absolute, so the login page replaces
                    // the navigation stack.
                    await NavigationService.NavigateAsync("/LoginPage");
                    
                }
                else
                {
                    Acr.UserDialogs.UserDialogs.Instance.Alert("Failed");
                    await NavigationService.ClearPopupStackAsync();
                }
                // Reset only after navigation or the popup clearing completes.
                isSaving = false;
			}
		}

        bool isSaving;
		public override async void Initialize(INavigationParameters parameters)
		{
			// Reads "academyid" without a ContainsKey check, so the key must be supplied when
			// navigating here.
			AcademyID = Convert.ToInt32(parameters["academyid"]);
		}
	}
}
