/*
 * Backs the signup role page: it holds no state or commands and only passes the navigation service
 * to the base view model.
 */
using Acr.UserDialogs;
using FenbeTo.DTO.Core;
using FenbeTo.Mobile.Behaviors;
using FenbeTo.Mobile.Services.Auth;
using Prism.Commands;
using Prism.Navigation;

namespace FenbeTo.Mobile.ViewModels
{
	public class SignupRoleViewModel : ViewModelBase
	{
		#region Fields

		#endregion Fields

		#region Constructors

		public SignupRoleViewModel(INavigationService navigationService)
			: base(navigationService)
		{

		}

		#endregion Constructors

		#region Properties

		#endregion Properties

		#region Methods
		
		#endregion Methods
	}
}
