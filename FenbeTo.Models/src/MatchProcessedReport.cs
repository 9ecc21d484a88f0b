/*
 * MatchProcessedReport holds per-player totals for one match period, with each statistic stored as
 * a non-nullable int that defaults to 0 when unset. It links to a Period rather than straight to a
 * Match, so the match is reached through MatchPeriod.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenbeTo.Models
{
    public class MatchProcessedReport
    {
        /// <summary>
        /// There is no Key attribute; EF takes the property named ID as the primary key by
        /// convention.
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int ID { get; set; }
        [ForeignKey("MatchPeriod")]
        public int MatchPeriodID { get; set; }

        /// <summary>
        /// The user key is capped at 128 characters, and the attribute names the Player navigation
        /// below.
        /// </summary>
        [ForeignKey("Player")]
        [MaxLength(128)]
        public string PlayerID { get; set; }
        public int Goals { get; set; }
        public int ShotsOnTarget { get; set; }
        public int Fouls { get; set; }
        public int ThrowIns { get; set; }
        /// <summary>
        /// Possession and PassCompletion are whole numbers like the counts around them, and no
        /// range is enforced here.
        /// </summary>
        public int Possession { get; set; }
        public int PassCompletion { get; set; }
        public int FreeKick { get; set; }
        public int SuccessfulTackle { get; set; }
        public int Corners { get; set; }
        public int NumberOfPasses { get; set; }
        public int PenaltyAwarded { get; set; }
        public int PenaltyConceded { get; set; }
        public int Crosses { get; set; }
        public int SuccessfulCrosses { get; set; }
        public int NumberOfTackles { get; set; }
        public int YellowCard { get; set; }
        public int RedCard { get; set; }
        public int NumberOfShots { get; set; }
        public int NumberOfGoalKicks { get; set; }
        public int SuccessfulGoalKicks { get; set; }
        public int ShotsOffTarget { get; set; }
        public Period MatchPeriod { get; set; }
        public ApplicationUser Player { get; set; }
    }
}
