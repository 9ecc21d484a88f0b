/*
 * Fetches reference data (incident types, awards, gamification subcategories, test categories and
 * player positions) and a blob storage SAS through IApiService. The reference lists default to
 * forceRefresh false and so may come from the cache.
 */
using FenbeTo.DTO.Core;
using FenbeTo.DTO.Shared;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace FenbeTo.Mobile.Services
{
    public class UtilitiesService : IUtilitiesService
    {
        IApiService apiService;

        public UtilitiesService(IApiService apiService)
        {
            this.apiService = apiService;
        }

        /// <summary>
        /// Uses the GetAsync defaults, so the SAS is always requested fresh and the bearer token is
        /// sent.
        /// </summary>
        public async Task<SASDTO> GetBlobStorageSas()
        {
            return await apiService.GetAsync<SASDTO>("api/utilities/sas");
        }

        public async Task<List<IncidentType_TDTO>> GetIncidentTypes(bool forceRefresh = false)
        {
            return await apiService.GetAsync<List<IncidentType_TDTO>>("api/incidents/types", forceRefresh: forceRefresh);
        }

        public async Task<List<AwardDTO>> GetSystemAwards(bool forceRefresh = false)
        {
            return await apiService.GetAsync<List<AwardDTO>>("api/utilities/awards", forceRefresh: forceRefresh);
        }

        public async Task<List<GamificationSubCategory_TDTO>> GetGamificationSubCategories(bool forceRefresh = false)
        {
            return await apiService.GetAsync<List<GamificationSubCategory_TDTO>>("api/utilities/gamificationsubcategories", forceRefresh: forceRefresh);
        }

        public async Task<List<TestingCategoryDTO>> GetTestCategories(bool forceRefresh = false)
        {
            return await apiService.GetAsync<List<TestingCategoryDTO>>("api/utilities/testcategories", forceRefresh: forceRefresh);
        }

        /// <summary>
        /// academyID is always in the query, as 0 when omitted, so each academy is cached under its
        /// own key.
        /// </summary>
        public async Task<List<Position_TDTO>> GetPlayerPositions(int academyID = 0, bool forceRefresh = false)
        {
            return await apiService.GetAsync<List<Position_TDTO>>($"api/utilities/playerpositions?academyID={academyID}", forceRefresh: forceRefresh);
        }
    }
}
