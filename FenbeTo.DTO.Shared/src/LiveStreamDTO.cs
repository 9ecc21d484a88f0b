/*
 * Carries a live stream's details for transfer: its viewing state, schedule dates and owning
 * academy's name and image. It also holds the ingest and playback endpoints with the streaming
 * login, the recording options and the paid-access settings.
 */
using FenbeTo.DTO.Shared.Infrastructure;
using FenbeTo.Models;
using System;
using System.Linq.Expressions;

namespace FenbeTo.DTO.Shared
{
    public class LiveStreamDTO
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public bool IsLiveStreaming { get; set; }
        public int ViewerCount { get; set; }
        public DateTime StreamStartDate { get; set; }
        /// <summary>
        /// Only StreamStartDate is required. The stream end date and the live start and end dates
        /// are nullable, so code that reads them must handle null.
        /// </summary>
        public DateTime? StreamEndDate { get; set; }
        public DateTime? LiveStartDate { get; set; }
        public DateTime? LiveEndDate { get; set; }
        public int AcademyID { get; set; }
        public string AcademyName { get; set; }
        public string AcademyImage { get; set; }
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
        public string StreamerID { get; set; }
        public bool IsPaidMatch { get; set; }
        public bool RequireLoginToWatch { get; set; }
        /// <summary>
        /// StreamFee is a nullable decimal kept apart from IsPaidMatch, so a stream marked as paid
        /// may still have no fee value set.
        /// </summary>
        public decimal? StreamFee { get; set; }
    }
}
