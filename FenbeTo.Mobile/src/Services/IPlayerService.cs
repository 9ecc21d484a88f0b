/*
 * Declares read calls for players: their squads, sessions, profile and chart results, attendance,
 * awards, payments, grade and matches, plus one appraisal update. Many reads take the player ID
 * string, several also take an optional squad ID defaulting to 0, and most reads take forceRefresh
 * defaulting to false.
 */
using FenbeTo.DTO.Core;
using FenbeTo.DTO.Shared;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace FenbeTo.Mobile.Services
{
    public interface IPlayerService
    {
        Task<List<ApplicationUserDTO>> GetAllPlayers(bool forceRefresh = false);

        Task<List<GamificationSubCategory_TDTO>> GetPlayerGamificationCategories(string playerID, bool forceRefresh = false);

        Task<List<SquadDTO>> GetPlayerSquads(string playerID, bool forceRefresh = false);

        Task<List<DeliveredSessionDTO>> GetPlayerSessions(string playerID, bool forceRefresh = false);

        /// <summary>
        /// squadID is optional with default 0, the same default used by the chart, attendance,
        /// award, physical testing and grade calls.
        /// </summary>
        Task<List<GamificationResultDTO>> GetPlayerProfile(string playerID, int squadID = 0, bool forceRefresh = false);

        Task<List<ProfileChartDTO>> GetProfileChart(string playerID, int squadID = 0, bool forceRefresh = false);

        Task<List<ProfileChartDTO>> GetPsychoChart(string playerID, int squadID = 0, bool forceRefresh = false);

        Task<PlayerAttendanceDTO> GetPlayerAttendance(string playerID, int squadID = 0, bool forceRefresh = false);

        Task<List<PlayerAwardDTO>> GetPlayerAwards(string playerID, int squadID = 0, bool forceRefresh = false);

        Task<List<ProfileChartDTO>> GetPlayerPhysicalTesting(string playerID, int squadID = 0, bool forceRefresh = false);

        /// <summary>
        /// Takes no player ID and has no forceRefresh flag, unlike the reads around it.
        /// </summary>
        Task<List<ApplicationUserDTO>> GetParents();

        /// <summary>
        /// The optional integer here is a session ID, not a squad ID, and defaults to 0.
        /// </summary>
        Task<PlayerEmergencyDTO> GetPlayerEmergencyInformation(string playerID, int sessionID = 0, bool forceRefresh = false);

        Task<List<InvoiceRecipientDTO>> GetPlayerPayments(string playerID, bool forceRefresh = false);

        Task<GamificationAwardDTO> GetPlayerGrade(string playerID, int squadID = 0, bool forceRefresh = false);

        /// <summary>
        /// An appraisal is addressed by both the player ID and a history ID; the update below uses
        /// the same pair and returns a PlayerTestDTO.
        /// </summary>
        Task<PlayerTestDTO> GetPlayerAppraisal(string playerID, int historyID, bool forceRefresh = false);

        Task<PlayerTestDTO> UpdatePlayerAppraisal(string playerID, int historyID, PlayerTestDTO playerTestDTO);

        Task<List<MatchDTO>> GetMatchesPlayed(string playerID, bool forceRefresh = false);
    }
}
