/*
 * Flattens a registered player record into a transport object and copies it back.
 * PlayerRegisteredMapper supplies SelectorExpression, an expression tree that builds a
 * PlayerRegisteredDTO from a PlayerRegistered and lifts the linked user address and squad into
 * flat string fields. Its MapToModel writes the DTO's own scalar fields onto an existing entity.
 * The two directions are not symmetric: address text, squad name, registration fee and Stripe
 * fields only flow from entity to DTO, and RequirePayment is filled by neither.
 */
using System;
using System.Linq.Expressions;
using FenbeTo.DTO.Shared.Infrastructure;
using FenbeTo.Models;

namespace FenbeTo.DTO.Shared
{
    /// <summary>
    /// Flat shape: the linked address and squad appear as plain strings beside the player's own
    /// fields, so callers need no navigation objects.
    /// </summary>
    public class PlayerRegisteredDTO
    {
        /// <summary>
        /// Not set by SelectorExpression or read by MapToModel, so it stays false unless the caller
        /// assigns it.
        /// </summary>
        public bool RequirePayment { get; set; }

        public int ID { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string UserName { get; set; }

        public string TelephoneNumber { get; set; }

        /// <summary>
        /// Foreign key only; the matching address text arrives in the UserAddress* fields, and
        /// changing those fields on the DTO does not change the stored address.
        /// </summary>
        public int? AddressID { get; set; }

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

        /// <summary>
        /// Non-nullable unlike the other dates, so an unset value is DateTime.MinValue rather than
        /// null.
        /// </summary>
        public DateTime DateFormSubmitted { get; set; }

        public bool FormPrinted { get; set; }

        public DateTime? DateFormPrinted { get; set; }

        public bool SignatureReceived { get; set; }

        public DateTime? DateSignatureReceived { get; set; }

        public string EmailAddress { get; set; }

        public string PreferredPosition { get; set; }

        public int? PositionID { get; set; }

        /// <summary>
        /// Nullable, so three states are kept: null, true and false, and MapToModel passes null
        /// through unchanged.
        /// </summary>
        public bool? Approved { get; set; }

        public int? SquadID { get; set; }

        public string FathersEmailAddress { get; set; }

        public string MothersEmailAddress { get; set; }

        /// <summary>
        /// This and the six fields below are null whenever the entity's UserAddress is null,
        /// because each one is guarded separately in SelectorExpression.
        /// </summary>
        public string UserAddressFirstLineAddress { get; set; }

        public string UserAddressSecondLineAddress { get; set; }

        public string UserAddressThirdLineAddress { get; set; }

        public string UserAddressCity { get; set; }

        public string UserAddressCounty { get; set; }

        public string UserAddressPostCode { get; set; }

        public string UserAddressCountry { get; set; }

        /// <summary>
        /// Read from the linked Squad's Name, or null when Squad is null; only SquadID is written
        /// back by MapToModel.
        /// </summary>
        public string SquadName { get; set; }
        
        /// <summary>
        /// RegistrationFee and the three Stripe fields below are read from the entity but never
        /// written back by MapToModel, so payment state set on the DTO does not reach the model
        /// through this mapper.
        /// </summary>
        public decimal? RegistrationFee { get; set; }
        
        public string StripeInvoiceID { get; set; }
        
        public string StripePaymentURL { get; set; }
        
        public string StripeTransactionID { get; set; }
    }

