/*
 * Reads a player's data from the API and updates appraisals. Most methods put the player ID in a
 * path under api/players and, where a squad applies, add the squad ID as the last segment;
 * GetParents reads api/parents instead. Most reads pass forceRefresh to GetAsync by name, and
 * UpdatePlayerAppraisal is the only write.
 */
using FenbeTo.DTO.Core;
using FenbeTo.DTO.Shared;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace FenbeTo.Mobile.Services
{
    public class PlayerService : IPlayerService
    {
        IApiService apiService;

        public PlayerService(
            IApiService apiService)
        {
            this.apiService = apiService;
        }

        public async Task<List<ApplicationUserDTO>> GetAllPlayers(bool forceRefresh = false)
        {
            return await apiService.GetAsync<List<ApplicationUserDTO>>($"api/players", forceRefresh: forceRefresh);
        }

        /// <summary>
        /// squadID defaults to 0 and is always sent as a path segment: player "p1" with no squad
        /// requests api/players/p1/attendance/0. The awards, physical testing, profile, chart and
        /// grade reads follow the same pattern.
        /// </summary>
        public async Task<PlayerAttendanceDTO> GetPlayerAttendance(string playerID, int squadID = 0, bool forceRefresh = false)
        {
            return await apiService.GetAsync<PlayerAttendanceDTO>($"api/players/{playerID}/attendance/{squadID}", forceRefresh: forceRefresh);
        }

        public async Task<List<PlayerAwardDTO>> GetPlayerAwards(string playerID, int squadID = 0, bool forceRefresh = false)
        {
            return await apiService.GetAsync<List<PlayerAwardDTO>>($"api/players/{playerID}/awards/{squadID}", forceRefresh: forceRefresh);
        }

        /// <summary>
        /// Categories are read per player only, with no squad segment.
        /// </summary>
        public async Task<List<GamificationSubCategory_TDTO>> GetPlayerGamificationCategories(string playerID, bool forceRefresh = false)
        {
            return await apiService.GetAsync<List<GamificationSubCategory_TDTO>>($"api/players/{playerID}/gamificationcategories", forceRefresh: forceRefresh);
        }

        /// <summary>
        /// Returns the same ProfileChartDTO list type as GetProfileChart and GetPsychoChart; only
        /// the path segment differs.
        /// </summary>
        public async Task<List<ProfileChartDTO>> GetPlayerPhysicalTesting(string playerID, int squadID = 0, bool forceRefresh = false)
        {
            return await apiService.GetAsync<List<ProfileChartDTO>>($"api/players/{playerID}/physicaltesting/{squadID}", forceRefresh: forceRefresh);
        }

        public async Task<List<GamificationResultDTO>> GetPlayerProfile(string playerID, int squadID = 0, bool forceRefresh = false)
        {
            return await apiService.GetAsync<List<GamificationResultDTO>>($"api/players/{playerID}/playerprofile/{squadID}", forceRefresh: forceRefresh);
        }

        /// <summary>
        /// Sessions, and squads below, are read per player with no squad segment.
        /// </summary>
        public async Task<List<DeliveredSessionDTO>> GetPlayerSessions(string playerID, bool forceRefresh = false)
        {
            return await apiService.GetAsync<List<DeliveredSessionDTO>>($"api/players/{playerID}/sessions", forceRefresh: forceRefresh);
        }

        public async Task<List<SquadDTO>> GetPlayerSquads(string playerID, bool forceRefresh = false)
        {
            return await apiService.GetAsync<List<SquadDTO>>($"api/players/{playerID}/squads", forceRefresh: forceRefresh);
        }

        public async Task<List<ProfileChartDTO>> GetProfileChart(string playerID, int squadID = 0, bool forceRefresh = false)
        {
            return await apiService.GetAsync<List<ProfileChartDTO>>($"api/players/{playerID}/profilechart/{squadID}", forceRefresh: forceRefresh);
        }

        public async Task<List<ProfileChartDTO>> GetPsychoChart(string playerID, int squadID = 0, bool forceRefresh = false)
        {
            return await apiService.GetAsync<List<ProfileChartDTO>>($"api/players/{playerID}/psychochart/{squadID}", forceRefresh: forceRefresh);
        }

        /// <summary>
        /// There is no forceRefresh parameter, so the list is read with the defaults of GetAsync.
        /// </summary>
        public async Task<List<ApplicationUserDTO>> GetParents()
        {
            return await apiService.GetAsync<List<ApplicationUserDTO>>($"api/parents");
        }

        /// <summary>
        /// sessionID is required and goes in the query string, not the path.
        /// </summary>
        public async Task<PlayerEmergencyDTO> GetPlayerEmergencyInformation(string playerID, int sessionID, bool forceRefresh = false)
        {
            return await apiService.GetAsync<PlayerEmergencyDTO>($"api/players/{playerID}/emergencyinfo?sessionID={sessionID}", forceRefresh: forceRefresh);
        }

        public async Task<List<InvoiceRecipientDTO>> GetPlayerPayments(string playerID, bool forceRefresh = false)
        {
            return await apiService.GetAsync<List<InvoiceRecipientDTO>>($"api/players/{playerID}/payments", forceRefresh: forceRefresh);
        }

        public async Task<GamificationAwardDTO> GetPlayerGrade(string playerID, int squadID = 0, bool forceRefresh = false)
        {
            return await apiService.GetAsync<GamificationAwardDTO>($"api/players/{playerID}/grade/{squadID}", forceRefresh: forceRefresh);
        }

        /// <summary>
        /// historyID is required and has no default, unlike squadID, and it selects which appraisal
        /// is read.
        /// </summary>
        public async Task<PlayerTestDTO> GetPlayerAppraisal(string playerID, int historyID, bool forceRefresh = false)
        {
            return await apiService.GetAsync<PlayerTestDTO>($"api/players/{playerID}/appraisal/{historyID}", forceRefresh: forceRefresh);
        }

        /// <summary>
        /// Posts the edited DTO to the same path GetPlayerAppraisal reads, and returns the server's
        /// reply as a PlayerTestDTO.
        /// </summary>
        public async Task<PlayerTestDTO> UpdatePlayerAppraisal(string playerID, int historyID, PlayerTestDTO playerTestDTO)
        {
            return await apiService.PostAsync<PlayerTestDTO>($"api/players/{playerID}/appraisal/{historyID}", playerTestDTO);
        }

        /// <summary>
        /// Returns MatchDTO entries from the player's own matches path, which is separate from the
        /// api/matches endpoints used by EventService.
        /// </summary>
        public async Task<List<MatchDTO>> GetMatchesPlayed(string playerID, bool forceRefresh = false)
        {
            return await apiService.GetAsync<List<MatchDTO>>($"api/players/{playerID}/matches", forceRefresh: forceRefresh);
        }
    }
}
