/*
 * MatchCards records one card shown to a player in a match, along with who entered it and when,
 * through two separate user links, Player and InsertedBy.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenbeTo.Models
{
    public class MatchCards
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int ID { get; set; }
        [ForeignKey("Match")]
        public int MatchID { get; set; }
        [ForeignKey("Player")]
        public string PlayerID { get; set; }
        /// <summary>
        /// A non-nullable int, so every card carries a time value; CardType is free text with no
        /// enforced set.
        /// </summary>
        public int CardTime { get; set; }
        public string CardType { get; set; }
        public DateTime TimeInserted { get; set; }
        /// <summary>
        /// Names the InsertedBy navigation, which keeps this user link separate from Player.
        /// </summary>
        [ForeignKey("InsertedBy")]
        public string InsertedByID { get; set; }
        public ApplicationUser InsertedBy { get; set; }
        public Match Match { get; set; }
        public ApplicationUser Player { get; set; }
    }
}
