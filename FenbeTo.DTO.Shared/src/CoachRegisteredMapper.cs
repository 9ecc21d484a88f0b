/*
 * Converts coach registrations to DTOs and back. The selector copies every scalar column and
 * flattens the related UserAddress into seven text fields. MapToModel copies the scalar columns
 * onto an existing entity but leaves the address untouched, so address edits made on the DTO are
 * not saved through this mapper.
 */
using FenbeTo.DTO.Shared.Infrastructure;
using FenbeTo.Models;
using System;
using System.Linq.Expressions;

namespace FenbeTo.DTO.Shared
{
    public class CoachRegisteredMapper : MapperBase<CoachRegistered, CoachRegisteredDTO>
    {
        /// <summary>
        /// Each address field repeats its own != null test because an expression tree cannot use ?.
        /// When UserAddress is null, all seven come out null. When it exists, each takes the
        /// matching property, e.g. UserAddressCity from UserAddress.City.
        /// </summary>
        public override Expression<Func<CoachRegistered, CoachRegisteredDTO>> SelectorExpression =>
            p => new CoachRegisteredDTO
            {
                ID = p.ID,
                FirstName = p.FirstName,
                LastName = p.LastName,
                UserName = p.UserName,
                AddressID = p.AddressID,
                AcademyID = p.AcademyID,
                HomeTelephone = p.HomeTelephone,
                MobileNumber = p.MobileNumber,
                DateOfBirth = p.DateOfBirth,
                EmergencyName = p.EmergencyName,
                EmergencyNumber = p.EmergencyNumber,
                Qualifications = p.Qualifications,
                DateFormSubmitted = p.DateFormSubmitted,
                SignatureReceived = p.SignatureReceived,
                DateSignatureReceived = p.DateSignatureReceived,
                FormPrinted = p.FormPrinted,
                DateFormPrinted = p.DateFormPrinted,
                EmailAddress = p.EmailAddress,
                Approved = p.Approved,
                UserAddressFirstLineAddress = p.UserAddress != null ? p.UserAddress.FirstLineAddress : null,
                UserAddressSecondLineAddress = p.UserAddress != null ? p.UserAddress.SecondLineAddress : null,
                UserAddressThirdLineAddress = p.UserAddress != null ? p.UserAddress.ThirdLineAddress : null,
                UserAddressCity = p.UserAddress != null ? p.UserAddress.City : null,
                UserAddressCounty = p.UserAddress != null ? p.UserAddress.County : null,
                UserAddressPostCode = p.UserAddress != null ? p.UserAddress.PostCode : null,
                UserAddressCountry = p.UserAddress != null ? p.UserAddress.Country : null
            };

        /// <summary>
        /// AddressID is copied, so pointing the entity at a different address goes through this key
        /// rather than through the flattened text fields.
        /// </summary>
        public override void MapToModel(CoachRegisteredDTO dto, CoachRegistered model)
        {
            model.ID = dto.ID;
            model.FirstName = dto.FirstName;
            model.LastName = dto.LastName;
            model.UserName = dto.UserName;
            model.AddressID = dto.AddressID;
            model.AcademyID = dto.AcademyID;
            model.HomeTelephone = dto.HomeTelephone;
            model.MobileNumber = dto.MobileNumber;
            model.DateOfBirth = dto.DateOfBirth;
            model.EmergencyName = dto.EmergencyName;
            model.EmergencyNumber = dto.EmergencyNumber;
            model.Qualifications = dto.Qualifications;
            model.DateFormSubmitted = dto.DateFormSubmitted;
            model.SignatureReceived = dto.SignatureReceived;
            model.DateSignatureReceived = dto.DateSignatureReceived;
            model.FormPrinted = dto.FormPrinted;
            model.DateFormPrinted = dto.DateFormPrinted;
            model.EmailAddress = dto.EmailAddress;
            // Nullable on both sides, so a null on the DTO replaces whatever the entity held, true
            // or false.
            model.Approved = dto.Approved;
        }
    }
}
