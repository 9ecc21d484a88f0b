/*
 * Sets the price of one ticket type within one ticket group. Both foreign keys are non-nullable
 * ints, so each price belongs to exactly one ticket and one group.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace FenbeTo.Models
{
    public class TicketPrice
    {
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int ID { get; set; }
        [ForeignKey("Ticket")]
        public int TicketID { get; set; }
        public Ticket Ticket { get; set; }
        [ForeignKey("TicketGroup")]
        public int TicketGroupID { get; set; }
        public TicketGroup TicketGroup { get; set; }
        public decimal Price { get; set; }
    }
}
