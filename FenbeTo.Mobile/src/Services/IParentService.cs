/*
 * Declares parent-list and linking calls; linking and verification take integer references and
 * answer only with a bool.
 */
using FenbeTo.DTO.Shared;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace FenbeTo.Mobile.Services
{
    public interface IParentService
    {
        Task<List<ApplicationUserDTO>> GetParents();

        Task<bool> AddNewParent(int parentReference);

        Task<bool> AddNewPlayer(int playerReference);

        Task<bool> VerifyPlayerCode(int playerReference, int verificationCode);
    }
}
