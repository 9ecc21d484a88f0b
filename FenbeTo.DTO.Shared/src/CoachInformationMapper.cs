/*
 * Maps coach information entities to DTOs and back, field for field. The selector builds a new DTO
 * from an entity, and MapToModel overwrites all six values, ID included, on an existing entity.
 */
using FenbeTo.DTO.Shared.Infrastructure;
using FenbeTo.Models;
using System;
using System.Linq.Expressions;

namespace FenbeTo.DTO.Shared
{
    public class CoachInformationMapper : MapperBase<CoachInformation, CoachInformationDTO>
    {
        public override Expression<Func<CoachInformation, CoachInformationDTO>> SelectorExpression =>
            p => new CoachInformationDTO
            {
                ID = p.ID,
                UserID = p.UserID,
                EmergencyName = p.EmergencyName,
                EmergencyNumber = p.EmergencyNumber,
                Qualifications = p.Qualifications,
                ManagerID = p.ManagerID
            };

        /// <summary>
        /// ID and UserID are overwritten too, so the DTO has to carry the target entity's own keys,
        /// or the entity is re-pointed.
        /// </summary>
        public override void MapToModel(CoachInformationDTO dto, CoachInformation model)
        {
            model.ID = dto.ID;
            model.UserID = dto.UserID;
            model.EmergencyName = dto.EmergencyName;
            model.EmergencyNumber = dto.EmergencyNumber;
            model.Qualifications = dto.Qualifications;
            model.ManagerID = dto.ManagerID;
        }
    }
}
