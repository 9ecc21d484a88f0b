/*
 * Reads and saves players' physical and profile test results through IApiService; both reads
 * always bypass the cache.
 */
using FenbeTo.DTO.Core;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace FenbeTo.Mobile.Services
{
    public class TestingService : ITestingService
    {
        IApiService apiService;

        public TestingService(IApiService apiService)
        {
            this.apiService = apiService;
        }

        /// <summary>
        /// All three IDs become path segments, so 4, 2 and 9 give api/physicaltesting/4/2/9; the
        /// update posts to the same route.
        /// </summary>
        public async Task<List<PhysicalTestResultDTO>> GetPhysicalTestPlayers(int historyID, int testID, int resultID)
        {
            return await apiService.GetAsync<List<PhysicalTestResultDTO>>($"api/physicaltesting/{historyID}/{testID}/{resultID}", forceRefresh: true);
        }

        public async Task<List<ProfileTestResultDTO>> GetPlayerProfileTest(int historyID, string playerID)
        {
            return await apiService.GetAsync<List<ProfileTestResultDTO>>($"api/profiletesting/{historyID}/{playerID}", forceRefresh: true);
        }

        public async Task<string> UpdatePhysicalTestPlayers(int historyID, int testID, int resultID, List<PhysicalTestResultDTO> physicalTests)
        {
            return await apiService.PostAsync<List<PhysicalTestResultDTO>,string>($"api/physicaltesting/{historyID}/{testID}/{resultID}", physicalTests);
        }

        /// <summary>
        /// Returns the task directly instead of awaiting it, which gives callers the same result as
        /// the async methods above.
        /// </summary>
        public Task<string> UpdatePlayerProfileTest(int historyID, string playerID, List<ProfileTestResultDTO> profileTests)
        {
            return apiService.PostAsync<List<ProfileTestResultDTO>, string>($"api/profiletesting/{historyID}/{playerID}", profileTests);
        }
    }
}
