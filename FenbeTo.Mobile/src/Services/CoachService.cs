/*
 * Fetches the list of coaches from the api/coaches endpoint through IApiService and returns them
 * as user DTOs.
 */
using FenbeTo.DTO.Shared;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace FenbeTo.Mobile.Services
{
    public class CoachService : ICoachService
    {
        IApiService apiService;

        public CoachService(
            IApiService apiService)
        {
            this.apiService = apiService;
        }

        public async Task<List<ApplicationUserDTO>> GetCoaches()
        {
            return await apiService.GetAsync<List<ApplicationUserDTO>>($"api/coaches");
        }
    }
}
