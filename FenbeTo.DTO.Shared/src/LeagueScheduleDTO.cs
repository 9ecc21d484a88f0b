/*
 * Maps league schedule entities to LeagueScheduleDTO and back, covering the schedule's name,
 * divisions, scheduler type, dates and generation settings. The selector reads scalar columns only
 * and leaves LeagueScheduleDays unset. MapToModel does not touch the day list either.
 */
using FenbeTo.DTO.Shared.Infrastructure;
using FenbeTo.Models;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace FenbeTo.DTO.Shared
{
    public class LeagueScheduleDTO
    {
        public List<LeagueScheduleDayDTO> LeagueScheduleDays { get; set; }

        public int ID { get; set; }
        public string Name { get; set; }
        public int DivisionID { get; set; }

        /// <summary>
        /// This is nullable, unlike DivisionID, so a schedule always names one division and may
        /// name a second.
        /// </summary>
        public int? OtherDivisionID { get; set; }
        public int LeagueSchedulerTypeID { get; set; }

        public DateTime DateCreated { get; set; }
        public int? PlayEachTeamCount { get; set; }
        public int? TeamsInAGroup { get; set; }
        /// <summary>
        /// Both dates are nullable and are copied as they are in both directions, so a null here
        /// clears the entity's date in MapToModel.
        /// </summary>
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        public bool IsGenerated { get; set; }

    }

    public class LeagueScheduleMapper : MapperBase<LeagueSchedule, LeagueScheduleDTO>
    {
        private LeagueScheduleDayMapper _leagueScheduleDayMapper = new LeagueScheduleDayMapper();
        public override Expression<Func<LeagueSchedule, LeagueScheduleDTO>> SelectorExpression => (p) => new LeagueScheduleDTO()
        {
            ID = p.ID,
            Name = p.Name,
            DivisionID = p.DivisionID,
            OtherDivisionID = p.OtherDivisionID,
            LeagueSchedulerTypeID = p.LeagueSchedulerTypeID,
            DateCreated = p.DateCreated,
            PlayEachTeamCount = p.PlayEachTeamCount,
            TeamsInAGroup = p.TeamsInAGroup,
            StartDate = p.StartDate,
            EndDate = p.EndDate,
            IsGenerated = p.IsGenerated
        };

        /// <summary>
        /// Copies every scalar field onto the entity, ID and DateCreated included. A DTO built
        /// without them overwrites the stored values with 0 and the default DateTime.
        /// </summary>
        public override void MapToModel(LeagueScheduleDTO dto, LeagueSchedule model)
        {
            model.ID = dto.ID;
            model.Name = dto.Name;
            model.DivisionID = dto.DivisionID;
            model.OtherDivisionID = dto.OtherDivisionID;
            model.LeagueSchedulerTypeID = dto.LeagueSchedulerTypeID;
            model.DateCreated = dto.DateCreated;
            model.PlayEachTeamCount = dto.PlayEachTeamCount;
            model.TeamsInAGroup = dto.TeamsInAGroup;
            model.StartDate = dto.StartDate;
            model.EndDate = dto.EndDate;
            model.IsGenerated = dto.IsGenerated;
        }

    }
}
