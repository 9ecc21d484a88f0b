/*
 * Declares sign-in, sign-out, password and profile calls; IsUserLoggedIn is the only synchronous
 * member, so it can be checked without awaiting.
 */
using FenbeTo.DTO.Shared;
using System.Threading.Tasks;

namespace FenbeTo.Mobile.Services
{
    public interface IAuthService
    {
        Task<LoginResultModel> LoginUser(LoginModel logon);

        Task<bool> RefreshUser();

        Task<MeDTO> GetMe();

        Task<string> ResetPassword(string username);

        bool IsUserLoggedIn();

        Task<bool> LogOutUser();

        Task<string> ChangePassword(ChangePasswordDTO changePasswordDTO);

        Task<ApplicationUserDTO> UpdateUser(ApplicationUserDTO userDTO);
    }
}
