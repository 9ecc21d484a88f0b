/*
 * Declares squad calls: reading, creating and updating squads, listing their players and coaches,
 * and listing or creating three kinds of test history per squad. None of them takes a forceRefresh
 * flag.
 */
using FenbeTo.DTO.Shared;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace FenbeTo.Mobile.Services
{
    public interface ISquadService
    {
        Task<List<SquadDTO>> GetSquads();

        Task<SquadDTO> GetSquad(int squadID);

        Task<SquadDTO> CreateSquad(SquadDTO squadDTO);

        Task<SquadDTO> UpdateSquad(int squadID, SquadDTO squadDTO);

        Task<List<ApplicationUserDTO>> GetPlayersInSquad(int squadID);

        Task<List<ApplicationUserDTO>> GetCoachesInSquad(int squadID);

        Task<List<PhysicalTestingHistoryDTO>> GetPhysicalTestingHistories(int squadID);

        Task<List<GamificationHistoryDTO>> GetPlayerProfileHistories(int squadID);

        Task<List<QuestionnaireHistoryDTO>> GetQuestionnaireHistories(int squadID);

        /// <summary>
        /// Each create-history call takes the squad ID apart from the DTO and returns a DTO of the
        /// same type as its input.
        /// </summary>
        Task<PhysicalTestingHistoryDTO> CreatePhysicalTestHistory(int squadID, PhysicalTestingHistoryDTO testingHistoryDTO);

        Task<GamificationHistoryDTO> CreatePlayerProfileHistory(int squadID, GamificationHistoryDTO gamificationHistoryDTO);

        Task<QuestionnaireHistoryDTO> CreateQuestionnaireTestHistory(int squadID, QuestionnaireHistoryDTO questionnaireHistoryDTO);
    }
}