    /// <summary>
    /// Binds PlayerRegistered to PlayerRegisteredDTO through MapperBase by overriding its
    /// projection and write-back members.
    /// </summary>
    public class PlayerRegisteredMapper :
        MapperBase<PlayerRegistered, PlayerRegisteredDTO>
    {
        /// <summary>
        /// An expression tree rather than a compiled delegate, so a LINQ provider can translate it
        /// into a query projection; the explicit null checks keep it from throwing when compiled
        /// and run against objects in memory. Example: a player whose UserAddress is null and whose
        /// Squad is set gives a DTO with all seven UserAddress* fields null, SquadName filled and
        /// every scalar field copied as is.
        /// </summary>
        public override Expression<Func<PlayerRegistered, PlayerRegisteredDTO>> SelectorExpression => p => new PlayerRegisteredDTO
        {

            ID = p.ID,
            FirstName = p.FirstName,
            LastName = p.LastName,
            UserName = p.UserName,
            TelephoneNumber = p.TelephoneNumber,
            AddressID = p.AddressID,
            AcademyID = p.AcademyID,
            MobileNumber = p.MobileNumber,

            
            FathersMobile = p.FathersMobile,

            MothersMobile = p.MothersMobile,
            DateOfBirth = p.DateOfBirth,
            SchoolYear = p.SchoolYear,
            SchoolDetails = p.SchoolDetails,
            DoctorsName = p.DoctorsName,
            SurgeryName = p.SurgeryName,
            SurgeryAddress = p.SurgeryAddress,
            SurgeryTelephone = p.SurgeryTelephone,
            Illness = p.Illness,
            Allergies = p.Allergies,
            BoneFractures = p.BoneFractures,
            OtherConditions = p.OtherConditions,
            FirstContactName = p.FirstContactName,
            FirstContactNumber = p.FirstContactNumber,
            SecondContactName = p.SecondContactName,
            SecondContactNumber = p.SecondContactNumber,
            ThirdContactName = p.ThirdContactName,
            ThirdContactNumber = p.ThirdContactNumber,
           
            DateFormSubmitted = p.DateFormSubmitted,
            FormPrinted = p.FormPrinted,
            DateFormPrinted = p.DateFormPrinted,
            SignatureReceived = p.SignatureReceived,
            DateSignatureReceived = p.DateSignatureReceived,
            EmailAddress = p.EmailAddress,
            PreferredPosition = p.PreferredPosition,
            PositionID = p.PositionID,
            Approved = p.Approved,
            SquadID = p.SquadID,
            FathersEmailAddress = p.FathersEmailAddress,
            MothersEmailAddress = p.MothersEmailAddress,


            UserAddressFirstLineAddress = p.UserAddress != null ? p.UserAddress.FirstLineAddress : null,
            UserAddressSecondLineAddress = p.UserAddress != null ? p.UserAddress.SecondLineAddress : null,
            UserAddressThirdLineAddress = p.UserAddress != null ? p.UserAddress.ThirdLineAddress : null,
            UserAddressCity = p.UserAddress != null ? p.UserAddress.City : null,
            UserAddressCounty = p.UserAddress != null ? p.UserAddress.County : null,
            UserAddressPostCode = p.UserAddress != null ? p.UserAddress.PostCode : null,
            UserAddressCountry = p.UserAddress != null ? p.UserAddress.Country : null,

            SquadName = p.Squad != null ? p.Squad.Name : null,
            RegistrationFee = p.RegistrationFee,
            StripeInvoiceID = p.StripeInvoiceID,
            StripePaymentURL = p.StripePaymentURL,
            StripeTransactionID = p.StripeTransactionID
        };

        /// <summary>
        /// Overwrites the model's scalar fields with the DTO's values and leaves navigation objects
        /// and payment fields as they were; each assignment is independent, so their order does not
        /// matter.
        /// </summary>
        public override void MapToModel(PlayerRegisteredDTO dto, PlayerRegistered model)
        {
            // Copying ID means a DTO with ID 0 sets the model's key to 0 as well.
            model.ID = dto.ID;
            model.FirstName = dto.FirstName;
            model.LastName = dto.LastName;
            model.UserName = dto.UserName;
            model.TelephoneNumber = dto.TelephoneNumber;
            model.AddressID = dto.AddressID;
            model.AcademyID = dto.AcademyID;
            model.MobileNumber = dto.MobileNumber;





            model.FathersMobile = dto.FathersMobile;

            model.MothersMobile = dto.MothersMobile;
            model.DateOfBirth = dto.DateOfBirth;
            model.SchoolYear = dto.SchoolYear;
            model.SchoolDetails = dto.SchoolDetails;
            model.DoctorsName = dto.DoctorsName;
            model.SurgeryName = dto.SurgeryName;
            model.SurgeryAddress = dto.SurgeryAddress;
            model.SurgeryTelephone = dto.SurgeryTelephone;
            model.Illness = dto.Illness;
            model.Allergies = dto.Allergies;
            model.BoneFractures = dto.BoneFractures;
            model.OtherConditions = dto.OtherConditions;
            model.FirstContactName = dto.FirstContactName;
            model.FirstContactNumber = dto.FirstContactNumber;
            model.SecondContactName = dto.SecondContactName;
            model.SecondContactNumber = dto.SecondContactNumber;
            model.ThirdContactName = dto.ThirdContactName;
            model.ThirdContactNumber = dto.ThirdContactNumber;
            model.DateFormSubmitted = dto.DateFormSubmitted;
            model.FormPrinted = dto.FormPrinted;
            model.DateFormPrinted = dto.DateFormPrinted;
            model.SignatureReceived = dto.SignatureReceived;
            model.DateSignatureReceived = dto.DateSignatureReceived;
            model.EmailAddress = dto.EmailAddress;
            model.PreferredPosition = dto.PreferredPosition;
            model.PositionID = dto.PositionID;
            model.Approved = dto.Approved;
            model.SquadID = dto.SquadID;
            model.FathersEmailAddress = dto.FathersEmailAddress;
            model.MothersEmailAddress = dto.MothersEmailAddress;
        }
    }
}
