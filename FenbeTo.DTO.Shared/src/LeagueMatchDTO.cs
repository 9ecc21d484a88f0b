/*
 * Flattens a league match and its related schedule, teams, venue, division and status into one
 * LeagueMatchDTO, and copies edits from such a DTO back onto a LeagueMatch entity. The selector is
 * an expression tree, so a LINQ provider can turn it into a query that reads only the listed
 * columns. MapToModel writes onto an entity the caller has already loaded. The related names and
 * descriptions travel one way: the selector reads them out, and nothing writes them back.
 */
using FenbeTo.DTO.Shared.Infrastructure;
using FenbeTo.Models;
using System;
using System.Linq.Expressions;

namespace FenbeTo.DTO.Shared
{
    public class LeagueMatchDTO
    {
        public int ID { get; set; }
        /// <summary>
        /// These foreign keys are nullable, so a match may have no schedule, team, venue, division
        /// or status. When a key is null, the name fields that go with it are null as well.
        /// </summary>
        public int? LeagueScheduleID { get; set; }
        public string LeagueScheduleName { get; set; }
        public int? HomeTeamID { get; set; }
        public string HomeTeamName { get; set; }
        public string HomeTeamDescription { get; set; }
        public string HomeTeamImageURL { get; set; }
        public int? AwayTeamID { get; set; }
        public string AwayTeamName { get; set; }
        public string AwayTeamDescription { get; set; }
        public string AwayTeamImageURL { get; set; }
        public int? VenueID { get; set; }
        public string VenueName { get; set; }
        public string VenueDescription { get; set; }
        public string VenueAddress { get; set; }
        public int? DivisionID { get; set; }
        public string DivisionName { get; set; }
        public string DivisionShortCode { get; set; }
        public System.DateTime StartDateTime { get; set; }
        public int? HomeScore { get; set; }
        public int? AwayScore { get; set; }
        public bool IsByeMatch { get; set; }
        public int? MatchStatusID { get; set; }
        public string MatchStatusName { get; set; }
        public int? GameNumber { get; set; }
        public int? HomeBonusPoint { get; set; }
        public int? AwayBonusPoint { get; set; }
        public string Note { get; set; }
        public bool Approved { get; set; }

    }

    public class LeagueMatchMapper : MapperBase<LeagueMatch, LeagueMatchDTO>
    {
        /// <summary>
        /// Each related value is guarded by a null test on its navigation property. When the
        /// expression is compiled and run on objects in memory, a match with no AwayTeam gets null
        /// for AwayTeamName, AwayTeamDescription and AwayTeamImageURL instead of throwing.
        /// </summary>
        public override Expression<Func<LeagueMatch, LeagueMatchDTO>> SelectorExpression => (p) => new LeagueMatchDTO()
        {
            ID = p.ID,
            LeagueScheduleID = p.LeagueScheduleID,
            LeagueScheduleName = p.LeagueSchedule != null ? p.LeagueSchedule.Name : null,
            HomeTeamID = p.HomeTeamID,
            HomeTeamName = p.HomeTeam != null ? p.HomeTeam.Name : null,
            HomeTeamDescription = p.HomeTeam != null ? p.HomeTeam.Description : null,
            HomeTeamImageURL = p.HomeTeam != null ? p.HomeTeam.ImageURL : null,
            AwayTeamID = p.AwayTeamID,
            AwayTeamName = p.AwayTeam != null ? p.AwayTeam.Name : null,
            AwayTeamDescription = p.AwayTeam != null ? p.AwayTeam.Description : null,
            AwayTeamImageURL = p.AwayTeam != null ? p.AwayTeam.ImageURL : null,
            VenueID = p.VenueID,
            VenueName = p.Venue != null ? p.Venue.Name : null,
            VenueDescription = p.Venue != null ? p.Venue.Description : null,
            VenueAddress = p.Venue != null ? p.Venue.Address : null,
            DivisionID = p.DivisionID,
            DivisionName = p.Division != null ? p.Division.Name : null,
            DivisionShortCode = p.Division != null ? p.Division.ShortCode : null,
            StartDateTime = p.StartDateTime,
            HomeScore = p.HomeScore,
            AwayScore = p.AwayScore,
            IsByeMatch = p.IsByeMatch,
            MatchStatusID = p.MatchStatusID,
            MatchStatusName = p.MatchStatus != null ? p.MatchStatus.Name : null,
            GameNumber = p.GameNumber,
            HomeBonusPoint = p.HomeBonusPoint,
            AwayBonusPoint = p.AwayBonusPoint,
            Approved = p.Approved,
            Note = p.Note
        };

        /// <summary>
        /// Overwrites the entity's ID, keys, start time, scores, flags and note with the DTO's
        /// values, nulls included. The flattened names and descriptions are not copied, so changing
        /// HomeTeamName on a DTO has no effect. A related item can only be changed through its ID.
        /// </summary>
        public override void MapToModel(LeagueMatchDTO dto, LeagueMatch model)
        {
            model.ID = dto.ID;
            model.LeagueScheduleID = dto.LeagueScheduleID;
            model.HomeTeamID = dto.HomeTeamID;
            model.AwayTeamID = dto.AwayTeamID;
            model.VenueID = dto.VenueID;
            model.DivisionID = dto.DivisionID;
            model.StartDateTime = dto.StartDateTime;
            model.HomeScore = dto.HomeScore;
            model.AwayScore = dto.AwayScore;
            model.IsByeMatch = dto.IsByeMatch;
            model.MatchStatusID = dto.MatchStatusID;
            model.GameNumber = dto.GameNumber;
            model.HomeBonusPoint = dto.HomeBonusPoint;
            model.AwayBonusPoint = dto.AwayBonusPoint;
            model.Approved = dto.Approved;
            model.Note = dto.Note;
        }

    }
}
