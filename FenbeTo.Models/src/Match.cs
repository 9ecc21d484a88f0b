/*
 * Match is the central record for one squad fixture: who authored it, the opponent, the scores,
 * cards and reports. Per-match attendance, scorers, cards and stat records point back to it
 * through the collections. Author and ManOfTheMatch both target ApplicationUser and are kept apart
 * by their ForeignKey attributes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenbeTo.Models
{
    public class Match
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int ID { get; set; }

        [ForeignKey("Squad")]
        public int SquadID { get; set; }

        [ForeignKey("Author")]
        public string AuthorID { get; set; }

        public DateTime StartDateTime { get; set; }

        /// <summary>
        /// Nullable, unlike StartDateTime, so a match can be stored without an end time.
        /// </summary>
        public DateTime? EndDateTime { get; set; }

        /// <summary>
        /// Plain text, not a link to the Location entity.
        /// </summary>
        public string Location { get; set; }

        public string OpponentName { get; set; }

        /// <summary>
        /// Both scores are nullable, so 0 is a recorded zero while null means nothing was entered.
        /// </summary>
        public int? Goals { get; set; }

        public int? OpponentGoals { get; set; }

        public int? NumberOfCards { get; set; }

        public string RefereeName { get; set; }

        public string Report { get; set; }

        public string Captain { get; set; }

        public string PostCode { get; set; }

        /// <summary>
        /// Held as a string rather than a bool, so its values are whatever callers write.
        /// </summary>
        public string IsHome { get; set; }

        public string ReportURL { get; set; }

        public string VideoURL { get; set; }

        public bool UsesStatsApp { get; set; }

        /// <summary>
        /// Optional user link limited to 128 characters; the attribute string must match the
        /// ManOfTheMatch property name.
        /// </summary>
        [ForeignKey("ManOfTheMatch")]
        [MaxLength(128)]
        public string ManOfTheMatchID { get; set; }

        public ApplicationUser Author { get; set; }

        public ApplicationUser ManOfTheMatch { get; set; }

        public Squad Squad { get; set; }

        public ICollection<GameStatRecord> GameStatRecord { get; set; }

        public ICollection<MatchCards> MatchCards { get; set; }

        public ICollection<MatchPlayer> MatchPlayers { get; set; }

        public ICollection<MatchScorer> MatchScorers { get; set; }
    }
}
