/*
 * Describes one sent email record: sender, recipient, subject, message content URL, status fields,
 * and the academy and user it belongs to.
 */
using System;

namespace FenbeTo.DTO.Shared
{
    public class SendgridLogDTO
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
        /// <summary>
        /// IsResolved is nullable, which gives it a third state besides true and false.
        /// AttemptCount defaults to 0.
        /// </summary>
        public bool? IsResolved { get; set; }
        public string LastMessageStatus { get; set; }
        public int AttemptCount { get; set; }
        public int AcademyID { get; set; }
        public string ForUserID { get; set; }
    }
}
