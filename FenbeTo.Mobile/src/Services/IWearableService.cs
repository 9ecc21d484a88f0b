/*
 * Declares reading a player's tracker uploads and the aggregated data for one upload by its ID.
 */
using FenbeTo.DTO.Core;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace FenbeTo.Mobile.Services
{
    public interface IWearableService
    {
        Task<List<TrackerUploadDTO>> GetPlayerTrackerList(string playerID, bool forceRefresh = false);

        Task<List<PlayerDataAggregateDTO>> GetPlayerData(string playerID, int uploadID, bool forceRefresh = false);
    }
}
