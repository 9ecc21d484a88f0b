/*
 * MatchTag places one StatAction on a match's video at a time offset, with flags for selection and
 * activity.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenbeTo.Models
{
    public class MatchTag
    {
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int ID { get; set; }

        [ForeignKey("Match")]
        public int MatchID { get; set; }
        public Match Match { get; set; }

        /// <summary>
        /// The navigation is named VideoTag but typed StatAction, and the attribute string must
        /// match that name.
        /// </summary>
        [ForeignKey("VideoTag")]
        public int VideoTagID { get; set; }
        public StatAction VideoTag { get; set; }
        /// <summary>
        /// A TimeSpan offset into the video, not a clock time.
        /// </summary>
        public TimeSpan VideoTimeline { get; set; }
        public bool IsSelected { get; set; }
        public bool IsActive { get; set; }
        public DateTime CreatedDate { get; set; }
    }
}
