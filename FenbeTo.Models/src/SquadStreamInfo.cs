/*
 * Holds a squad's streaming setup: the stream's identity and credentials, its ingest and playback
 * URLs, its status and its thumbnail and recording locations. The row has a database-generated ID
 * and links to a Squad by SquadID.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace FenbeTo.Models
{
    public class SquadStreamInfo
    {
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int ID { get; set; }
        [ForeignKey("Squad")]
        public int SquadID { get; set; }
        public Squad Squad { get; set; }
        public string StreamID { get; set; }
        public string StreamUsername { get; set; }
        public string StreamPassword { get; set; }
        public string StreamName { get; set; }
        public string IngestURL { get; set; }
        public string StreamStatus { get; set; }
        public string PlaybackURL { get; set; }
        public string ThumbnailURL { get; set; }
        public string RecordingURL { get; set; }
    }
}
