/*
 * Converts between the ApplicationUser model and ApplicationUserDTO in both directions, as a
 * MapperBase specialisation. SelectorExpression builds a new DTO from a model as an expression
 * tree, and MapToModel writes a DTO's values back onto an existing model instance. Both directions
 * cover the same eighteen properties, so a DTO produced by the selector and passed back through
 * MapToModel restores each of them on the model.
 */
using System;
using System.Linq.Expressions;
using FenbeTo.DTO.Shared.Infrastructure;
using FenbeTo.Models;

namespace FenbeTo.DTO.Shared
{
    public class ApplicationUserMapper : MapperBase<ApplicationUser, ApplicationUserDTO>
    {

        /// <summary>
        /// Returned as an expression tree rather than a compiled delegate, so a query provider can
        /// translate it or a caller can compile it; it holds only member reads and one object
        /// initialiser.
        /// </summary>
        public override Expression<Func<ApplicationUser, ApplicationUserDTO>> SelectorExpression
        {
            get
            {
                return p => new ApplicationUserDTO()
                {
                    Id = p.Id,
                    Email = p.Email,
                    FirstName = p.FirstName,
                    LastName = p.LastName,
                    UserName = p.UserName,
                    JoinDate = p.JoinDate,
                    mobileNumber = p.MobileNumber,
                    homeTel = p.HomeTelephone,
                    dateOfBirth = p.DateOfBirth,
                    addressID = p.AddressID,
                    clubUniqueRef = p.UniqueReference,
                    AcademyID = p.AcademyID,
                    LanguageID = p.LanguageID,
                    userImage = p.ImageURL,
                    IsActive = p.IsActive,
                    isDeleted = p.IsDeleted,
                    pushEnabled = p.PushEnabled,
                    IsPublicProfile = p.IsPublicProfile
                };
            }
        }

        /// <summary>
        /// Overwrites every mapped property on the given model, Id included; several DTO members
        /// carry different names, such as homeTel for HomeTelephone, clubUniqueRef for
        /// UniqueReference and userImage for ImageURL, and a null dto or model throws
        /// NullReferenceException.
        /// </summary>
        public override void MapToModel(ApplicationUserDTO dto, ApplicationUser model)
        {
            model.Id = dto.Id;
            model.Email = dto.Email;
            model.FirstName = dto.FirstName;
            model.LastName = dto.LastName;
            model.UserName = dto.UserName;
            model.JoinDate = dto.JoinDate;
            model.MobileNumber = dto.mobileNumber;
            model.HomeTelephone = dto.homeTel;
            model.DateOfBirth = dto.dateOfBirth;
            model.AddressID = dto.addressID;
            model.UniqueReference = dto.clubUniqueRef;
            model.AcademyID = dto.AcademyID;
            model.LanguageID = dto.LanguageID;
            model.ImageURL = dto.userImage;
            model.IsActive = dto.IsActive;
            model.IsDeleted = dto.isDeleted;
            model.PushEnabled = dto.pushEnabled;
            model.IsPublicProfile = dto.IsPublicProfile;
        }
    }
}
