/*
 * Checks a value against the regular expression in Format: null or empty values fail, and unless
 * Format is anchored with ^ and $, a match anywhere in the value passes.
 */
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using FenbeTo.Mobile.Resources;
using FenbeTo.Mobile.Validators.Contracts;
using Prism;
using Xamarin.Forms;

namespace FenbeTo.Mobile.Validators.Implementations
{
	public class FormatValidator
	{
		public string Format { get; set; }
		public string Message { get; set; } = AppResources.InvalidFormat;

		public async Task<bool> Check(string value)
		{
			if (!string.IsNullOrEmpty(value))
			{
				var reg = new Regex(Format);
				return reg.IsMatch(value);
			}

			return false;
		}
	}
}
