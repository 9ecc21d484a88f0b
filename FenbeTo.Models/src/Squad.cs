/*
 * Models a squad within an academy, tied to one age group and one squad group, with a deletion
 * flag and settings for paid public registration. Its collections are the inverse sides of
 * relations that sessions, events, matches, player records, transfers, uploads and league tables
 * have back to a squad. Where another type refers to Squad twice, InverseProperty names which
 * property each collection pairs with.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenbeTo.Models
{
    public class Squad
    {
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        [Key]
        public int ID { get; set; }
        [ForeignKey("Academy")]
        public int AcademyID { get; set; }
        /// <summary>
        /// Required makes the column non-nullable and fails validation for a null or empty name.
        /// </summary>
        [Required]
        public string Name { get; set; }
        public string Description { get; set; }
        [ForeignKey("ageGroup")]
        public int AgeGroupID { get; set; }
        [ForeignKey("squadGroup")]
        public int SquadGroupID { get; set; }
        /// <summary>
        /// MaxLength limits the stored URL to 500 characters.
        /// </summary>
        [MaxLength(500)]
        public string ImageURL { get; set; }
        /// <summary>
        /// Marks the squad deleted while its row remains.
        /// </summary>
        public bool IsDeleted { get; set; }

        // Payment
        public bool RequirePaymentToRegister { get; set; }
        public string RegistrationData { get; set; }
        /// <summary>
        /// Nullable, so a squad may carry no fee; no rule here ties it to RequirePaymentToRegister.
        /// </summary>
        public decimal? RegistrationFee { get; set; }
        public bool ShowOnPublicRegistration { get; set; }

        // Nav properties
        public AgeGroup ageGroup { get; set; }    // Lowercase to differentiate from avoid name conflicts in classes
        public Academy Academy { get; set; }
        public SquadGroup squadGroup { get; set; } // Lowercase to differentiate from avoid name conflicts in classes

        public ICollection<DeliveredSession> DaySession { get; set; }
        public ICollection<Event> Events { get; set; }
        public ICollection<GamificationHistory> GamificationHistory { get; set; }
        public ICollection<CoachSquad> ManagerAcademy { get; set; }
        public ICollection<Match> Matches { get; set; }
        public ICollection<MessageGroup> MessageGroups { get; set; }
        public ICollection<PhysicalTestingHistory> PhysicalTestingHistory { get; set; }
        public ICollection<PlayerSquad> SquadPlayers { get; set; }
        public ICollection<PlayerSquadHistory> PlayerAcademyHistory { get; set; }
        public ICollection<PlayerAwards> PlayerAwards { get; set; }
        public ICollection<PlayerGrading> PlayerGrading { get; set; }
        public ICollection<PlayerRegistered> Players { get; set; }
        public ICollection<QuestionnaireHistory> QuestionnaireHistory { get; set; }

        /// <summary>
        /// TransferRecord has both NewSquad and OldSquad pointing at Squad, so InverseProperty
        /// tells EF which relation fills each of these two collections.
        /// </summary>
        [InverseProperty("NewSquad")]
        public ICollection<TransferRecord> TransferRecordnewAcademy { get; set; }

        [InverseProperty("OldSquad")]
        public ICollection<TransferRecord> TransferRecordoldAcademy { get; set; }

        public ICollection<WearableUpload> WearableUpload { get; set; }

        // League
        [InverseProperty("HomeTeam")]
        public ICollection<LeagueMatch> HomeLeagueMatches { get; set; }

        /// <summary>
        /// Paired with AwayTeam, as the collection above is paired with HomeTeam, because
        /// LeagueMatch refers to Squad twice.
        /// </summary>
        [InverseProperty("AwayTeam")]
        public ICollection<LeagueMatch> AwayLeagueMatches { get; set; }

        public ICollection<DivisionTeamMap> DivisionTeams { get; set; }

        public ICollection<LeagueTeamMap> LeagueTeams { get; set; }

    }
}
