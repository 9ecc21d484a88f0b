/*
 * One fixture between two Squads, optionally tied to a LeagueSchedule, with a venue, division,
 * scores, bonus points, status, note and approval flag.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenbeTo.Models
{
    public class LeagueMatch
    {
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int ID { get; set; }

        [ForeignKey("LeagueSchedule")]
        public int? LeagueScheduleID { get; set; }

        public LeagueSchedule LeagueSchedule { get; set; }

        /// <summary>
        /// HomeTeam and AwayTeam share the Squad type, so each key needs its ForeignKey attribute
        /// to pair with the right navigation; both are nullable, so a side can be left empty.
        /// </summary>
        [ForeignKey("HomeTeam")]
        public int? HomeTeamID { get; set; }

        public Squad HomeTeam { get; set; }

        [ForeignKey("AwayTeam")]
        public int? AwayTeamID { get; set; }

        public Squad AwayTeam { get; set; }

        [ForeignKey("Venue")]
        public int? VenueID { get; set; }

        public Location Venue { get; set; }

        [ForeignKey("Division")]
        public int? DivisionID { get; set; }

        public Division Division { get; set; }

        public DateTime StartDateTime { get; set; }

        /// <summary>
        /// A nullable score keeps an unrecorded score apart from a real score of 0.
        /// </summary>
        public int? HomeScore { get; set; }

        public int? AwayScore { get; set; }

        public bool IsByeMatch { get; set; }

        [ForeignKey("MatchStatus")]
        public int? MatchStatusID { get; set; }

        public MatchStatus MatchStatus { get; set; }

        /// <summary>
        /// GameNumber and both bonus points are nullable and have no default.
        /// </summary>
        public int? GameNumber { get; set; }

        public int? HomeBonusPoint { get; set; }

        public int? AwayBonusPoint { get; set; }

        public string Note { get; set; }

        /// <summary>
        /// A plain bool, so it is false until set.
        /// </summary>
        public bool Approved { get; set; }
    }
}
