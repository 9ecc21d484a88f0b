/*
 * Holds one report against a post, with IDs, a reason and dates. DateReported is a non-nullable
 * DateTime, so it holds DateTime.MinValue when unset, while the other two dates may be null.
 */
using System;

namespace FenbeTo.DTO.Shared
{
    public class ReportedPostDTO
    {
        public int ID { get; set; }
        public int PostID { get; set; }
        public string UserID { get; set; }
        public int ReasonID { get; set; }
        public string OtherReason { get; set; }
        public DateTime DateReported { get; set; }
        public DateTime? DateResponded { get; set; }
        public DateTime? DateResolved { get; set; }
    }
}
