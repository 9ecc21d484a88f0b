/*
 * Declares session planning and delivery calls: listing prepared, shared and delivered sessions,
 * browsing practices and practice types, editing a prepared session and its practices, sharing it
 * with coaches, delivering it, and recording players and incidents. Most reads take forceRefresh
 * defaulting to false, and two of them also take an optional expiry time.
 */
using FenbeTo.DTO.Core;
using FenbeTo.DTO.Shared;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace FenbeTo.Mobile.Services
{
    public interface ISessionService
    {
        Task<List<PreparedSessionDTO>> GetPreparedSessions(bool forceRefresh = false);

        Task<List<PreparedSessionDTO>> GetSharedSessions(bool forceRefresh = false);

        Task<List<DeliveredSessionDTO>> GetDeliveredSessions(bool forceRefresh = false);

        Task<DeliveredSessionDTO> GetDeliveredSession(int deliveredSessionID, bool forceRefresh = false);

        /// <summary>
        /// Both filter IDs are optional and default to 0.
        /// </summary>
        Task<List<ActivityPlan_TDTO>> GetAllPractices(int ageGroupID = 0, int practiceSubCategoryID = 0, bool forceRefresh = false);

        Task<List<ActivityPlan_TDTO>> GetAllPracticesBySessionCategory(int sessionCategoryID = 0, bool forceRefresh = false);

        Task<List<SessionCategory_TDTO>> GetPracticeTypes();

        Task<PreparedSessionDTO> GetPreparedSession(int sessionID, bool forceRefresh = false, TimeSpan? expiryTime = null);

        Task<List<ActivityPlan_TDTO>> GetSessionPractices(int sessionID, bool forceRefresh = false, TimeSpan? expiryTime = null);

        /// <summary>
        /// Returns plain strings; the V2 call below returns SessionKeyCoachingPointDTO objects for
        /// the same session ID.
        /// </summary>
        Task<List<string>> GetSessionKeyCoachingPoints(int sessionID, bool forceRefresh = false);

        Task<List<SessionKeyCoachingPointDTO>> GetSessionKeyCoachingPointsV2(int sessionID, bool forceRefresh = false);

        /// <summary>
        /// Coaches are passed as a list of strings, and the answer is a string rather than a DTO.
        /// </summary>
        Task<string> ShareSessionWithCoach(int sessionID, List<string> coaches);

        Task<DeliveredSessionDTO> DeliverSession(DeliveredSessionDTO deliveredSession);

        Task<List<ApplicationUserDTO>> GetPlayersInSession(int sessionID);

        Task<string> UpdatePlayersInSession(int sessionID, List<string> players);

        Task<IncidentDTO> RecordPlayerIncident(int sessionID, IncidentDTO incident);

        Task<string> DeleteSession(int sessionID);

        /// <summary>
        /// Adding and removing take the session ID and practice ID as a pair and answer with a
        /// string.
        /// </summary>
        Task<string> AddPracticeToSession(int sessionID, int practiceID);

        Task<string> RemovePracticeFromSession(int sessionID, int practiceID);

        Task<PreparedSessionDTO> UpdatePreparedSession(int sessionID, PreparedSessionDTO preparedSession);

        Task<PreparedSessionDTO> CreatePreparedSession(PreparedSessionDTO preparedSessionDTO);
    }
}
