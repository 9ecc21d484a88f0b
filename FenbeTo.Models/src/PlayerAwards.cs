/*
 * PlayerAwards assigns an Award to a player within a squad, with an optional date and a coach
 * comment.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenbeTo.Models
{
    public class PlayerAwards
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int ID { get; set; }
        [ForeignKey("Player")]
        public string PlayerID { get; set; }

        /// <summary>
        /// AwardID and SquadID are non-nullable ints, so every row must reference both; only the
        /// player key is a string.
        /// </summary>
        [ForeignKey("Award")]
        public int AwardID { get; set; }

        [ForeignKey("Squad")]
        public int SquadID { get; set; }
        /// <summary>
        /// Nullable, so an award can be stored before it has a date.
        /// </summary>
        public DateTime? DateAssigned { get; set; }
        public string CoachComment { get; set; }
        public Squad Squad { get; set; }
        public Award Award { get; set; }
        public ApplicationUser Player { get; set; }
    }
}
