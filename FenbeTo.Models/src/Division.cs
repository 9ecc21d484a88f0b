using System;

namespace FenbeTo.Models
{
    public class Division
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public string ShortCode { get; set; }
        public string Description { get; set; }
        public DateTime GameStartDate { get; set; }
        public DateTime GameEndDate { get; set; }
        public int LeagueID { get; set; }
        public int DivisionTypeID { get; set; }
        public DivisionType DivisionType { get; set; }
        /// <summary>
        /// Fee and deposit can be null, which is not the same as zero, so callers must handle null.
        /// </summary>
        public decimal? TeamRegistrationFee { get; set; }
        public decimal? TeamRegistrationDeposit { get; set; }
        public bool FeeRequiredToRegister { get; set; }
        /// <summary>
        /// Nullable, so a null limit must be handled before comparing team counts.
        /// </summary>
        public int? MaxNumberOfTeams { get; set; }
    }
}
