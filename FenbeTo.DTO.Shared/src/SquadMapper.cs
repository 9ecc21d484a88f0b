/*
 * Maps the Squad model to SquadDTO and back. The selector builds a DTO from a model, including two
 * counts taken from related collections. MapToModel writes the DTO's other fields onto an existing
 * model and leaves out PlayerCount, CoachCount and IsExpanded.
 */
using System;
using System.Linq.Expressions;
using FenbeTo.DTO.Shared.Infrastructure;
using FenbeTo.Models;

namespace FenbeTo.DTO.Shared
{
    public class SquadMapper : MapperBase<Squad, SquadDTO>
    {
        public override Expression<Func<Squad, SquadDTO>> SelectorExpression
        {
            get
            {
                // The counts come from collection sizes. For example, a squad with 3 SquadPlayers
                // entries and 1 ManagerAcademy entry yields PlayerCount 3 and CoachCount 1.
                // IsExpanded is not set here, so it keeps its default of false.
                return p => new SquadDTO
                {
                    PlayerCount = p.SquadPlayers.Count,
                    CoachCount = p.ManagerAcademy.Count,
                    ID = p.ID,
                    AcademyID = p.AcademyID,
                    Name = p.Name,
                    Description = p.Description,
                    AgeGroupID = p.AgeGroupID,
                    SquadGroupID = p.SquadGroupID,
                    ImageURL = p.ImageURL,
                    IsDeleted = p.IsDeleted,
                    RequirePaymentToRegister = p.RequirePaymentToRegister,
                    RegistrationData = p.RegistrationData,
                    RegistrationFee = p.RegistrationFee
                };
            }
        }

        public override void MapToModel(SquadDTO dto, Squad model)
        {
            // ID is copied as well, so the model's key is replaced by the DTO's.
            model.ID = dto.ID;
            model.AcademyID = dto.AcademyID;
            model.Name = dto.Name;
            model.Description = dto.Description;
            model.AgeGroupID = dto.AgeGroupID;
            model.SquadGroupID = dto.SquadGroupID;
            model.ImageURL = dto.ImageURL;
            model.IsDeleted = dto.IsDeleted;
            model.RequirePaymentToRegister = dto.RequirePaymentToRegister;
            model.RegistrationData = dto.RegistrationData;
            model.RegistrationFee = dto.RegistrationFee;
        }
    }
}
