/*
 * One recipient's share of an Invoice, holding the amount, an InvoiceState status and the payment
 * details: who paid, when, card digits and transaction and invoice references.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using FenbeTo.DTO.Core;

namespace FenbeTo.Models
{
    public class InvoiceRecipient
    {
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int ID { get; set; }

        [ForeignKey("Invoice")]
        public int InvoiceID { get; set; }

        [ForeignKey("Recipient")]
        [MaxLength(128)]
        public string RecipientID { get; set; }

        public decimal Amount { get; set; }

        public InvoiceState Status { get; set; }

        /// <summary>
        /// Recipient and PaidBy are both ApplicationUser, so ForeignKey ties RecipientID and
        /// PaidByID each to its own navigation; both keys are capped at 128 characters.
        /// </summary>
        [ForeignKey("PaidBy")]
        [MaxLength(128)]
        public string PaidByID { get; set; }

        public DateTime DateReceived { get; set; }

        /// <summary>
        /// DatePaid is nullable and can stay unset, while DateReceived always holds a value, which
        /// is DateTime.MinValue if it is never assigned.
        /// </summary>
        public DateTime? DatePaid { get; set; }

        public string Last4Digit { get; set; }

        public string TransactionID { get; set; }

        public string StripeInvoiceID { get; set; }

        public string StripeInvoiceURL { get; set; }

        /// <summary>
        /// A plain bool, so it is false unless set.
        /// </summary>
        public bool AutoChargeCard { get; set; }

        public Invoice Invoice { get; set; }

        public ApplicationUser Recipient { get; set; }

        public ApplicationUser PaidBy { get; set; }
    }
}
