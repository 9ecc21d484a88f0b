/*
 * Declares one call that sends a support DTO and returns a SupportDTO.
 */
using FenbeTo.DTO.Shared;
using System.Threading.Tasks;

namespace FenbeTo.Mobile.Services
{
    public interface ISupportService
    {
        Task<SupportDTO> CreateSupportTicket(SupportDTO support);
    }
}
