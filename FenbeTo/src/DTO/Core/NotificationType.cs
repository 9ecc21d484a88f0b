/*
 * Notification kinds, implicitly numbered from FriendRequest as 0. Invoice, the sixteenth member,
 * is 15, so inserting a member earlier shifts every later value.
 */
namespace FenbeTo.DTO.Core
{
    public enum NotificationType
    {
        FriendRequest,
        RequestAccepted,
        AddedToGroup,
        RemovedFromGroup,
        NewPost,
        NewComment,
        NewEvent,
        UpdatedEvent,
        NewMessage,
        NewMatch,
        UpdatedMatch,
        NewIncident,
        ReceivedRSVP,
        PlayerRegistration,
        CoachRegistration,
        Invoice,
    }
}
