/*
 * Describes one delivered session: its own columns, an attendance count, and display values copied
 * from its squad, author and location.
 */
using System;

namespace FenbeTo.DTO.Shared
{
    public class DeliveredSessionDTO
    {
        /// <summary>
        /// Filled by the mapper with the number of attendance records marked present, not the total
        /// number of records.
        /// </summary>
        public int AttendanceCount { get; set; }
        public int ID { get; set; }
        public string Name { get; set; }
        public int SquadID { get; set; }
        public DateTime? DateCreated { get; set; }
        public string AuthorID { get; set; }
        public DateTime? DeliveryDate { get; set; }
        public int LocationID { get; set; }

        public string ManagerID { get; set; }
        public string CoolDown { get; set; }
        public string WarmUp { get; set; }
        public string HealthIssues { get; set; }
        public int? PreparedSessionID { get; set; }

        /// <summary>
        /// Display-only fields, null when the related squad, author or location is missing.
        /// </summary>
        public string SquadName { get; set; }
        public string AuthorFirstName { get; set; }
        public string AuthorLastName { get; set; }
        public string AuthorImageURL { get; set; }
        public string LocationName { get; set; }
        public string LocationAddress { get; set; }
        public string LocationLongitudeLatitude { get; set; }
    }
}
