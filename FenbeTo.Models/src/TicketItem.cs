/*
 * One ticket line within a ticket order, naming the event and ticket type, with a reference string
 * and the amount charged.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace FenbeTo.Models
{
    public class TicketItem
    {

        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int ID { get; set; }
        [ForeignKey("TicketOrder")]
        public int TicketOrderID { get; set; }
        public TicketOrder TicketOrder { get; set; }

        public string TicketReference { get; set; }

        [ForeignKey("Event")]
        public int EventID { get; set; }
        public Event Event { get; set; }
        [ForeignKey("Ticket")]
        public int TicketID { get; set; }
        public Ticket Ticket { get; set; }

        public decimal TicketAmount { get; set; }

        /// <summary>
        /// These initializers make a new item active and not deleted until changed.
        /// </summary>
        public bool IsActive { get; set; } = true;
        public bool IsDeleted { get; set; } = false;
    }

}
