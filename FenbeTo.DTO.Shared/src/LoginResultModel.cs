/*
 * Outcome of a login attempt: success flag, error text, and token data.
 */
namespace FenbeTo.DTO.Shared
{
    public class LoginResultModel
    {
        public bool Success { get; set; }

        public string ErrorMessage { get; set; }

        public TokenResponseModel TokenData { get; set; }

    }
}
