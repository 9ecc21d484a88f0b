/*
 * Records a ticket that a user holds for an event: how and when it was bought, the payment
 * provider identifiers, a transaction GUID and ticket number, the scan count and last scan time,
 * cancellation and an optional expiry.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenbeTo.Models
{
    public class UserTicket
    {
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int ID { get; set; }
        [ForeignKey("User")]
        [MaxLength(128)]
        public string UserID { get; set; }
        public ApplicationUser User { get; set; }
        public bool IsOfflinePurchase { get; set; }
        public DateTime DatePurchased { get; set; }
        [ForeignKey("Event")]
        public int EventID { get; set; }
        public Event Event { get; set; }
        /// <summary>
        /// This property has no ForeignKey attribute, so EF's naming convention pairs TicketID with
        /// the Ticket navigation.
        /// </summary>
        public int TicketID { get; set; }
        public Ticket Ticket { get; set; }
        public int NumberOfScans { get; set; }
        /// <summary>
        /// Non-nullable, so a ticket that was never scanned holds DateTime.MinValue unless set.
        /// </summary>
        public DateTime DateLastScanned { get; set; }
        public Guid TransactionIdentifier { get; set; }
        public string TicketNumber { get; set; }
        public bool IsCancelled { get; set; }
        public DateTime? ExpiryDate { get; set; }
        public string AuthorizationId { get; set; }
        public string CaptureId { get; set; }
        public string PaymentProvider { get; set; }
    }
}
