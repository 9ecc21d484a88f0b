/*
 * Declares reading and saving test results: physical tests are addressed by history, test and
 * result IDs, and profile tests by history ID and player ID.
 */
using FenbeTo.DTO.Core;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace FenbeTo.Mobile.Services
{
    public interface ITestingService
    {
        Task<List<PhysicalTestResultDTO>> GetPhysicalTestPlayers(int historyID, int testID, int resultID);

        Task<List<ProfileTestResultDTO>> GetPlayerProfileTest(int historyID, string playerID);

        /// <summary>
        /// Both updates send the whole list back and answer with a string.
        /// </summary>
        Task<string> UpdatePhysicalTestPlayers(int historyID, int testID, int resultID, List<PhysicalTestResultDTO> physicalTests);

        Task<string> UpdatePlayerProfileTest(int historyID, string playerID, List<ProfileTestResultDTO> profileTests);
    }
}
