/*
 * PlayerSquadHistory records one spell of a player in a squad, from a required join date to an
 * optional leave date.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenbeTo.Models
{
    public class PlayerSquadHistory
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int ID { get; set; }
        [ForeignKey("Player")]
        public string PlayerID { get; set; }

        [ForeignKey("Squad")]
        public int SquadID { get; set; }
        public DateTime DateJoined { get; set; }
        /// <summary>
        /// Nullable, so an open spell has no DateLeft; nothing here stops overlapping spells for
        /// one player.
        /// </summary>
        public DateTime? DateLeft { get; set; }
        public Squad Squad { get; set; }
        public ApplicationUser Player { get; set; }

    }
}
