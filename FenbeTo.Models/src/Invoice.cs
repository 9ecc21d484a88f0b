/*
 * Invoice raised by an author for an academy, aimed either at a whole squad or at listed
 * recipients. The amount and payment state for each person are kept in InvoiceRecipient rows, and
 * recurring settings plus an optional ParentInvoice let one invoice hang under another.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Collections.Generic;

namespace FenbeTo.Models
{
    public class Invoice
    {
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int ID { get; set; }

        public string Name { get; set; }

        public string ShortDescription { get; set; }

        public string Notes { get; set; }

        public decimal Amount { get; set; }

        public bool IsActive { get; set; }

        /// <summary>
        /// MaxLength(128) limits the user key to 128 characters, the same limit used on the other
        /// user keys in this model.
        /// </summary>
        [ForeignKey("Author")]
        [MaxLength(128)]
        public string AuthorID { get; set; }

        [ForeignKey("Academy")]
        public int AcademyID { get; set; }

        public bool Completed { get; set; }

        public bool IsRecurring { get; set; }

        public int LengthInMonths { get; set; }

        public int DayOfTheMonth { get; set; }

        public bool EntireSquad { get; set; }

        /// <summary>
        /// SquadID is nullable, so an invoice can exist without a squad.
        /// </summary>
        [ForeignKey("Squad")]
        public int? SquadID { get; set; }

        /// <summary>
        /// Self-reference: ParentInvoice has the same type, so this nullable key lets an invoice
        /// stand alone or point at a parent.
        /// </summary>
        [ForeignKey("ParentInvoice")]
        public int? ParentInvoiceID { get; set; }

        /// <summary>
        /// Defaults to the UTC time at which the object is constructed.
        /// </summary>
        public DateTime DateCreated { get; set; } = DateTime.UtcNow;

        /// <summary>
        /// Defaults to 7 for invoices built in code.
        /// </summary>
        public int NumberOfDaysDue { get; set; } = 7;

        public Squad Squad { get; set; }

        public Invoice ParentInvoice { get; set; }

        public ApplicationUser Author { get; set; }

        public Academy Academy { get; set; }

        public ICollection<InvoiceRecipient> Recipients { get; set; }
    }
}
