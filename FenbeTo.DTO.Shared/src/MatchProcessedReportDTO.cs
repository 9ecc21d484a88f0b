/*
 * Carries one player's statistics for a match period as plain auto-properties with no change
 * notification. The period's match link, timing, video markers and active flag are flattened into
 * MatchPeriod-prefixed fields.
 */
using System;

namespace FenbeTo.DTO.Shared
{
    public class MatchProcessedReportDTO
    {
        public int ID { get; set; }
        public int MatchPeriodID { get; set; }
        public string PlayerID { get; set; }
        public int Goals { get; set; }
        public int ShotsOnTarget { get; set; }
        public int Fouls { get; set; }
        public int ThrowIns { get; set; }
        public int Possession { get; set; }
        public int PassCompletion { get; set; }
        public int FreeKick { get; set; }
        public int SuccessfulTackle { get; set; }
        public int Corners { get; set; }
        public int NumberOfPasses { get; set; }
        public int MatchPeriodMatchID { get; set; }
        /// <summary>
        /// Period start and end are nullable, but the created date is not and holds
        /// DateTime.MinValue when left unset.
        /// </summary>
        public DateTime? MatchPeriodStartDate { get; set; }
        public DateTime? MatchPeriodEndDateTime { get; set; }
        public string MatchPeriodVideoStart { get; set; }
        public string MatchPeriodVideoEnd { get; set; }
        public DateTime MatchPeriodCreatedDate { get; set; }
        public bool MatchPeriodIsActive { get; set; }
    }
}
