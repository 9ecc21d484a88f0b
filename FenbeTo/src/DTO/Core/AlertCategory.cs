/*
 * Alert categories, implicitly numbered from Payment as 0 to InSession as 4.
 */
namespace FenbeTo.DTO.Core
{
    public enum AlertCategory
    {
        Payment,
        Questionnaire,
        FriendRequest,
        Assignment,
        InSession,
    }
}
