/*
 * Converts between the Academy model and AcademyDTO in both directions. SelectorExpression is an
 * expression tree rather than a delegate, so a LINQ provider can translate it into a query
 * projection, and it can also be compiled for in-memory use. MapToModel writes the DTO's values
 * onto an existing model instance in place instead of creating a new one.
 */
using FenbeTo.DTO.Shared.Infrastructure;
using FenbeTo.Models;
using System;
using System.Linq.Expressions;

namespace FenbeTo.DTO.Shared
{
    public class AcademyMapper : MapperBase<Academy, AcademyDTO>
    {
        /// <summary>
        /// Each Address* value is guarded by a null check, so an academy with no linked Address
        /// yields nulls rather than a null dereference when run in memory. For IsStripeLinked, a
        /// StripeAccountID of "   " and a null StripeSecretKey give false, because both are blank.
        /// A non-blank value in either one gives true.
        /// </summary>
        public override Expression<Func<Academy, AcademyDTO>> SelectorExpression =>
            p => new AcademyDTO
            {
                IsStripeLinked = !string.IsNullOrWhiteSpace(p.StripeAccountID) || !string.IsNullOrWhiteSpace(p.StripeSecretKey),
                ID = p.ID,
                Name = p.Name,
                EmailAddress = p.EmailAddress,
                Telephone = p.Telephone,
                AddressID = p.AddressID,
                IsActive = p.IsActive,
                SMSName = p.SMSName,
                DateCreated = p.DateCreated,
                ReferenceAlias = p.ReferenceAlias,
                SubDomain = p.SubDomain,
                LanguageID = p.LanguageID,
                GamificationInterval = p.GamificationInterval,
                PhysicalTestingInterval = p.PhysicalTestingInterval,
                NextGamificationDate = p.NextGamificationDate,
                NextPhysicalTestingDate = p.NextPhysicalTestingDate,
                Image = p.Image,
                IsSMSActive = p.IsSMSActive,
                IsEducationAcademy = p.IsEducationAcademy,
                PlayerCardTemplate = p.PlayerCardTemplate,
                CoachCardTemplate = p.CoachCardTemplate,
                AcademyTypeID = p.AcademyTypeID,
                AddressFirstLineAddress = p.Address != null ? p.Address.FirstLineAddress : null,
                AddressSecondLineAddress = p.Address != null ? p.Address.SecondLineAddress : null,
                AddressThirdLineAddress = p.Address != null ? p.Address.ThirdLineAddress : null,
                AddressCity = p.Address != null ? p.Address.City : null,
                AddressCounty = p.Address != null ? p.Address.County : null,
                AddressPostCode = p.Address != null ? p.Address.PostCode : null,
                AddressCountry = p.Address != null ? p.Address.Country : null,
                Currency = p.Currency,
                SportID = p.SportID,
                IsLeague = p.IsLeague
            };

        /// <summary>
        /// Overwrites the model's scalar fields, including ID, with the DTO's values.
        /// IsStripeLinked and the flattened address lines are not copied, so the Stripe credentials
        /// and the linked Address record keep their values. Only AddressID can change which address
        /// is linked.
        /// </summary>
        public override void MapToModel(AcademyDTO dto, Academy model)
        {
            // The key is copied too, so the DTO must carry the model's own ID. A DTO with ID 0
            // would overwrite the existing key with 0.
            model.ID = dto.ID;
            model.Name = dto.Name;
            model.EmailAddress = dto.EmailAddress;
            model.Telephone = dto.Telephone;
            model.AddressID = dto.AddressID;
            model.IsActive = dto.IsActive;
            model.SMSName = dto.SMSName;
            model.DateCreated = dto.DateCreated;
            model.ReferenceAlias = dto.ReferenceAlias;
            model.SubDomain = dto.SubDomain;
            model.LanguageID = dto.LanguageID;
            model.GamificationInterval = dto.GamificationInterval;
            model.PhysicalTestingInterval = dto.PhysicalTestingInterval;
            model.NextGamificationDate = dto.NextGamificationDate;
            model.NextPhysicalTestingDate = dto.NextPhysicalTestingDate;
            model.Image = dto.Image;
            model.IsSMSActive = dto.IsSMSActive;
            model.PlayerCardTemplate = dto.PlayerCardTemplate;
            model.CoachCardTemplate = dto.CoachCardTemplate;
            model.AcademyTypeID = dto.AcademyTypeID;
            model.Currency = dto.Currency;
            model.SportID = dto.SportID;
            model.IsEducationAcademy = dto.IsEducationAcademy;
            model.IsLeague = dto.IsLeague;
        }
    }
}
