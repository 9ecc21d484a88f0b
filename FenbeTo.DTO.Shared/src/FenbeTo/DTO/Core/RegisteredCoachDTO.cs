/*
 * Carries the fields a coach fills in to sign up: name, login name, optional birth date, contact
 * and emergency details, qualifications and a postal address.
 */
using System;
using FenbeTo.DTO.Shared;

namespace FenbeTo.DTO.Core
{
    /// <summary>A coach's sign-up form.</summary>
    public class RegisteredCoachDTO
    {
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string UserName { get; set; }
        public DateTime? DateOfBirth { get; set; }
        public string MobileTelephone { get; set; }
        public string EmailAddress { get; set; }
        public string EmergencyName { get; set; }
        public string EmergencyNumber { get; set; }
        public string Qualifications { get; set; }
        /// <summary>
        /// Starts as an empty address rather than null, so Address.City and the other fields can be
        /// set on a new instance directly.
        /// </summary>
        public UserAddressDTO Address { get; set; } = new UserAddressDTO();
    }
}
