/*
 * Maps session and practice operations onto coaching API endpoints through IApiService and returns
 * its results unchanged; with ApiService behind it, any failure arrives as null. Reads that take
 * forceRefresh default it to false and may be served from the cache, while practice types and
 * attendance always go to the network. No write here clears a cached entry, so a cached read can
 * return data from before a write until that entry expires.
 */
using FenbeTo.DTO.Core;
using FenbeTo.DTO.Shared;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace FenbeTo.Mobile.Services
{
    public class SessionService : ISessionService
    {
        IApiService apiService;

        public SessionService(IApiService apiService)
        {
            this.apiService = apiService;
        }

        /// <summary>
        /// Uses the single-type PostAsync overload, so the delivered session is sent and the reply
        /// is read back as the same DTO.
        /// </summary>
        public async Task<DeliveredSessionDTO> DeliverSession(DeliveredSessionDTO deliveredSession)
        {
            return await apiService.PostAsync("api/sessions/deliver", deliveredSession);
        }

        /// <summary>
        /// Both IDs always go into the query string, even at their default of 0, and
        /// practiceSubCategoryID is sent under the sessionSubCategoryID key. Example: ageGroupID 3
        /// and practiceSubCategoryID 5 give api/practices?sessionSubCategoryID=5&amp;ageGroupID=3,
        /// which is also the cache key, so each pair is cached separately.
        /// </summary>
        public async Task<List<ActivityPlan_TDTO>> GetAllPractices(int ageGroupID = 0, int practiceSubCategoryID = 0, bool forceRefresh = false)
        {
            return await apiService.GetAsync<List<ActivityPlan_TDTO>>($"api/practices?sessionSubCategoryID={practiceSubCategoryID}&ageGroupID={ageGroupID}", allowAnonymous: false, forceRefresh: forceRefresh);
        }

        public async Task<List<ActivityPlan_TDTO>> GetAllPracticesBySessionCategory(int sessionCategoryID = 0, bool forceRefresh = false)
        {
            return await apiService.GetAsync<List<ActivityPlan_TDTO>>($"api/practices/sessioncategory/{sessionCategoryID}", allowAnonymous: false, forceRefresh: forceRefresh);
        }

        /// <summary>
        /// Always fetched from the network, though a successful reply is still written to the
        /// cache.
        /// </summary>
        public async Task<List<SessionCategory_TDTO>> GetPracticeTypes()
        {
            return await apiService.GetAsync<List<SessionCategory_TDTO>>("api/practices/types", forceRefresh: true);
        }

        public async Task<DeliveredSessionDTO> GetDeliveredSession(int deliveredSessionID, bool forceRefresh = false)
        {
            return await apiService.GetAsync<DeliveredSessionDTO>($"api/sessions/deliver/{deliveredSessionID}", forceRefresh: forceRefresh);
        }

        public async Task<List<DeliveredSessionDTO>> GetDeliveredSessions(bool forceRefresh = false)
        {
            return await apiService.GetAsync<List<DeliveredSessionDTO>>("api/sessions/delivered", forceRefresh: forceRefresh);
        }

        /// <summary>
        /// Attendance is always fetched fresh because forceRefresh is fixed to true.
        /// </summary>
        public async Task<List<ApplicationUserDTO>> GetPlayersInSession(int sessionID)
        {
            return await apiService.GetAsync<List<ApplicationUserDTO>>($"api/sessions/{sessionID}/attendance", forceRefresh: true);
        }

        /// <summary>
        /// A null expiryTime leaves ApiService's 7-day cache lifetime in place.
        /// </summary>
        public async Task<PreparedSessionDTO> GetPreparedSession(int sessionID, bool forceRefresh = false, System.TimeSpan? expiryTime = null)
        {
            return await apiService.GetAsync<PreparedSessionDTO>($"api/sessions/{sessionID}", forceRefresh: forceRefresh, expiryTime: expiryTime);
        }

        public async Task<List<PreparedSessionDTO>> GetPreparedSessions(bool forceRefresh = false)
        {
            return await apiService.GetAsync<List<PreparedSessionDTO>>("api/sessions", forceRefresh: forceRefresh);
        }

        public async Task<List<string>> GetSessionKeyCoachingPoints(int sessionID, bool forceRefresh = false)
        {
            return await apiService.GetAsync<List<string>>($"api/sessions/{sessionID}/keycoachingpoints", forceRefresh: forceRefresh);
        }

        /// <summary>
        /// The v2 route returns structured points rather than strings and is cached under its own
        /// key, apart from the first version.
        /// </summary>
        public async Task<List<SessionKeyCoachingPointDTO>> GetSessionKeyCoachingPointsV2(int sessionID, bool forceRefresh = false)
        {
            return await apiService.GetAsync<List<SessionKeyCoachingPointDTO>>($"api/sessions/v2/{sessionID}/keycoachingpoints", forceRefresh: forceRefresh);
        }

        public async Task<List<ActivityPlan_TDTO>> GetSessionPractices(int sessionID, bool forceRefresh = false, System.TimeSpan? expiryTime = null)
        {
            return await apiService.GetAsync<List<ActivityPlan_TDTO>>($"api/sessions/{sessionID}/practices", forceRefresh: forceRefresh, expiryTime: expiryTime);
        }

        public async Task<List<PreparedSessionDTO>> GetSharedSessions(bool forceRefresh = false)
        {
            return await apiService.GetAsync<List<PreparedSessionDTO>>("api/sessions/shared", forceRefresh: forceRefresh);
        }

        public async Task<IncidentDTO> RecordPlayerIncident(int sessionID, IncidentDTO incident)
        {
            return await apiService.PostAsync($"api/sessions/{sessionID}/incident", incident);
        }

        /// <summary>
        /// Posts the list of coach identifiers and reads the reply body as a string.
        /// </summary>
        public async Task<string> ShareSessionWithCoach(int sessionID, List<string> coaches)
        {
            return await apiService.PostAsync<List<string>,string>($"api/sessions/{sessionID}/share", coaches);
        }

        public async Task<string> UpdatePlayersInSession(int sessionID, List<string> players)
        {
            return await apiService.PostAsync<List<string>,string>($"api/sessions/{sessionID}/attendance", players);
        }

        public async Task<string> DeleteSession(int sessionID)
        {
            return await apiService.DeleteAsync<string>($"api/sessions/{sessionID}");
        }

        /// <summary>
        /// Passing null with a string type argument selects the single-type PostAsync overload, so
        /// the body is the JSON null and the two IDs travel only in the path.
        /// </summary>
        public async Task<string> AddPracticeToSession(int sessionID, int practiceID)
        {
            return await apiService.PostAsync<string>($"api/sessions/{sessionID}/practice/{practiceID}", null);
        }

        public async Task<string> RemovePracticeFromSession(int sessionID, int practiceID)
        {
            // Uses the same route as AddPracticeToSession; only the DELETE verb tells the two
            // apart.
            return await apiService.DeleteAsync<string>($"api/sessions/{sessionID}/practice/{practiceID}");
        }

        /// <summary>
        /// Replaces the session at this ID with PUT; the reply is read back as a
        /// PreparedSessionDTO.
        /// </summary>
        public async Task<PreparedSessionDTO> UpdatePreparedSession(int sessionID, PreparedSessionDTO preparedSession)
        {
            return await apiService.PutAsync($"api/sessions/{sessionID}", preparedSession);
        }

        public async Task<PreparedSessionDTO> CreatePreparedSession(PreparedSessionDTO preparedSessionDTO)
        {
            return await apiService.PostAsync("api/sessions", preparedSessionDTO);
        }
    }
}
