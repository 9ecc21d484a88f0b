/*
 * Converts between the Academy model and MyAcademyDTO in both directions. Reading uses
 * SelectorExpression, a projection built as an expression tree rather than a delegate, so it can
 * be handed to a query or compiled. Writing uses MapToModel, which copies the DTO's editable
 * values onto an existing Academy. The two directions differ, since several projected values are
 * never written back.
 */
using FenbeTo.DTO.Shared.Infrastructure;
using FenbeTo.Models;
using System;
using System.Linq.Expressions;

namespace FenbeTo.DTO.Shared
{
    public class MyAcademyMapper : MapperBase<Academy, MyAcademyDTO>
    {
        /// <summary>
        /// IsStripeLinked is derived, not copied: it is true when either the Stripe account ID or
        /// the secret key holds non-blank text, so an empty account ID with any non-blank key still
        /// gives true, and neither Stripe value reaches the DTO. Address fields are flattened
        /// behind null checks, so an academy without an Address yields null for all seven.
        /// </summary>
        public override Expression<Func<Academy, MyAcademyDTO>> SelectorExpression => p => new MyAcademyDTO
        {
            IsStripeLinked = !string.IsNullOrWhiteSpace(p.StripeAccountID) || !string.IsNullOrWhiteSpace(p.StripeSecretKey),
            ID = p.ID,
            Name = p.Name,
            EmailAddress = p.EmailAddress,
            Telephone = p.Telephone,
            AddressID = p.AddressID,
            SMSName = p.SMSName,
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
            Currency = p.Currency,
            AddressFirstLineAddress = p.Address != null ? p.Address.FirstLineAddress : null,
            AddressSecondLineAddress = p.Address != null ? p.Address.SecondLineAddress : null,
            AddressThirdLineAddress = p.Address != null ? p.Address.ThirdLineAddress : null,
            AddressCity = p.Address != null ? p.Address.City : null,
            AddressCounty = p.Address != null ? p.Address.County : null,
            AddressPostCode = p.Address != null ? p.Address.PostCode : null,
            AddressCountry = p.Address != null ? p.Address.Country : null,
            SportID = p.SportID,
            IsLeague = p.IsLeague
        };

        /// <summary>
        /// Writes into the given model in place. Currency, SportID and IsStripeLinked are not
        /// written back, so those values on the model stay as they were.
        /// </summary>
        public override void MapToModel(MyAcademyDTO dto, Academy model)
        {
            model.ID = dto.ID;
            model.Name = dto.Name;
            model.EmailAddress = dto.EmailAddress;
            model.Telephone = dto.Telephone;
            // Only the address link is copied; the flattened address text fields in the DTO have
            // no effect on the model.
            model.AddressID = dto.AddressID;
            model.SMSName = dto.SMSName;
            model.ReferenceAlias = dto.ReferenceAlias;
            model.SubDomain = dto.SubDomain;
            model.LanguageID = dto.LanguageID;
            model.GamificationInterval = dto.GamificationInterval;
            model.PhysicalTestingInterval = dto.PhysicalTestingInterval;
            model.NextGamificationDate = dto.NextGamificationDate;
            model.NextPhysicalTestingDate = dto.NextPhysicalTestingDate;
            model.Image = dto.Image;
            model.IsSMSActive = dto.IsSMSActive;
            model.IsEducationAcademy = dto.IsEducationAcademy;
            model.IsLeague = dto.IsLeague;
        }
    }
}
