using System;
using System.Collections.Generic;

namespace FenbeTo.Models
{
    public class DeliveredSession
    {
        public ICollection<Attendance> Attendance { get; set; }
        public int ID { get; set; }
        public string Name { get; set; }
        public int SquadID { get; set; }
        public DateTime? DateCreated { get; set; }
        /// <summary>
        /// String, to match ApplicationUser's Id type, and paired with the Author navigation.
        /// </summary>
        public string AuthorID { get; set; }
        public DateTime? DeliveryDate { get; set; }
        /// <summary>
        /// Not nullable, so every delivered session holds a location ID even when DeliveryDate is
        /// null.
        /// </summary>
        public int LocationID { get; set; }
        public string ManagerID { get; set; }
        public string CoolDown { get; set; }
        public string WarmUp { get; set; }
        public string HealthIssues { get; set; }
        /// <summary>
        /// Nullable, so a session can exist with no prepared session behind it.
        /// </summary>
        public int? PreparedSessionID { get; set; }
        public Squad Squad { get; set; }
        public ApplicationUser Author { get; set; }
        public Location Location { get; set; }
    }
}
