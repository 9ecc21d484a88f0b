/*
 * Carries the username, email, names and password for a new account as plain properties, with no
 * mapper attached.
 */
namespace FenbeTo.DTO.Shared
{
    public class RegisterDTO
    {
        public string Username { get; set; }

        public string Email { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string Password { get; set; }
    }
}
