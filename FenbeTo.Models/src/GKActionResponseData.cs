/*
 * Per-match tally of successes and failures for one GKActionResponse, tied to a Match through
 * MatchID and tagged with a PlayMode string.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenbeTo.Models
{
    public class GKActionResponseData
    {
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int ID { get; set; }

        [ForeignKey("Match")]
        public int MatchID { get; set; }

        [ForeignKey("GKActionResponse")]
        public int GKActionResponseID { get; set; }

        public int SuccessCount { get; set; }

        public int FailedCount { get; set; }

        public string PlayMode { get; set; }

        /// <summary>
        /// Defaults to the UTC time at which the object is constructed, so a new row gets a
        /// timestamp without the caller setting one; loaded rows keep their stored value.
        /// </summary>
        public DateTime DateAction { get; set; } = DateTime.UtcNow;

        public Match Match { get; set; }

        public GKActionResponse GKActionResponse { get; set; }
    }
}
