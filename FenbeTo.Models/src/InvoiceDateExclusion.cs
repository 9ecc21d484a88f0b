/*
 * Stores one date excluded for an Invoice; each row holds a single DateExcluded and a required
 * InvoiceID, so several rows can exclude several dates for the same invoice.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenbeTo.Models
{
    public class InvoiceDateExclusion
    {
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int ID { get; set; }

        [ForeignKey("Invoice")]
        public int InvoiceID { get; set; }

        public Invoice Invoice { get; set; }

        public DateTime DateExcluded { get; set; }
    }
}
