/*
 * Lets a parent list users, link parents or players by numeric reference and check a player's
 * verification code. Each is one IApiService call whose result is returned unchanged.
 */
using FenbeTo.DTO.Shared;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace FenbeTo.Mobile.Services
{
    public class ParentService : IParentService
    {
        IApiService apiService;

        public ParentService(
            IApiService apiService)
        {
            this.apiService = apiService;
        }

        public async Task<List<ApplicationUserDTO>> GetParents()
        {
            return await apiService.GetAsync<List<ApplicationUserDTO>>($"api/players");
        }

        public async Task<bool> AddNewParent(int parentReference)
        {
            return await apiService.PostAsync<bool>($"api/parents/{parentReference}");
        }

        public async Task<bool> AddNewPlayer(int playerReference)
        {
            return await apiService.PostAsync<bool>($"api/parents/player/{playerReference}");
        }

        /// <summary>
        /// The reference goes in the path and the code in the query: 42 and 1234 give
        /// api/parents/code/42?verificationcode=1234.
        /// </summary>
        public async Task<bool> VerifyPlayerCode(int playerReference, int verificationCode)
        {
            return await apiService.PostAsync<bool>($"api/parents/code/{playerReference}?verificationcode={verificationCode}");
        }
    }
}
