/*
 * Confirms sign-up at a chosen academy. Initialize reads the registration type, academy ID and
 * academy name from navigation parameters, and YesCommand sends the user to the sign-up form for
 * that type, carrying the academy ID in the navigation URI.
 */
using Prism.Commands;
using Prism.Navigation;
using System;

namespace FenbeTo.Mobile.ViewModels
{
	public class SignupAcademyViewModel : ViewModelBase
	{
		public DelegateCommand YesCommand { get; }

		private string registrationType;
		public string RegistrationType
		{
			get => registrationType;
			set
			{
				// Ordinal comparison, so values differing only in case count as a change and raise
				// PropertyChanged.
				if (string.Equals(registrationType, value, StringComparison.Ordinal))
					return;
				registrationType = value;
				RaisePropertyChanged(nameof(RegistrationType));
			}
		}

		private int academyID;
		public int AcademyID
		{
			get => academyID;
			set
			{
				if (academyID == value)
					return;
				academyID = value;
				RaisePropertyChanged(nameof(AcademyID));
			}
		}

		private string academyName;
		public string AcademyName
		{
			get => academyName;
			set
			{
				if (string.Equals(academyName, value, StringComparison.Ordinal))
					return;
				academyName = value;
				RaisePropertyChanged(nameof(AcademyName));
			}
		}

		public SignupAcademyViewModel(INavigationService navigationService) : base(navigationService)
		{
			YesCommand = new DelegateCommand(YesAction);
		}

		/// <summary>
		/// Only "player", "coach" and "parent" navigate, and the match is case-sensitive; any other
		/// value, including null, leaves the user on this page.
		/// </summary>
		void YesAction()
		{
			switch (RegistrationType)
			{
				case "player":
					// The academy ID goes as a query parameter. For example, ID 12 gives
					// "SignupForm?academyid=12".
					NavigationService.NavigateAsync($"SignupForm?academyid={AcademyID}");
					break;
				case "coach":
					NavigationService.NavigateAsync($"SignupCoach?academyid={AcademyID}");
					break;
				case "parent":
					NavigationService.NavigateAsync($"SignupParent?academyid={AcademyID}");
					break;
			}
		}

		/// <summary>
		/// Each parameter is optional; a missing key keeps the property's current value, so
		/// AcademyID stays 0 if none is passed.
		/// </summary>
		public override async void Initialize(INavigationParameters parameters)
		{
			if (parameters.ContainsKey("registrationtype"))
			{
				RegistrationType = parameters["registrationtype"].ToString();
			}

			if (parameters.ContainsKey("academyid"))
			{
				// Convert.ToInt32 accepts the value whether it arrives as a number or as a numeric
				// string from the URI query.
				AcademyID = Convert.ToInt32(parameters["academyid"]);
			}

			if (parameters.ContainsKey("academyname"))
			{
				AcademyName = parameters["academyname"].ToString();
			}
		}
	}

}
