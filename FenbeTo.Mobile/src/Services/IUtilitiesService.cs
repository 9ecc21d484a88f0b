/*
 * Declares lookup calls for awards, test categories, gamification subcategories, incident types
 * and player positions, plus a storage access signature request.
 */
using FenbeTo.DTO.Core;
using FenbeTo.DTO.Shared;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace FenbeTo.Mobile.Services
{
    public interface IUtilitiesService
    {
        Task<List<AwardDTO>> GetSystemAwards(bool forceRefresh = false);

        Task<List<TestingCategoryDTO>> GetTestCategories(bool forceRefresh = false);

        Task<List<GamificationSubCategory_TDTO>> GetGamificationSubCategories(bool forceRefresh = false);

        /// <summary>
        /// The only call here without a forceRefresh flag.
        /// </summary>
        Task<SASDTO> GetBlobStorageSas();

        Task<List<IncidentType_TDTO>> GetIncidentTypes(bool forceRefresh = false);

        /// <summary>
        /// academyID is optional and defaults to 0.
        /// </summary>
        Task<List<Position_TDTO>> GetPlayerPositions(int academyID = 0, bool forceRefresh = false);
    }
}
