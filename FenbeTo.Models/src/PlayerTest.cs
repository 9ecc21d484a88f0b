using System;

namespace FenbeTo.Models
{
    public class PlayerTest
    {
        public int ID { get; set; }
        public string PlayerID { get; set; }
        /// <summary>
        /// Not nullable, so an unset test date is DateTime.MinValue.
        /// </summary>
        public DateTime DateTested { get; set; }
        public string PlayerPerformance { get; set; }
        public string CoachPerformance { get; set; }
        public string PlayerImprovement { get; set; }
        public string CoachImprovement { get; set; }
        public string PlayerMethods { get; set; }
        public string CoachRecommendations { get; set; }
        /// <summary>
        /// Nullable like PlayerQuestion.HistoryID, so a test need not belong to a history.
        /// </summary>
        public int? HistoryID { get; set; }
    }
}
