/*
 * Groups tickets for an academy under a name and description, with an active flag, a creation date
 * and a nullable DateDeleted. TicketPrices holds the price that each ticket has in this group.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenbeTo.Models
{
    public class TicketGroup
    {
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int ID { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        [ForeignKey("Academy")]
        public int AcademyID { get; set; }
        public Academy Academy { get; set; }
        public bool IsActive { get; set; }
        public DateTime DateCreated { get; set; }
        public DateTime? DateDeleted { get; set; }

        public ICollection<TicketPrice> TicketPrices { get; set; }
    }
}
