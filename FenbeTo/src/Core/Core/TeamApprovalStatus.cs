/*
 * Team approval states, implicitly numbered Pending 0, Approved 1 and Suspended 2.
 */
namespace FenbeTo.Core.Core
{
    public enum TeamApprovalStatus
    {
        Pending,
        Approved,
        Suspended,
    }
}
