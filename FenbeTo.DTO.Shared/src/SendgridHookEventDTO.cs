/*
 * Receives one SendGrid webhook event through Newtonsoft.Json. The JsonProperty attributes bind
 * the lowercase and hyphenated keys of the event payload to these properties. LogUniqueID, ID,
 * SendgridLogID and DateReceived carry no attribute, so they bind only by their own names if such
 * keys are present.
 */
using FenbeTo.DTO.Shared.Infrastructure;
using FenbeTo.Models;
using Newtonsoft.Json;
using System;
using System.Linq.Expressions;

namespace FenbeTo.DTO.Shared
{
    public class SendgridHookEventDTO 
    {
        public string LogUniqueID { get; set; }
        public int ID { get; set; }
        public int SendgridLogID { get; set; }
        [JsonProperty("email")]
        public string Email { get; set; }
        /// <summary>
        /// The timestamp is held as text, so no date conversion happens during deserialization.
        /// </summary>
        [JsonProperty("timestamp")]
        public string TimeStamp { get; set; }
        [JsonProperty("event")]
        public string Event { get; set; }
        [JsonProperty("smtp-id")]
        public string SmtpID { get; set; }
        [JsonProperty("useragent")]
        public string UserAgent { get; set; }
        [JsonProperty("ip")]
        public string IP { get; set; }
        [JsonProperty("sg_event_id")]
        public string SGventID { get; set; }
        [JsonProperty("sg_message_id")]
        public string SGMessageID { get; set; }
        [JsonProperty("reason")]
        public string Reason { get; set; }
        [JsonProperty("status")]
        public string Status { get; set; }
        [JsonProperty("response")]
        public string Response { get; set; }
        [JsonProperty("tls")]
        public string Tls { get; set; }
        [JsonProperty("url")]
        public string Url { get; set; }
        [JsonProperty("category")]
        public string Category { get; set; }
        /// <summary>
        /// Attempt is an int, so a value that Json.NET cannot convert to an integer makes
        /// deserialization throw.
        /// </summary>
        [JsonProperty("attempt")]
        public int Attempt { get; set; }
        [JsonProperty("type")]
        public string Type { get; set; }
        public DateTime DateReceived { get; set; }
    }
}
