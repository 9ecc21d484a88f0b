/*
 * One user's report of a post, with a reason id, a free-text OtherReason and the time of the
 * report; the response and resolve times are nullable.
 */
using System;

namespace FenbeTo.Models
{
    public class ReportedPost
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
