/*
 * Records one ticket purchase by a user: order time, name on card, email, ticket count and total,
 * and the payment provider's transaction, authorization and capture identifiers. TicketItems holds
 * the order's lines.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenbeTo.Models
{
    public class TicketOrder
    {
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int ID { get; set; }
        public DateTime OrderDateTime { get; set; }
        /// <summary>
        /// MaxLength(128) limits the stored user ID to 128 characters.
        /// </summary>
        [ForeignKey("User")]
        [MaxLength(128)]
        public string UserID { get; set; }
        public ApplicationUser User { get; set; }
        public string NameOnCard { get; set; }
        public string EmailAddress { get; set; }
        /// <summary>
        /// Stored alongside TicketItems, and nothing here checks that the two counts agree.
        /// </summary>
        public int NumberOfTickets { get; set; }
        public decimal OrderAmount { get; set; }
        public string PaymentProvider { get; set; }
        public string TransactionID { get; set; }
        public string AuthorizationID { get; set; }
        public string CaptureID { get; set; }

        public ICollection<TicketItem> TicketItems { get; set; }
    }
}
