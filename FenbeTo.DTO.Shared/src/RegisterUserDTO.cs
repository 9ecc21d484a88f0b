/*
 * Maps an ApplicationUser account to RegisterUserDTO and back. SelectorExpression copies the
 * user's profile fields and flattens the linked UserAddress into seven strings, each null when
 * UserAddress is null. MapToModel writes back the profile fields but not Id, Email or the address
 * strings, so those keep their current values on the model.
 */
using FenbeTo.DTO.Shared.Infrastructure;
using System;
using System.Linq.Expressions;
using FenbeTo.Models;

namespace FenbeTo.DTO.Shared
{
    public class RegisterUserDTO
    {
        /// <summary>
        /// String key of the account; read by the selector but left alone by MapToModel, so it
        /// cannot be changed through this DTO.
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// Also read only: a changed Email on the DTO does not reach the ApplicationUser through
        /// MapToModel.
        /// </summary>
        public string Email { get; set; }


        public string UserName { get; set; }
        public string FirstName { get; set; }

        public string LastName { get; set; }

        public DateTime JoinDate { get; set; }

        public string MobileNumber { get; set; }

        public string HomeTelephone { get; set; }

        public DateTime? DateOfBirth { get; set; }

        public int? AddressID { get; set; }

        /// <summary>
        /// Non-nullable, so an unset value is 0, and MapToModel copies that 0 onto the model.
        /// </summary>
        public int UniqueReference { get; set; }

        public int? AcademyID { get; set; }

        public int? LanguageID { get; set; }

        public string ImageURL { get; set; }

        /// <summary>
        /// These seven address strings are one-way copies; of the address, only AddressID is
        /// written back to the model.
        /// </summary>
        public string UserAddressFirstLineAddress { get; set; }

        public string UserAddressSecondLineAddress { get; set; }

        public string UserAddressThirdLineAddress { get; set; }

        public string UserAddressCity { get; set; }

        public string UserAddressCounty { get; set; }

        public string UserAddressPostCode { get; set; }

        public string UserAddressCountry { get; set; }
    }

    public class RegisterUserMapper :
        MapperBase<ApplicationUser, RegisterUserDTO>
    {
        public override Expression<Func<ApplicationUser, RegisterUserDTO>> SelectorExpression => p => new RegisterUserDTO
        {
            Id = p.Id,

            UserName = p.UserName,

            Email = p.Email,

            FirstName = p.FirstName,

            LastName = p.LastName,

            JoinDate = p.JoinDate,
            MobileNumber = p.MobileNumber,

            HomeTelephone = p.HomeTelephone,

            DateOfBirth = p.DateOfBirth,

            AddressID = p.AddressID,

            UniqueReference = p.UniqueReference,

            AcademyID = p.AcademyID,

            LanguageID = p.LanguageID,

            ImageURL = p.ImageURL,

            UserAddressFirstLineAddress = p.UserAddress != null ? p.UserAddress.FirstLineAddress : null,
            UserAddressSecondLineAddress = p.UserAddress != null ? p.UserAddress.SecondLineAddress : null,
            UserAddressThirdLineAddress = p.UserAddress != null ? p.UserAddress.ThirdLineAddress : null,
            UserAddressCity = p.UserAddress != null ? p.UserAddress.City : null,
            UserAddressCounty = p.UserAddress != null ? p.UserAddress.County : null,
            UserAddressPostCode = p.UserAddress != null ? p.UserAddress.PostCode : null,
            UserAddressCountry = p.UserAddress != null ? p.UserAddress.Country : null,
        };

        /// <summary>
        /// Assignments are independent, so their order does not matter; fields not listed,
        /// including Id and Email, keep whatever the model already holds.
        /// </summary>
        public override void MapToModel(RegisterUserDTO dto, ApplicationUser model)
        {
            model.UserName = dto.UserName;

            model.FirstName = dto.FirstName;

            model.LastName = dto.LastName;

            model.JoinDate = dto.JoinDate;
            model.MobileNumber = dto.MobileNumber;

            model.HomeTelephone = dto.HomeTelephone;

            model.DateOfBirth = dto.DateOfBirth;

            model.AddressID = dto.AddressID;

            model.UniqueReference = dto.UniqueReference;

            model.AcademyID = dto.AcademyID;

            model.LanguageID = dto.LanguageID;

            model.ImageURL = dto.ImageURL;
        }
    }
}
