/*
 * Checks that a username is free by asking the registration service, which is resolved from the
 * Prism container when the validator is created. Only the exact answer "true" fails; any other
 * response passes.
 */
using System.Threading.Tasks;
using FenbeTo.Mobile.Services;
using FenbeTo.Mobile.Services.Auth;
using FenbeTo.Mobile.Validators.Contracts;
using Prism;
using Prism.Ioc;

namespace FenbeTo.Mobile.Validators.Implementations
{
	public class UsernameValidator : IValidator
	{
		private readonly IRegistrationService registrationService;

		public string Message { get; set; } = "Username is not valid";

		public UsernameValidator()
		{
			registrationService = PrismApplicationBase.Current.Container.Resolve(typeof(IRegistrationService)) as IRegistrationService;
		}
		public async Task<bool> Check(string value)
		{
			var result = (await registrationService.GetUsernameExist(value));
			if (result == "true")
				return false;
			
			return true;
		}
	}
}
