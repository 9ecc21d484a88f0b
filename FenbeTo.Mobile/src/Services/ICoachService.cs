/*
 * Declares one asynchronous call returning the coaches as user DTOs.
 */
using FenbeTo.DTO.Shared;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace FenbeTo.Mobile.Services
{
    public interface ICoachService
    {
        Task<List<ApplicationUserDTO>> GetCoaches();
    }
}
