/*
 * A named ticket type owned by one academy, with an active flag; TicketPrice, TicketItem and
 * UserTicket refer to it by TicketID.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace FenbeTo.Models
{
    public class Ticket
    {
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int ID { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public bool IsActive { get; set; }
        [ForeignKey("Academy")]
        public int AcademyID { get; set; }
        public Academy Academy { get; set; }
    }
}
