/*
 * Fails a value that is null, empty or only whitespace, such as "  "; anything else passes.
 */
using System.Threading.Tasks;
using FenbeTo.Mobile.Resources;
using FenbeTo.Mobile.Validators.Contracts;

namespace FenbeTo.Mobile.Validators.Implementations
{
	public class RequiredValidator : IValidator
	{
		public string Message { get; set; } = AppResources.FieldRequired;

		public async Task<bool> Check(string value) => !string.IsNullOrWhiteSpace(value);
	}
}
