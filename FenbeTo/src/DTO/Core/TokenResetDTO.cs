/*
 * Holds a password reset request. Validation requires both passwords and fails unless
 * ConfirmPassword equals NewPassword. Id and Token carry no rules.
 */
using System.ComponentModel.DataAnnotations;

namespace FenbeTo.DTO.Core
{
	public class TokenResetDTO
	{
		public string Id { get; set; }
		public string Token { get; set; }

		[Required]
		[DataType(DataType.Password)]
		public string NewPassword { get; set; }

		[Required]
		[DataType(DataType.Password)]
		[Compare("NewPassword")]
		public string ConfirmPassword { get; set; }
	}
}
