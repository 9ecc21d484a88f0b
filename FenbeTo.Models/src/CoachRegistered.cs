using System;

namespace FenbeTo.Models
{
    public class CoachRegistered
    {
        public int ID { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string UserName { get; set; }
        public int? AddressID { get; set; }
        /// <summary>
        /// Not nullable, unlike ApplicationUser.AcademyID, so every registration names an academy.
        /// </summary>
        public int AcademyID { get; set; }
        public string HomeTelephone { get; set; }
        public string MobileNumber { get; set; }
        public DateTime? DateOfBirth { get; set; }
        public string EmergencyName { get; set; }
        public string EmergencyNumber { get; set; }
        public string Qualifications { get; set; }
        /// <summary>
        /// Not nullable, so every row has a submission date, while the signature and print dates
        /// may be empty.
        /// </summary>
        public DateTime DateFormSubmitted { get; set; }
        public bool SignatureReceived { get; set; }
        public DateTime? DateSignatureReceived { get; set; }
        public bool FormPrinted { get; set; }
        public DateTime? DateFormPrinted { get; set; }
        public string EmailAddress { get; set; }
        /// <summary>
        /// Null, true and false are all possible values, so null must be handled apart from false.
        /// </summary>
        public bool? Approved { get; set; }
        public UserAddress UserAddress { get; set; }
    }
}
