/*
 * One email sent through SendGrid for an academy and a user, with its SendGrid message ids, last
 * status, attempt count and CanResend flag; IsResolved is nullable, so it can be left unset.
 */
using System;

namespace FenbeTo.Models
{
    public class SendgridLog
    {
        public int ID { get; set; }
        public string LogUniqueID { get; set; }
        public string SendgridXMessageID { get; set; }
        public string SendgridUniqueID { get; set; }
        public string FromEmail { get; set; }
        public string FromName { get; set; }
        public DateTime DateEmailSent { get; set; }
        public string Subject { get; set; }
        public string ToEmail { get; set; }
        public string MessageContentUrl { get; set; }
        public bool CanResend { get; set; }
        public bool? IsResolved { get; set; }
        public string LastMessageStatus { get; set; }
        public int AttemptCount { get; set; }
        public int AcademyID { get; set; }
        public string ForUserID { get; set; }
    }
}
