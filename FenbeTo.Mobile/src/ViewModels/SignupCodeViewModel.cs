/*
 * Looks up an academy from a code the user types and, if one is found, goes to the academy
 * confirmation page, passing on the registration type that Initialize received. IsSearching and
 * the loading dialog cover the lookup; a failed lookup shows a toast.
 */
using System;
using Acr.UserDialogs;
using FenbeTo.DTO.Core;
using FenbeTo.DTO.Shared;
using FenbeTo.Mobile.Resources;
using FenbeTo.Mobile.Services.Auth;
using Prism.Commands;
using Prism.Navigation;

namespace FenbeTo.Mobile.ViewModels
{
	public class SignupCodeViewModel : ViewModelBase
	{
		private readonly IRegistrationService registrationService;
		public DelegateCommand SearchAcademyCommand { get; }

		private string academyCode;
		public string AcademyCode
		{
			get => academyCode;
			set
			{
				if (string.Equals(academyCode, value, StringComparison.Ordinal))
					return;
				academyCode = value;
				RaisePropertyChanged(nameof(AcademyCode));
			}
		}

		private AcademyDTO academy;
		public AcademyDTO Academy
		{
			get => academy;
			set
			{
				if (Equals(academy, value))
					return;
				academy = value;
				RaisePropertyChanged(nameof(Academy));
			}
		}

		private string registrationType;
		public string RegistrationType
		{
			get => registrationType;
			set
			{
				if (string.Equals(registrationType, value, StringComparison.Ordinal))
					return;
				registrationType = value;
				RaisePropertyChanged(nameof(RegistrationType));
			}
		}

		bool isSearching;
		public bool IsSearching
		{
			get => isSearching;
			set
			{
				if (isSearching == value)
					return;
				isSearching = value;
				RaisePropertyChanged(nameof(IsSearching));
			}
		}

		public SignupCodeViewModel(INavigationService navigationService, IRegistrationService registrationService) : base(navigationService)
		{
			this.registrationService = registrationService;
			SearchAcademyCommand = new DelegateCommand(SearchAcademyAction);
		}

		/// <summary>
		/// Returns at once if a search is already running or the code is empty or whitespace.
		/// </summary>
		async void SearchAcademyAction()
		{
			if (IsSearching)
				return;

			if (string.IsNullOrWhiteSpace(AcademyCode))
				return;

			using (Acr.UserDialogs.UserDialogs.Instance.Loading(AppResources.Loading))
			{
				IsSearching = true;

				// Only the text after the first dash is parsed when the code contains a dash. For
				// example, "ABC-42" yields 42, while "42" is parsed whole.
				var parsedSuccessfully = int.TryParse(AcademyCode.Contains("-") ? AcademyCode.Split('-')[1] : AcademyCode, out int id);

				// Unparsable input is sent as ID 0 instead of stopping the search.
				var academy = await registrationService.GetAcademyByID(parsedSuccessfully ? id : 0);

				if (academy != null)
				{
					// Registration type, academy ID and name go as query parameters, which
					// SignupAcademyViewModel.Initialize reads.
					await NavigationService.NavigateAsync($"SignupAcademyPage?registrationtype={RegistrationType}&academyid={academy.AcaademyID}&academyname={academy.AcademyName}");
				}
				else
					UserDialogs.Instance.Toast(AppResources.AcademyDoesntExist);

				IsSearching = false;
			}
		}

		/// <summary>
		/// The registration type is taken here and forwarded unchanged in the URI when an academy
		/// is found.
		/// </summary>
		public override async void Initialize(INavigationParameters parameters)
		{
			if (parameters.ContainsKey("registrationtype"))
			{
				RegistrationType = parameters["registrationtype"].ToString();
			}

		}
	}
}
