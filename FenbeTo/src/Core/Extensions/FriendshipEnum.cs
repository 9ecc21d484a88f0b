/*
 * Friendship states: Friends follows RequestSent, which is 2, so Friends takes the value 3.
 */
namespace FenbeTo.Core.Extensions
{
    public enum FriendshipEnum
    {
        PendingApproval = 1,
        RequestSent = 2,
        Friends,
    }
}
