/*
 * Maps the lookup entity that describes a kind of league scheduler, with its name, icon and flags,
 * to LeagueSchedulerTypeDTO and back. The selector and MapToModel handle the same eight fields one
 * for one. Adding a field therefore means editing the DTO and both mapper members.
 */
using FenbeTo.DTO.Shared.Infrastructure;
using FenbeTo.Models;
using System;
using System.Linq.Expressions;

namespace FenbeTo.DTO.Shared
{
    public class LeagueSchedulerTypeDTO
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public string Icon { get; set; }
        /// <summary>
        /// The four kind flags are independent booleans. Nothing here stops several of them from
        /// being true at once, or all of them from being false.
        /// </summary>
        public bool IsRoundRobin { get; set; }
        public bool IsInterDivision { get; set; }
        public bool IsKnockouts { get; set; }
        public bool IsGroupStage { get; set; }
        public bool IsActive { get; set; }

    }

    public class LeagueSchedulerTypeMapper : MapperBase<LeagueSchedulerType, LeagueSchedulerTypeDTO>
    {
        public override Expression<Func<LeagueSchedulerType, LeagueSchedulerTypeDTO>> SelectorExpression => (p) => new LeagueSchedulerTypeDTO()
        {
            ID = p.ID,
            Name = p.Name,
            Icon = p.Icon,
            IsRoundRobin = p.IsRoundRobin,
            IsInterDivision = p.IsInterDivision,
            IsKnockouts = p.IsKnockouts,
            IsGroupStage = p.IsGroupStage,
            IsActive = p.IsActive
        };

        public override void MapToModel(LeagueSchedulerTypeDTO dto, LeagueSchedulerType model)
        {
            model.ID = dto.ID;
            model.Name = dto.Name;
            model.Icon = dto.Icon;
            model.IsRoundRobin = dto.IsRoundRobin;
            model.IsInterDivision = dto.IsInterDivision;
            model.IsKnockouts = dto.IsKnockouts;
            model.IsGroupStage = dto.IsGroupStage;
            model.IsActive = dto.IsActive;
        }

    }
}
