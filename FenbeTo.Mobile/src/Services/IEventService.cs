/*
 * Declares event, attendance, line-up, match-statistics and match-report calls; the reads take
 * forceRefresh defaulting to false, while the writes have no such flag.
 */
using FenbeTo.DTO.Core;
using FenbeTo.DTO.Shared;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace FenbeTo.Mobile.Services
{
    public interface IEventService
    {
        Task<List<EventDTO>> GetEvents(bool forceRefresh = false);

        Task<EventDTO> GetEvent(int eventID, bool forceRefresh = false);

        Task<EventDTO> CreateEvent(EventDTO eventDTO);

        /// <summary>
        /// attending is a string defaulting to "true" rather than a bool, so other text values can
        /// be passed.
        /// </summary>
        Task<List<ApplicationUserDTO>> GetAttendees(int eventID, string attending = "true", bool forceRefresh = false);

        Task<string> PostRSVP(int eventID, string status);

        /// <summary>
        /// The line-up goes in and comes back as lists of strings, keyed by match ID.
        /// </summary>
        Task<List<string>> UpdateLineUp(int matchID, List<string> players);

        Task<List<PlayersInMatchDTO>> GetLineUp(int matchID, bool forceRefresh = false);

        Task<MatchDataDTO> PostMatchStat(int matchID, MatchDataDTO matchData);

        Task<EventDTO> UpdateEvent(int eventID, EventDTO eventDTO);

        Task<string> DeleteEvent(int eventID);

        Task<List<MatchProcessedReportDTO>> GetMatchReport(int matchID, string playerID, bool forceRefresh = false);
    }
}
