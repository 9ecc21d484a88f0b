/*
 * Carries the input for registering a team: a division, an optional existing academy ID or an
 * academy name, team details, and the captain's name, contact details and username. Required marks
 * the values that must be present.
 */
using System.ComponentModel.DataAnnotations;

namespace FenbeTo.DTO.Core
{
    public class RegisteredTeamDTO
    {
        /// <summary>
        /// Because this is a non-nullable int, an unset value arrives as 0. Required only rejects
        /// null, so it lets 0 through.
        /// </summary>
        [Required]
        public int DivisionID { get; set; }
        public int? ExisitingAcademyID { get; set; }
        public string AcademyName { get; set; }
        [Required]
        public string TeamName { get; set; }
        public string TeamDescription { get; set; }
        public string TeamShortCode { get; set; }
        public string TeamLogoUrl { get; set; }
        public int ExpectedNumberOfPlayers { get; set; }
        [Required]
        public string CaptainFirstName { get; set; }
        [Required]
        public string CaptainLastName { get; set; }
        [Required]
        public string CaptainEmail { get; set; }
        public string CaptainTelephone { get; set; }
        [Required]
        public string CaptainUsername { get; set; }
    }
}
