/*
 * Holds a parent's sign-up details: name, login name, contact, a password typed twice, and an
 * address.
 */
using FenbeTo.DTO.Shared;

namespace FenbeTo.DTO.Core
{
    /// <summary>A parent's sign-up form.</summary>
    public class RegisteredParentDTO
    {
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string UserName { get; set; }
        public string EmailAddress { get; set; }
        public string MobileTelephone { get; set; }
        public string Password { get; set; }
        public string ConfirmPassword { get; set; }
        /// <summary>
        /// Created empty, so Address is not null on a new instance.
        /// </summary>
        public UserAddressDTO Address { get; set; } = new UserAddressDTO();
    }
}
