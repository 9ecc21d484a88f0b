/*
 * Posts a support request through IApiService and returns the server's reply as a SupportDTO, or
 * null when ApiService swallows a failure.
 */
using FenbeTo.DTO.Core;
using FenbeTo.DTO.Shared;
using System.Threading.Tasks;

namespace FenbeTo.Mobile.Services
{
    public class SupportService : ISupportService
    {
        IApiService apiService;

        public SupportService(IApiService apiService)
        {
            this.apiService = apiService;
        }

        public async Task<SupportDTO> CreateSupportTicket(SupportDTO support)
        {
            return await apiService.PostAsync("api/support", support);
        }
    }
}
