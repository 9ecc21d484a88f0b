/*
 * Maps delivered sessions to DTOs and back. The selector counts present attendees, copies the
 * session's own columns and flattens squad, author and location details. MapToModel writes back
 * only the session's own columns, leaving out the count and all flattened values.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using FenbeTo.DTO.Shared.Infrastructure;
using FenbeTo.Models;

namespace FenbeTo.DTO.Shared
{
    public class DeliveredSessionMapper : MapperBase<DeliveredSession, DeliveredSessionDTO>
    {
        /// <summary>
        /// IsPresent == true counts only rows whose flag is true, and still compiles if the flag is
        /// nullable, in which case nulls are left out; e.g. rows marked true, true, false give 2. A
        /// missing squad, author or location yields null for its display fields, tested with !=
        /// null because expression trees do not allow ?.
        /// </summary>
        public override Expression<Func<DeliveredSession, DeliveredSessionDTO>> SelectorExpression =>
            p => new DeliveredSessionDTO
            {
                AttendanceCount = p.Attendance.Count(x => x.IsPresent == true),
                ID = p.ID,
                Name = p.Name,
                SquadID = p.SquadID,
                DateCreated = p.DateCreated,
                AuthorID = p.AuthorID,
                DeliveryDate = p.DeliveryDate,
                LocationID = p.LocationID,
                ManagerID = p.ManagerID,
                CoolDown = p.CoolDown,
                WarmUp = p.WarmUp,
                HealthIssues = p.HealthIssues,
                PreparedSessionID = p.PreparedSessionID,
                SquadName = p.Squad != null ? p.Squad.Name : null,
                AuthorFirstName = p.Author != null ? p.Author.FirstName : null,
                AuthorLastName = p.Author != null ? p.Author.LastName : null,
                AuthorImageURL = p.Author != null ? p.Author.ImageURL : null,
                LocationName = p.Location != null ? p.Location.Name : null,
                LocationAddress = p.Location != null ? p.Location.Address : null,
                LocationLongitudeLatitude = p.Location != null ? p.Location.LongitudeLatitude : null
            };

        public override void MapToModel(DeliveredSessionDTO dto, DeliveredSession model)
        {
            model.ID = dto.ID;
            model.Name = dto.Name;
            model.SquadID = dto.SquadID;
            model.DateCreated = dto.DateCreated;
            model.AuthorID = dto.AuthorID;
            model.DeliveryDate = dto.DeliveryDate;
            model.LocationID = dto.LocationID;
            model.ManagerID = dto.ManagerID;
            model.CoolDown = dto.CoolDown;
            model.WarmUp = dto.WarmUp;
            model.HealthIssues = dto.HealthIssues;
            model.PreparedSessionID = dto.PreparedSessionID;
        }
    }
}
