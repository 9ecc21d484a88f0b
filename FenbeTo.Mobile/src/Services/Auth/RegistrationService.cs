/*
 * Wraps the backend's registration endpoints. Each method builds a relative route from an academy
 * ID, email or username and passes it to the injected IApiService, then returns that call's result
 * unchanged. Lookups use GetAsync, and registrations post a DTO and return the server's reply. The
 * only state is the shared api service, supplied once through the constructor.
 */
using FenbeTo.DTO.Core;

using System.Threading.Tasks;

namespace FenbeTo.Mobile.Services.Auth
{
    public class RegistrationService : IRegistrationService
    {
        private IApiService apiService;

        public RegistrationService(IApiService apiService)
        {
            this.apiService = apiService;
        }

        public async Task<AcademyDetailsDTO> GetAcademyByID(int academyID)
        {
            // Only this lookup passes a third argument; how it and the false flag affect the
            // request is decided inside IApiService.
            var result = await apiService.GetAsync<AcademyDetailsDTO>($"api/registration/{academyID}/academy", false, true);

            return result;
        }

        public async Task<string> GetEmailExist(string email)
        {
            // The email is appended to the route as given; what the returned string means is set
            // by the server.
            var result = await apiService.GetAsync<string>("api/registration/email/" + email, false);

            return result;
        }

        public async Task<string> GetUsernameExist(string username)
        {
            var result = await apiService.GetAsync<string>("api/registration/username/" + username, false);

            return result;
        }

        public async Task<RegisteredCoachDTO> RegisterCoach(int academyID, RegisteredCoachDTO coachDTO)
        {
            // The academy ID goes in the route and the DTO in the request body; parent and player
            // registration below follow the same pattern.
            var result = await apiService.PostAsync($"api/registration/{academyID}/coach", coachDTO);

            return result;
        }

        public async Task<RegisteredParentDTO> RegisterParent(int academyID, RegisteredParentDTO parentDTO)
        {
            var result = await apiService.PostAsync($"api/registration/{academyID}/parent", parentDTO);

            return result;
        }

        public async Task<RegisteredPlayerDTO> RegisterPlayer(int academyID, RegisteredPlayerDTO playerDTO)
        {
            var result = await apiService.PostAsync($"api/registration/{academyID}/player", playerDTO);

            return result;
        }
    }
}
