/*
 * Maps one schedule day row to and from LeagueScheduleDayDTO. A row holds a day name, a start
 * time, a count and a distance preference, and is tied to a league schedule by LeagueScheduleID.
 * Both directions copy the same six fields one for one.
 */
using FenbeTo.DTO.Shared.Infrastructure;
using FenbeTo.Models;
using System;
using System.Linq.Expressions;

namespace FenbeTo.DTO.Shared
{
    public class LeagueScheduleDayDTO
    {
        public int ID { get; set; }
        public int LeagueScheduleID { get; set; }
        /// <summary>
        /// Day is carried as a string and copied unchanged in both directions, so its format is
        /// whatever the entity stores.
        /// </summary>
        public string Day { get; set; }
        public TimeSpan StartTime { get; set; }
        public int Count { get; set; }
        public bool PreferShortDistance { get; set; }

    }

    public class LeagueScheduleDayMapper : MapperBase<LeagueScheduleDay, LeagueScheduleDayDTO>
    {
        public override Expression<Func<LeagueScheduleDay, LeagueScheduleDayDTO>> SelectorExpression => (p) => new LeagueScheduleDayDTO()
        {

            ID = p.ID,
            LeagueScheduleID = p.LeagueScheduleID,
            Day = p.Day,
            StartTime = p.StartTime,
            Count = p.Count,
            PreferShortDistance = p.PreferShortDistance
        };

        public override void MapToModel(LeagueScheduleDayDTO dto, LeagueScheduleDay model)
        {
            model.ID = dto.ID;
            model.LeagueScheduleID = dto.LeagueScheduleID;
            model.Day = dto.Day;
            model.StartTime = dto.StartTime;
            model.Count = dto.Count;
            model.PreferShortDistance = dto.PreferShortDistance;
        }

    }
}
