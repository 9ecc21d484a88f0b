/*
 * Reads a player's tracker uploads, and the aggregated data of one upload, through IApiService.
 */
using FenbeTo.DTO.Core;
using FenbeTo.DTO.Shared;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace FenbeTo.Mobile.Services
{
    public class WearableService : IWearableService
    {
        IApiService apiService;

        public WearableService(IApiService apiService)
        {
            this.apiService = apiService;
        }

        /// <summary>
        /// Period data is cached for 2 days instead of ApiService's default 7, and is served from
        /// the cache within that time when forceRefresh is false.
        /// </summary>
        public async Task<List<PlayerDataAggregateDTO>> GetPlayerData(string playerID, int uploadID, bool forceRefresh = false)
        {
            return await apiService.GetAsync<List<PlayerDataAggregateDTO>>($"api/wearables/{playerID}/period/{uploadID}", forceRefresh: forceRefresh, expiryTime: System.TimeSpan.FromDays(2));
        }

        public async Task<List<TrackerUploadDTO>> GetPlayerTrackerList(string playerID, bool forceRefresh = false)
        {
            return await apiService.GetAsync<List<TrackerUploadDTO>>($"api/wearables/{playerID}", forceRefresh: forceRefresh);
        }
    }
}
