/*
 * Period splits a match into segments, each with optional start and end times, string video
 * markers and an active flag. MatchProcessedReport rows reference it.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenbeTo.Models
{
    public class Period
    {
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int ID { get; set; }

        [ForeignKey("Match")]
        public int MatchID { get; set; }
        public Match Match { get; set; }

        public DateTime? StartDate { get; set; }
        public DateTime? EndDateTime { get; set; }

        /// <summary>
        /// Video positions are strings, unlike the TimeSpan offset that MatchTag uses.
        /// </summary>
        public string VideoStart { get; set; }
        public string VideoEnd { get; set; }

        public DateTime CreatedDate { get; set; }

        public bool IsActive { get; set; }

    }
}
