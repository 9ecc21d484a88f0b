/*
 * PhysicalTestingHistory records one testing round for a squad: who started it, who ended it, and
 * the PlayerTest results gathered under it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenbeTo.Models
{
    public class PhysicalTestingHistory
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int ID { get; set; }
        public string Name { get; set; }

        [ForeignKey("Squad")]
        public int SquadID { get; set; }
        public DateTime DateStarted { get; set; }

        /// <summary>
        /// Nullable, and EndedByID is a string that nothing requires, so a round can be stored
        /// without an end.
        /// </summary>
        public DateTime? DateEnded { get; set; }

        /// <summary>
        /// AuthorID is paired with the StartedBy navigation rather than one named Author, and the
        /// attribute string is what binds them.
        /// </summary>
        [ForeignKey("StartedBy")]
        public string AuthorID { get; set; }

        [ForeignKey("EndedBy")]
        public string EndedByID { get; set; }
        public Squad Squad { get; set; }
        public ApplicationUser EndedBy { get; set; }
        public ApplicationUser StartedBy { get; set; }
        public ICollection<PlayerTest> PlayerTest { get; set; }
    }
}
