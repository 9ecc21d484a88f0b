/*
 * Queue kinds, implicitly numbered from Event as 0 through NewComment as 7.
 */
namespace FenbeTo.DTO.Core
{
    public enum PNQueueType
    {
        Event,
        FriendRequest,
        FriendAccept,
        Invoice,
        NewPlayerRegistration,
        NewCoachRegistration,
        NewPost,
        NewComment,
    }
}
