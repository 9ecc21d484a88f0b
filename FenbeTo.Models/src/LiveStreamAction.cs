/*
 * Tagged moment in a LiveStream: a StreamTag applied to a player at an offset into the video,
 * along with the wall-clock time it was recorded.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenbeTo.Models
{
    public class LiveStreamAction
    {
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int ID { get; set; }

        /// <summary>
        /// VideoElapsedTime is an offset from the start of the video, while RecordedTime is an
        /// absolute DateTime.
        /// </summary>
        public TimeSpan VideoElapsedTime { get; set; }

        public DateTime RecordedTime { get; set; }

        [ForeignKey("Player")]
        [MaxLength(128)]
        public string PlayerID { get; set; }

        public ApplicationUser Player { get; set; }

        /// <summary>
        /// PlayerName is stored beside the PlayerID key, so the row holds a name even when PlayerID
        /// is null.
        /// </summary>
        public string PlayerName { get; set; }

        [ForeignKey("LiveStream")]
        public int LiveStreamID { get; set; }

        public LiveStream LiveStream { get; set; }

        [ForeignKey("StreamTag")]
        public int StreamTagID { get; set; }

        public StreamTag StreamTag { get; set; }
    }
}
