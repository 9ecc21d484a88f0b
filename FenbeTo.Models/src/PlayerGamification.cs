/*
 * PlayerGamification records one gamification session for a player in a squad. A session may be
 * grouped under a GamificationHistory, and its GamificationResult rows are collected beneath it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenbeTo.Models
{
    public class PlayerGamification
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int ID { get; set; }
        [ForeignKey("Player")]
        public string PlayerID { get; set; }
        public DateTime DateTested { get; set; }
        /// <summary>
        /// This has no ForeignKey attribute and no navigation, so it is a plain string column
        /// rather than a link to a user.
        /// </summary>
        public string AuthorID { get; set; }
        [ForeignKey("Squad")]
        public int SquadID { get; set; }
        /// <summary>
        /// Nullable, so a session can stand alone outside any history.
        /// </summary>
        [ForeignKey("History")]
        public int? HistoryID { get; set; }
        public GamificationHistory History { get; set; }
        public ApplicationUser Player { get; set; }
        public Squad Squad { get; set; }
        public ICollection<GamificationResult> GamificationResults { get; set; }
    }
}
