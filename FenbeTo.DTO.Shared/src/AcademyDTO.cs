/*
 * Carries an academy's settings, contact details, flattened address lines, sport and currency, and
 * a derived Stripe-link flag as plain read/write properties. AcademyMapper fills it from the
 * Academy model and copies most of these values back.
 */
using System;

namespace FenbeTo.DTO.Shared
{
    public class AcademyDTO
    {
        /// <summary>
        /// Computed only when reading from the model. It is true when the Stripe account ID or the
        /// secret key is non-blank. Setting it here never reaches the model.
        /// </summary>
        public bool IsStripeLinked { get; set; }
        public int ID { get; set; }
        public string Name { get; set; }
        public string EmailAddress { get; set; }
        public string Telephone { get; set; }
        public int? AddressID { get; set; }
        public bool IsActive { get; set; }
        public string SMSName { get; set; }
        public DateTime? DateCreated { get; set; }
        public string ReferenceAlias { get; set; }
        public string SubDomain { get; set; }
        public int LanguageID { get; set; }
        public int? GamificationInterval { get; set; }
        public int? PhysicalTestingInterval { get; set; }
        public DateTime? NextGamificationDate { get; set; }
        public DateTime? NextPhysicalTestingDate { get; set; }
        public string Image { get; set; }
        public bool? IsSMSActive { get; set; }
        public string PlayerCardTemplate { get; set; }
        public string CoachCardTemplate { get; set; }
        public int AcademyTypeID { get; set; }
        /// <summary>
        /// These seven Address* lines are copied from the model's linked Address and are null when
        /// no Address is linked. They are not written back by MapToModel.
        /// </summary>
        public string AddressFirstLineAddress { get; set; }
        public string AddressSecondLineAddress { get; set; }
        public string AddressThirdLineAddress { get; set; }
        public string AddressCity { get; set; }
        public string AddressCounty { get; set; }
        public string AddressPostCode { get; set; }
        public string AddressCountry { get; set; }
        public string Currency { get; set; }
        public bool IsEducationAcademy { get; set; }
        public int SportID { get; set; }
        public bool IsLeague { get; set; }
        
    }
}
