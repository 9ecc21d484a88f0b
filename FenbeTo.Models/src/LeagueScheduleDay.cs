/*
 * One playing slot for a LeagueSchedule: a day given as text, a start time, a Count and a
 * preference for short distance.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenbeTo.Models
{
    public class LeagueScheduleDay
    {
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int ID { get; set; }

        [ForeignKey("LeagueSchedule")]
        public int LeagueScheduleID { get; set; }

        public LeagueSchedule LeagueSchedule { get; set; }

        /// <summary>
        /// Day is a free string, not DayOfWeek, so its format is whatever the writer stores.
        /// </summary>
        public string Day { get; set; }

        public TimeSpan StartTime { get; set; }

        public int Count { get; set; }

        public bool PreferShortDistance { get; set; }
    }
}
