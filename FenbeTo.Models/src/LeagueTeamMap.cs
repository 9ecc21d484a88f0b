/*
 * Maps a Squad (Team) into a league, where the league is held as an Academy row; DateJoined
 * defaults to the UTC time at which the object is constructed.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenbeTo.Models
{
    public class LeagueTeamMap
    {
        /// <summary>
        /// Explicit parameterless constructor with an empty body; the property initializers still
        /// run when it is called.
        /// </summary>
        public LeagueTeamMap() { }

        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int ID { get; set; }

        [ForeignKey("League")]
        public int LeagueID { get; set; }

        public Academy League { get; set; }

        [ForeignKey("Team")]
        public int TeamID { get; set; }

        public Squad Team { get; set; }

        public DateTime DateJoined { get; set; } = DateTime.UtcNow;
    }
}
