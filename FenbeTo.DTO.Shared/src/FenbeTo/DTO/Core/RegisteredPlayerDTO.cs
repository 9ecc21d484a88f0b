/*
 * Holds a registered player's profile, family contacts, school, medical details, position, address
 * and Stripe checkout data for transfer between layers. The class carries RoleCanSee, and so do
 * the mobile number, parents' emails, medical fields, emergency contacts, email and address. Each
 * of those properties names Coach under Cannot and Admin,SuperAdmin under Override. Names, school,
 * position and the parents' mobile numbers carry no attribute of their own.
 */
using FenbeTo.DTO.Extensions;
using FenbeTo.DTO.Shared;
using System;

namespace FenbeTo.DTO.Core
{
    [RoleCanSee]
    public class RegisteredPlayerDTO
    {
        /// <summary>
        /// Built on every read from the two name parts joined by one space, with no setter. A null
        /// part counts as empty, so FirstName "Sam" with a null LastName gives "Sam " with a
        /// trailing space.
        /// </summary>
        public string FullName { get { return FirstName + " " + LastName; } }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string UserName { get; set; }
        public int PlayerId { get; set; }
        public string HomeTelephone { get; set; }
        [RoleCanSee(Cannot = "Coach", Override = "Admin,SuperAdmin")]
        public string MobileTelephone { get; set; }
        public DateTime? DateOfBirth { get; set; }
        /// <summary>
        /// Unlike the parents' email properties, the parents' mobile numbers carry no RoleCanSee
        /// arguments of their own.
        /// </summary>
        public string FathersMobile { get; set; }
        [RoleCanSee(Cannot = "Coach", Override = "Admin,SuperAdmin")]
        public string FathersEmail { get; set; }
        public string MothersMobile { get; set; }
        [RoleCanSee(Cannot = "Coach", Override = "Admin,SuperAdmin")]
        public string MothersEmail { get; set; }
        public string SchoolYear { get; set; }
        public string SchoolDetails { get; set; }
        [RoleCanSee(Cannot = "Coach", Override = "Admin,SuperAdmin")]
        public string DoctorsName { get; set; }
        [RoleCanSee(Cannot = "Coach", Override = "Admin,SuperAdmin")]
        public string SurgeryName { get; set; }
        [RoleCanSee(Cannot = "Coach", Override = "Admin,SuperAdmin")]
        public string SurgeryAddress { get; set; }
        [RoleCanSee(Cannot = "Coach", Override = "Admin,SuperAdmin")]
        public string SurgeryTelephone { get; set; }
        [RoleCanSee(Cannot = "Coach", Override = "Admin,SuperAdmin")]
        public string Illness { get; set; }
        [RoleCanSee(Cannot = "Coach", Override = "Admin,SuperAdmin")]
        public string Allergies { get; set; }
        [RoleCanSee(Cannot = "Coach", Override = "Admin,SuperAdmin")]
        public string Bonefractures { get; set; }
        [RoleCanSee(Cannot = "Coach", Override = "Admin,SuperAdmin")]
        public string OtherConditions { get; set; }
        [RoleCanSee(Cannot = "Coach", Override = "Admin,SuperAdmin")]
        public string FirstContactName { get; set; }
        [RoleCanSee(Cannot = "Coach", Override = "Admin,SuperAdmin")]
        public string FirstContactNumber { get; set; }
        [RoleCanSee(Cannot = "Coach", Override = "Admin,SuperAdmin")]
        public string SecondContactName { get; set; }
        [RoleCanSee(Cannot = "Coach", Override = "Admin,SuperAdmin")]
        public string SecondContactNumber { get; set; }
        [RoleCanSee(Cannot = "Coach", Override = "Admin,SuperAdmin")]
        public string ThirdContactName { get; set; }
        [RoleCanSee(Cannot = "Coach", Override = "Admin,SuperAdmin")]
        public string ThirdContactNumber { get; set; }
        /// <summary>
        /// A plain int, so it reads 0 when no squad identifier has been set.
        /// </summary>
        public int SquadIdentifier { get; set; }
        [RoleCanSee(Cannot = "Coach", Override = "Admin,SuperAdmin")]
        public string EmailAddress { get; set; }
        public string PreferredPosition { get; set; }
        public int PositionID { get; set; }
        public string PlayerProfilePicture { get; set; }
        //For Stripe
        public string CheckoutSessionId { get; set; }
        /// <summary>
        /// With CheckoutSessionId above, these hold the Stripe session, key and connected-account
        /// values used for a payment. RequirePayment defaults to false.
        /// </summary>
        public string PublishableKey { get; set; }
        public string ConnectAccountId { get; set; }
        public bool RequirePayment { get; set; }
        /// <summary>
        /// Initialized to an empty UserAddressDTO, so a new instance never starts with a null
        /// Address. It can still be set to null later.
        /// </summary>
        [RoleCanSee(Cannot = "Coach", Override = "Admin,SuperAdmin")]
        public UserAddressDTO Address { get; set; } = new UserAddressDTO();

    }
}
