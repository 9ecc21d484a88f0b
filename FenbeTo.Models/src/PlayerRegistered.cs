/*
 * PlayerRegistered holds one registration form for a new player. It covers personal and contact
 * details, medical notes, three emergency contacts, the form's printing and signature progress,
 * approval and payment. Most links are nullable, so an academy, squad, position, address or
 * existing user can be attached later. ExistingUserID, when set, ties the form to an
 * ApplicationUser account, and the Stripe fields keep the invoice, payment link and transaction
 * references as strings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenbeTo.Models
{
    public class PlayerRegistered
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int ID { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string UserName { get; set; }
        public string TelephoneNumber { get; set; }

        /// <summary>
        /// Optional address row; the attribute names the UserAddress navigation, not one called
        /// Address.
        /// </summary>
        [ForeignKey("UserAddress")]
        public int? AddressID { get; set; }

        [ForeignKey("Academy")]
        public int? AcademyID { get; set; }
        public string MobileNumber { get; set; }
        public string FathersMobile { get; set; }
        public string MothersMobile { get; set; }
        public DateTime? DateOfBirth { get; set; }
        public string SchoolYear { get; set; }
        public string SchoolDetails { get; set; }
        public string DoctorsName { get; set; }
        public string SurgeryName { get; set; }
        public string SurgeryAddress { get; set; }
        public string SurgeryTelephone { get; set; }
        public string Illness { get; set; }
        public string Allergies { get; set; }
        public string BoneFractures { get; set; }
        public string OtherConditions { get; set; }
        public string FirstContactName { get; set; }
        public string FirstContactNumber { get; set; }
        public string SecondContactName { get; set; }
        public string SecondContactNumber { get; set; }
        public string ThirdContactName { get; set; }
        public string ThirdContactNumber { get; set; }
        public DateTime DateFormSubmitted { get; set; }
        /// <summary>
        /// Each bool flag is paired with a nullable date so the time it became true can be stored;
        /// nothing here keeps a flag and its date in step.
        /// </summary>
        public bool FormPrinted { get; set; }
        public DateTime? DateFormPrinted { get; set; }
        public bool SignatureReceived { get; set; }
        public DateTime? DateSignatureReceived { get; set; }
        public string EmailAddress { get; set; }
        public string PreferredPosition { get; set; }
        /// <summary>
        /// Nullable, so null stands apart from an explicit false.
        /// </summary>
        public bool? Approved { get; set; }

        [ForeignKey("Squad")]
        public int? SquadID { get; set; }
        public string FathersEmailAddress { get; set; }
        public string MothersEmailAddress { get; set; }

        [ForeignKey("Position")]
        public int? PositionID { get; set; }
        public bool? IsRegistrationFeePaid { get; set; }
        /// <summary>
        /// Decimal keeps the amount free of binary floating-point rounding, and it is nullable like
        /// IsRegistrationFeePaid.
        /// </summary>
        public decimal? RegistrationFee { get; set; }
        public string StripeInvoiceID { get; set; }
        public string StripePaymentURL { get; set; }
        public string StripeTransactionID { get; set; }

        /// <summary>
        /// Optional and capped at 128 characters; the attribute names the ExistingUser navigation.
        /// </summary>
        [ForeignKey("ExistingUser")]
        [MaxLength(128)]
        public string ExistingUserID { get; set; }
        public ApplicationUser ExistingUser { get; set; }
        public PlayerPosition Position { get; set; }
        public UserAddress UserAddress { get; set; }
        public Academy Academy { get; set; }
        public Squad Squad { get; set; }
        /// <summary>
        /// Related PlayersInfo rows reference this registration.
        /// </summary>
        public ICollection<PlayersInfo> PlayersInfo { get; set; }
    }
}
