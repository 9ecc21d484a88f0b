/*
 * Flattens an academy's settings into one object: contact details, SMS and branding, gamification
 * and physical-testing schedules, sport and league flags, and a postal address held in the
 * Address-prefixed strings rather than a nested object.
 */
using System;

namespace FenbeTo.DTO.Shared
{
    /// <summary>The academy's own profile, as its staff see and edit it.</summary>
    public class MyAcademyDTO
    {
        public bool IsStripeLinked { get; set; }
        public int ID { get; set; }
        public string Name { get; set; }
        public string EmailAddress { get; set; }
        public string Telephone { get; set; }
        /// <summary>
        /// Null when no address record is linked; this class does not tie it to the
        /// Address-prefixed strings.
        /// </summary>
        public int? AddressID { get; set; }
        public string SMSName { get; set; }
        public string ReferenceAlias { get; set; }
        public string SubDomain { get; set; }
        public int LanguageID { get; set; }
        /// <summary>
        /// The intervals and next dates are nullable, so each schedule may be unset.
        /// </summary>
        public int? GamificationInterval { get; set; }
        public int? PhysicalTestingInterval { get; set; }
        public DateTime? NextGamificationDate { get; set; }
        public DateTime? NextPhysicalTestingDate { get; set; }
        public string Image { get; set; }
        public bool? IsSMSActive { get; set; }
        public bool IsEducationAcademy { get; set; }
        public string Currency { get; set; }
        public string AddressFirstLineAddress { get; set; }
        public string AddressSecondLineAddress { get; set; }
        public string AddressThirdLineAddress { get; set; }
        public string AddressCity { get; set; }
        public string AddressCounty { get; set; }
        public string AddressPostCode { get; set; }
        public string AddressCountry { get; set; }
        public int SportID { get; set; }
        public bool IsLeague { get; set; }
    }
}
