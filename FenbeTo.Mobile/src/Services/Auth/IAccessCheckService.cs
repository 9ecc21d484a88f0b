/*
 * Declares synchronous yes-or-no role and permission checks, so callers can gate actions without
 * awaiting any call.
 */
namespace FenbeTo.Mobile.Services.Auth
{
    public interface IAccessCheckService
    {
        bool IsAcademyDirector();

        bool IsCoach();

        bool IsPlayer();

        bool IsParent();

        bool CanCreateLocation();

        bool CanCreateAcademyEvent();

        bool CanCreateSquad();

        bool CanCreateInvoice();
    }
}
