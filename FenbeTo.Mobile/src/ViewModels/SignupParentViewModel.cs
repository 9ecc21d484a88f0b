/*
 * Drives the parent signup form for one academy. Initialize takes the academy ID from the
 * "academyid" navigation parameter. SubmitCommand runs the form's ValidationGroupBehavior and, if
 * it is valid, sends Parent to the registration service under a loading dialog. It then either
 * navigates to LoginPage or clears the popup stack.
 */
using System;
using Acr.UserDialogs;
using FenbeTo.DTO.Core;
using FenbeTo.Mobile.Behaviors;
using FenbeTo.Mobile.Services.Auth;
using Prism.Commands;
using Prism.Navigation;
using FenbeTo.Mobile.Resources;

namespace FenbeTo.Mobile.ViewModels
{
	public class SignupParentViewModel : ViewModelBase
	{
		#region Fields

		private readonly IRegistrationService registrationService;

		private int academyID;
		private RegisteredParentDTO parent = new RegisteredParentDTO();
		private bool isSaving;
		#endregion Fields

		#region Constructors

		public SignupParentViewModel(INavigationService navigationService,
			IRegistrationService registrationService)
			: base(navigationService)
		{
			this.registrationService = registrationService;

			SubmitCommand = new DelegateCommand<ValidationGroupBehavior>(SubmitAction);
		}

		#endregion Constructors

		#region Properties

		public int AcademyID
		{
			get => academyID;
			set => SetProperty(ref academyID, value);
		}

		public DelegateCommand<ValidationGroupBehavior> SubmitCommand { get; }

		public RegisteredParentDTO Parent
		{
			get => parent;
			set => SetProperty(ref parent, value);
		}
		#endregion Properties

		#region Methods

		/// <summary>
		/// Validation runs before the isSaving check. isSaving stays true across the whole awaited
		/// registration call, so extra taps during a request return early.
		/// </summary>
		private async void SubmitAction(ValidationGroupBehavior validationGroup)
		{
			await validationGroup.Update();

			if (!validationGroup.IsValid)
				return;

			if (isSaving)
				return;

			using (UserDialogs.Instance.Loading())
			{
				isSaving = true;

				var response = await registrationService.RegisterParent(AcademyID, Parent);
				if (response != null)
				{
					UserDialogs.Instance.Alert("Registration Successful");
					await NavigationService.NavigateAsync("/LoginPage");
				}
				else
				{
					// On a null response Parent keeps the entered data, so the user can submit
					// again after the popups are cleared.
					UserDialogs.Instance.Alert("Failed");

					await Prism.Navigation.PopupExtensions.ClearPopupStackAsync(NavigationService);
				}

				isSaving = false;
			}
		}
		#endregion Methods

		public override async void Initialize(INavigationParameters parameters)
		{
			AcademyID = Convert.ToInt32(parameters["academyid"]);
		}
	}
}
