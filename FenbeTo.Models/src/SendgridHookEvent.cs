/*
 * One event record from SendGrid's event webhook, tied through SendgridLogID to a logged email,
 * with the event type, delivery details and attempt number.
 */
using System;

namespace FenbeTo.Models
{
    public class SendgridHookEvent
    {
        public int ID { get; set; }
        public int SendgridLogID { get; set; }
        public string Email { get; set; }
        /// <summary>
        /// The event's time stays text as received, and DateReceived is a separate typed DateTime.
        /// </summary>
        public string TimeStamp { get; set; }
        public string Event { get; set; }
        public string SmtpID { get; set; }
        public string UserAgent { get; set; }
        public string IP { get; set; }
        public string SGventID { get; set; }
        public string SGMessageID { get; set; }
        public string Reason { get; set; }
        public string Status { get; set; }
        public string Response { get; set; }
        public string Tls { get; set; }
        public string Url { get; set; }
        public string Category { get; set; }
        public int Attempt { get; set; }
        public string Type { get; set; }
        public DateTime DateReceived { get; set; }
    }
}
