/*
 * Logs one stream access attempt: stream name, user ID, IP address, login time, an optional
 * livestream ID with no navigation, and whether access was allowed.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenbeTo.Models
{
    public class StreamAuthentication
    {
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int ID { get; set; }
        public string StreamName { get; set; }
        public string UserID { get; set; }
        public string IpAddress { get; set; }
        public DateTime LoginTime { get; set; }
        public int? LivestreamID { get; set; }
        public bool IsAllowed { get; set; }
    }
}
