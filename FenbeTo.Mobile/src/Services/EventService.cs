/*
 * Wraps the event and match endpoints of the API. Events are listed, read, created, updated,
 * deleted and answered by RSVP, while line-ups, match statistics and match reports use paths under
 * api/matches. Each method builds a relative path, hands it to IApiService and returns the
 * deserialized result, and the read methods pass forceRefresh through to GetAsync.
 */
using FenbeTo.DTO.Core;
using FenbeTo.DTO.Shared;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace FenbeTo.Mobile.Services
{
    public class EventService : IEventService
    {
        IApiService apiService;

        public EventService(
            IApiService apiService)
        {
            this.apiService = apiService;
        }

        public async Task<List<EventDTO>> GetEvents(bool forceRefresh = false)
        {
            // The two default arguments fill the GetAsync parameters that come before
            // forceRefresh; the later methods name forceRefresh instead.
            return await apiService.GetAsync<List<EventDTO>>($"api/events", default, default, forceRefresh);
        }

        public async Task<EventDTO> GetEvent(int eventID, bool forceRefresh = false)
        {
            return await apiService.GetAsync<EventDTO>($"api/events/{eventID}", default, default, forceRefresh);
        }

        public async Task<EventDTO> CreateEvent(EventDTO eventDTO)
        {
            return await apiService.PostAsync<EventDTO>($"api/events", eventDTO);
        }

        public async Task<EventDTO> UpdateEvent(int eventID, EventDTO eventDTO)
        {
            return await apiService.PutAsync<EventDTO>($"api/events/{eventID}", eventDTO);
        }

        /// <summary>
        /// attending is sent as a raw query value, "true" by default: event 7 with "false" requests
        /// api/events/7/attendees?attending=false.
        /// </summary>
        public async Task<List<ApplicationUserDTO>> GetAttendees(int eventID, string attending = "true", bool forceRefresh = false)
        {
            return await apiService.GetAsync<List<ApplicationUserDTO>>($"api/events/{eventID}/attendees?attending={attending}", default, default, forceRefresh);
        }

        /// <summary>
        /// status becomes the last path segment unchanged.
        /// </summary>
        public async Task<string> PostRSVP(int eventID, string status)
        {
            return await apiService.PostAsync<string>($"api/events/{eventID}/rsvp/{status}");
        }

        public async Task<string> DeleteEvent(int eventID)
        {
            return await apiService.DeleteAsync<string>($"api/events/{eventID}");
        }

        public async Task<List<string>> UpdateLineUp(int matchID, List<string> players)
        {
            return await apiService.PostAsync<List<string>>($"api/matches/{matchID}/lineup", players);
        }

        public async Task<List<PlayersInMatchDTO>> GetLineUp(int matchID, bool forceRefresh = false)
        {
            return await apiService.GetAsync<List<PlayersInMatchDTO>>($"api/matches/{matchID}/lineup", forceRefresh: forceRefresh);
        }

        public async Task<MatchDataDTO> PostMatchStat(int matchID, MatchDataDTO matchData)
        {
            return await apiService.PostAsync<MatchDataDTO>($"api/matches/{matchID}/stat", matchData);
        }

        /// <summary>
        /// A null or blank playerID requests the report for the whole match. Otherwise the ID is
        /// added as a query parameter: match 12 with player "p1" gives
        /// api/matches/12/report?playerID=p1.
        /// </summary>
        public async Task<List<MatchProcessedReportDTO>> GetMatchReport(int matchID, string playerID, bool forceRefresh = false)
        {
            if (string.IsNullOrWhiteSpace(playerID))
            {
                return await apiService.GetAsync<List<MatchProcessedReportDTO>>($"api/matches/{matchID}/report", forceRefresh: forceRefresh);
            }
            else
            {
                return await apiService.GetAsync<List<MatchProcessedReportDTO>>($"api/matches/{matchID}/report?playerID={playerID}", forceRefresh: forceRefresh);
            }
        }
    }
}
