/*
 * Wraps the squad endpoints of the coaching API over IApiService. Every read here passes
 * forceRefresh true, so squads, members and test histories always come from the network. Creates
 * and updates use the single-type overloads that send and receive the same DTO, and with
 * ApiService behind it any failure reaches the caller as null.
 */
using FenbeTo.DTO.Core;
using FenbeTo.DTO.Shared;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace FenbeTo.Mobile.Services
{
    public class SquadService : ISquadService
    {
        IApiService apiService;

        public SquadService(IApiService apiService)
        {
            this.apiService = apiService;
        }

        /// <summary>
        /// Posts the new squad and returns the server's copy of it.
        /// </summary>
        public async Task<SquadDTO> CreateSquad(SquadDTO squadDTO)
        {
            return await apiService.PostAsync<SquadDTO>($"api/squads", squadDTO);
        }

        /// <summary>
        /// The players and coaches of one squad are separate sub-routes of api/squads/{id}.
        /// </summary>
        public async Task<List<ApplicationUserDTO>> GetPlayersInSquad(int squadID)
        {
            return await apiService.GetAsync<List<ApplicationUserDTO>>($"api/squads/{squadID}/players", forceRefresh: true);
        }

        public async Task<List<ApplicationUserDTO>> GetCoachesInSquad(int squadID)
        {
            return await apiService.GetAsync<List<ApplicationUserDTO>>($"api/squads/{squadID}/coaches", forceRefresh: true);
        }

        public async Task<SquadDTO> GetSquad(int squadID)
        {
            return await apiService.GetAsync<SquadDTO>($"api/squads/{squadID}", forceRefresh: true);
        }

        public async Task<List<SquadDTO>> GetSquads()
        {
            return await apiService.GetAsync<List<SquadDTO>>("api/squads", forceRefresh: true);
        }

        /// <summary>
        /// PUT to the squad's own route, with the edited DTO as the body.
        /// </summary>
        public async Task<SquadDTO> UpdateSquad(int squadID, SquadDTO squadDTO)
        {
            return await apiService.PutAsync($"api/squads/{squadID}", squadDTO);
        }

        /// <summary>
        /// The three history kinds share the squad route and differ only in the last segment:
        /// physicaltest, playerprofile or questionnaire. Each create posts to the same route that
        /// its read uses.
        /// </summary>
        public async Task<List<PhysicalTestingHistoryDTO>> GetPhysicalTestingHistories(int squadID)
        {
            return await apiService.GetAsync<List<PhysicalTestingHistoryDTO>>($"api/squads/{squadID}/physicaltest", forceRefresh: true);
        }

        public async Task<List<GamificationHistoryDTO>> GetPlayerProfileHistories(int squadID)
        {
            return await apiService.GetAsync<List<GamificationHistoryDTO>>($"api/squads/{squadID}/playerprofile", forceRefresh: true);
        }

        public async Task<List<QuestionnaireHistoryDTO>> GetQuestionnaireHistories(int squadID)
        {
            return await apiService.GetAsync<List<QuestionnaireHistoryDTO>>($"api/squads/{squadID}/questionnaire", forceRefresh: true);
        }

        public async Task<PhysicalTestingHistoryDTO> CreatePhysicalTestHistory(int squadID, PhysicalTestingHistoryDTO testingHistoryDTO)
        {
            return await apiService.PostAsync<PhysicalTestingHistoryDTO>($"api/squads/{squadID}/physicaltest", testingHistoryDTO);
        }

        public async Task<GamificationHistoryDTO> CreatePlayerProfileHistory(int squadID, GamificationHistoryDTO gamificationHistoryDTO)
        {
            return await apiService.PostAsync<GamificationHistoryDTO>($"api/squads/{squadID}/playerprofile", gamificationHistoryDTO);
        }

        public async Task<QuestionnaireHistoryDTO> CreateQuestionnaireTestHistory(int squadID, QuestionnaireHistoryDTO questionnaireHistoryDTO)
        {
            return await apiService.PostAsync<QuestionnaireHistoryDTO>($"api/squads/{squadID}/questionnaire", questionnaireHistoryDTO);
        }
    }
}
