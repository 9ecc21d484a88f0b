/*
 * Drives the player signup form for one academy. Initialize reads the academy ID from the
 * navigation parameters and then loads that academy's positions into PlayerPositions.
 * SubmitCommand receives the form's ValidationGroupBehavior and runs its validators. It then
 * checks the position and date of birth, which the validators do not cover, and sends the player
 * to the registration service inside a loading dialog.
 */
using System;
using System.Linq;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Acr.UserDialogs;
using FenbeTo.DTO.Core;
using FenbeTo.DTO.Shared;
using FenbeTo.Mobile.Behaviors;
using FenbeTo.Mobile.Services;
using FenbeTo.Mobile.Services.Auth;
using Prism.Navigation;
using Prism.Commands;
using FenbeTo.Mobile.Resources;

namespace FenbeTo.Mobile.ViewModels
{
	public class SignupFormViewModel : ViewModelBase
	{
		#region Fields

		private readonly IRegistrationService registrationService;
		private readonly IUtilitiesService utilitiesService;

		private int academyID;
		private RegisteredPlayerDTO player = new RegisteredPlayerDTO();
		private ObservableCollection<Position_TDTO> playerPositions = new ObservableCollection<Position_TDTO>();
		private Position_TDTO selectedPosition;
		private bool isSaving;

		#endregion Fields

		#region Constructors

		public SignupFormViewModel(
			INavigationService navigationService,
			IRegistrationService registrationService,
			IUtilitiesService utilitiesService)
			: base(navigationService)
		{
			this.registrationService = registrationService;
			this.utilitiesService = utilitiesService;

			SubmitCommand = new DelegateCommand<ValidationGroupBehavior>(SubmitAction);
		}

		#endregion Constructors

		#region Properties

		public DelegateCommand<ValidationGroupBehavior> SubmitCommand { get; }

		public int AcademyID
		{
			get => academyID;
			set => SetProperty(ref academyID, value);
		}
		public RegisteredPlayerDTO Player
		{
			get => player;
			set => SetProperty(ref player, value);
		}

		public ObservableCollection<Position_TDTO> PlayerPositions
		{
			get => playerPositions;
			set => SetProperty(ref playerPositions, value);
		}

		public Position_TDTO SelectedPosition
		{
			get => selectedPosition;
			set => SetProperty(ref selectedPosition, value);
		}
		#endregion Properties

		#region Methods

		/// <summary>
		/// Checks run in a fixed order, and each failure returns before anything is sent. The
		/// isSaving guard comes last, so a second tap while the request is being awaited does
		/// nothing.
		/// </summary>
		private async void SubmitAction(ValidationGroupBehavior validationGroup)
		{
			await validationGroup.Update();

			if (!validationGroup.IsValid)
				return;

			if (SelectedPosition == null)
			{
				await UserDialogs.Instance.AlertAsync("Player Preferred Position Not Selected");
				return;
			}

			if (!Player.DateOfBirth.HasValue)
			{
				await UserDialogs.Instance.AlertAsync("Date of Birth Missing");
				return;
			}
			if (isSaving)
				return;

			using (UserDialogs.Instance.Loading())
			{
				isSaving = true;

				// Only the PositionID goes onto the Player DTO; the selection itself lives in
				// SelectedPosition.
				Player.PositionID = SelectedPosition.PositionID;

				var response = await registrationService.RegisterPlayer(AcademyID, Player);
				if (response != null)
				{
					UserDialogs.Instance.Alert("Registration Successful");
					// The leading slash makes Prism navigate absolutely, replacing the navigation
					// stack with LoginPage.
					await NavigationService.NavigateAsync("/LoginPage");
				}
				else
				{
					UserDialogs.Instance.Alert("Failed");

					await Prism.Navigation.PopupExtensions.ClearPopupStackAsync(NavigationService);
				}

				isSaving = false;
			}
		}
		#endregion Methods
		private async Task LoadPositions()
		{
			var result = await utilitiesService.GetPlayerPositions(AcademyID);
			// A null or empty result leaves the existing collection, initially empty, in place.
			if (result != null && result.Any())
				PlayerPositions = new ObservableCollection<Position_TDTO>(result);
		}
		public override async void Initialize(INavigationParameters parameters)
		{
			// Must be set before LoadPositions runs, because that method requests the positions
			// for this academy.
			AcademyID = Convert.ToInt32(parameters["academyid"]);

			await LoadPositions();
		}
	}
}
