/*
 * Describes a league division: identity, dates of play, league and type links with the type's
 * name, and optional team registration fee, deposit and team limit.
 */
using System;

namespace FenbeTo.DTO.Shared
{
    public class DivisionDTO
    {
        public string MboUniqueID { get; set; }
        public int ID { get; set; }
        public string Name { get; set; }
        public string ShortCode { get; set; }
        public string Description { get; set; }
        public DateTime GameStartDate { get; set; }
        public DateTime GameEndDate { get; set; }
        public int LeagueID { get; set; }
        public int DivisionTypeID { get; set; }
        public string DivisionTypeName { get; set; }

        /// <summary>
        /// Nullable, so a division can carry no fee or deposit at all, which is distinct from zero.
        /// </summary>
        public decimal? TeamRegistrationFee { get; set; }
        public decimal? TeamRegistrationDeposit { get; set; }
        public bool FeeRequiredToRegister { get; set; }
        public int? MaxNumberOfTeams { get; set; }
    }
}
