/*
 * Lets a coach assign an award to a player for a session: the PlayerAwardDTO is posted with the
 * session ID in the path, and the server's reply is returned.
 */
using FenbeTo.DTO.Shared;
using System;
using System.Threading.Tasks;

namespace FenbeTo.Mobile.Services
{
    public class AwardService : IAwardService
    {
        IApiService apiService;

        public AwardService(
            IApiService apiService)
        {
            this.apiService = apiService;
        }

        public async Task<PlayerAwardDTO> CoachAssignAward(int sessionID, PlayerAwardDTO playerAward) {
            return await apiService.PostAsync<PlayerAwardDTO>($"api/awards/assign/{sessionID}", playerAward);
        }
    }
}
