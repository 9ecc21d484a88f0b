/*
 * Flat view of a coach registration: personal and contact details, form progress flags with their
 * dates, an approval state, and an address split into separate text fields.
 */
using FenbeTo.DTO.Shared.Infrastructure;
using FenbeTo.Models;
using System;
using System.Linq.Expressions;

namespace FenbeTo.DTO.Shared
{
    public class CoachRegisteredDTO
    {
        public int ID { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string UserName { get; set; }
        public int? AddressID { get; set; }
        public int AcademyID { get; set; }
        public string HomeTelephone { get; set; }
        public string MobileNumber { get; set; }
        public DateTime? DateOfBirth { get; set; }
        public string EmergencyName { get; set; }
        public string EmergencyNumber { get; set; }
        public string Qualifications { get; set; }
        /// <summary>
        /// A plain DateTime, so it always holds a value, unlike the other dates here, which are
        /// nullable.
        /// </summary>
        public DateTime DateFormSubmitted { get; set; }
        public bool SignatureReceived { get; set; }
        public DateTime? DateSignatureReceived { get; set; }
        public bool FormPrinted { get; set; }
        public DateTime? DateFormPrinted { get; set; }
        public string EmailAddress { get; set; }
        /// <summary>
        /// Nullable, so besides true and false it can hold no value at all.
        /// </summary>
        public bool? Approved { get; set; }
        /// <summary>
        /// These seven address fields are copied from the linked address. They are null when there
        /// is none, and the mapper does not write them back.
        /// </summary>
        public string UserAddressFirstLineAddress { get; set; }
        public string UserAddressSecondLineAddress { get; set; }
        public string UserAddressThirdLineAddress { get; set; }
        public string UserAddressCity { get; set; }
        public string UserAddressCounty { get; set; }
        public string UserAddressPostCode { get; set; }
        public string UserAddressCountry { get; set; }
    }
}
