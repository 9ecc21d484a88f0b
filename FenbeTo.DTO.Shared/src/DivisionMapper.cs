/*
 * Converts divisions to DTOs and back. The selector copies the division's columns and takes the
 * type name from the related DivisionType. MapToModel copies the same columns onto an existing
 * entity, ID included, but not the type name, so the type changes only through DivisionTypeID.
 */
using FenbeTo.DTO.Shared.Infrastructure;
using FenbeTo.Models;
using System;
using System.Linq.Expressions;

namespace FenbeTo.DTO.Shared
{
    public class DivisionMapper : MapperBase<Division, DivisionDTO>
    {
        /// <summary>
        /// DivisionTypeName is null when no DivisionType is attached; the explicit null test is
        /// used because expression trees do not allow ?.
        /// </summary>
        public override Expression<Func<Division, DivisionDTO>> SelectorExpression =>
            p => new DivisionDTO
            {
                ID = p.ID,
                Name = p.Name,
                ShortCode = p.ShortCode,
                Description = p.Description,
                GameStartDate = p.GameStartDate,
                GameEndDate = p.GameEndDate,
                LeagueID = p.LeagueID,
                DivisionTypeID = p.DivisionTypeID,
                DivisionTypeName = p.DivisionType != null ? p.DivisionType.Name : null,
                TeamRegistrationFee = p.TeamRegistrationFee,
                TeamRegistrationDeposit = p.TeamRegistrationDeposit,
                FeeRequiredToRegister = p.FeeRequiredToRegister,
                MaxNumberOfTeams = p.MaxNumberOfTeams
            };

        /// <summary>
        /// Every column is overwritten, nullable ones too, so a null fee or team limit in the DTO
        /// clears the entity's value.
        /// </summary>
        public override void MapToModel(DivisionDTO dto, Division model)
        {
            model.ID = dto.ID;
            model.Name = dto.Name;
            model.ShortCode = dto.ShortCode;
            model.Description = dto.Description;
            model.GameStartDate = dto.GameStartDate;
            model.GameEndDate = dto.GameEndDate;
            model.LeagueID = dto.LeagueID;
            model.DivisionTypeID = dto.DivisionTypeID;
            model.TeamRegistrationFee = dto.TeamRegistrationFee;
            model.TeamRegistrationDeposit = dto.TeamRegistrationDeposit;
            model.FeeRequiredToRegister = dto.FeeRequiredToRegister;
            model.MaxNumberOfTeams = dto.MaxNumberOfTeams;
        }
    }
}
