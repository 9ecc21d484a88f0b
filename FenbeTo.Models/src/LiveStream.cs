/*
 * Live stream owned by an Academy and run by a Streamer. It holds stream endpoint and credential
 * details, lifecycle dates, recording and paid-access settings, and an optional link to
 * SquadStreamInfo.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenbeTo.Models
{
    public class LiveStream
    {
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int ID { get; set; }

        public string Name { get; set; }

        public bool IsLiveStreaming { get; set; }

        public int ViewerCount { get; set; }

        /// <summary>
        /// StreamStartDate is required, while the other three dates are nullable, so a stream can
        /// exist before it goes live or ends.
        /// </summary>
        public DateTime StreamStartDate { get; set;}

        public DateTime? StreamEndDate { get; set; }

        public DateTime? LiveStartDate { get; set; }

        public DateTime? LiveEndDate { get; set; }

        [ForeignKey("Academy")]
        public int AcademyID { get; set; }

        public Academy Academy { get; set; }

        /// <summary>
        /// These endpoint strings have no length limit and no Required attribute, so any of them
        /// can be null.
        /// </summary>
        public string StreamID { get; set; }

        public string StreamUsername { get; set; }

        public string StreamPassword { get; set; }

        public string StreamName { get; set; }

        public string IngestURL { get; set; }

        public string StreamStatus { get; set; }

        public string PlaybackURL { get; set; }

        public string ThumbnailURL { get; set; }

        public string RecordingURL { get; set; }

        public bool ShouldRecord { get; set; }

        /// <summary>
        /// StreamerID is capped at 128 characters like the other user keys and can be null because
        /// it is a string.
        /// </summary>
        [ForeignKey("Streamer")]
        [MaxLength(128)]
        public string StreamerID { get; set; }

        public ApplicationUser Streamer { get; set; }

        public bool IsPaidMatch { get; set; }

        public bool RequireLoginToWatch { get; set; }

        /// <summary>
        /// StreamFee is nullable and separate from IsPaidMatch; nothing in this class ties the two
        /// together.
        /// </summary>
        public decimal? StreamFee { get; set; }

        [ForeignKey("SquadStream")]
        public int? SquadStreamID { get; set; }

        public SquadStreamInfo SquadStream { get; set; }
    }
}
