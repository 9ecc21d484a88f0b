/*
 * MatchRecordDevice logs a user's recording session against a match, with a required start and an
 * optional end.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenbeTo.Models
{
    public class MatchRecordDevice
    {
        /// <summary>
        /// With no Key attribute, EF treats ID as the primary key by convention.
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int ID { get; set; }
        [ForeignKey("Match")]
        public int MatchID { get; set; }

        [ForeignKey("User")]
        [MaxLength(128)]
        public string UserID { get; set; }
        public DateTime DateStarted { get; set; }
        /// <summary>
        /// Nullable, so a row with no DateEnded is still open.
        /// </summary>
        public DateTime? DateEnded { get; set; }
        public Match Match { get; set; }
        public ApplicationUser User { get; set; }
    }
}
