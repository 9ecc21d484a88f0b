/*
 * Declares asynchronous sign-up calls to an academy: looking up the academy by ID, checking a
 * username or email, and registering one of three account kinds.
 */
using FenbeTo.DTO.Core;
using System.Threading.Tasks;

namespace FenbeTo.Mobile.Services.Auth
{
    public interface IRegistrationService
    {
        Task<AcademyDetailsDTO> GetAcademyByID(int academyID);

        Task<string> GetUsernameExist(string username);

        Task<string> GetEmailExist(string email);

        /// <summary>
        /// Each register call takes the academy ID apart from the DTO and returns a DTO of the same
        /// type as its input.
        /// </summary>
        Task<RegisteredCoachDTO> RegisterCoach(int academyID, RegisteredCoachDTO coachDTO);

        Task<RegisteredParentDTO> RegisterParent(int academyID, RegisteredParentDTO parentDTO);

        Task<RegisteredPlayerDTO> RegisterPlayer(int academyID, RegisteredPlayerDTO playerDTO);
    }
}
