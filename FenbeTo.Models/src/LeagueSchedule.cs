/*
 * Settings for generating a league's fixtures: a Division, an optional OtherDivision, a
 * LeagueSchedulerType, optional counts and a date range, and LeagueScheduleDay rows that say when
 * games are played. IsGenerated is a flag that is set outside this class.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenbeTo.Models
{
    public class LeagueSchedule
    {
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int ID { get; set; }

        public string Name { get; set; }

        [ForeignKey("Division")]
        public int DivisionID { get; set; }

        public Division Division { get; set; }


        /// <summary>
        /// Division and OtherDivision both point at Division, so the ForeignKey attributes decide
        /// which key belongs to which navigation; DivisionID is required and OtherDivisionID is
        /// optional.
        /// </summary>
        [ForeignKey("OtherDivision")]
        public int? OtherDivisionID { get; set; }

        public Division OtherDivision { get; set; }

        [ForeignKey("LeagueSchedulerType")]
        public int LeagueSchedulerTypeID { get; set; }

        public LeagueSchedulerType LeagueSchedulerType { get; set; }

        /// <summary>
        /// No initializer, unlike Invoice.DateCreated, so callers must set it or it stays
        /// DateTime.MinValue.
        /// </summary>
        public DateTime DateCreated { get; set; }

        public int? PlayEachTeamCount { get; set; }

        public int? TeamsInAGroup { get; set; }

        public DateTime? StartDate { get; set; }

        public DateTime? EndDate { get; set; }

        public bool IsGenerated { get; set; }

        public ICollection<LeagueScheduleDay> LeagueScheduleDays { get; set; }
    }
}
