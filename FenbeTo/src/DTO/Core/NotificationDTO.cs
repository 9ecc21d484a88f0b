/*
 * Carries a notification's type, the user, squad and academy names, a message ID and text, and a
 * group-message flag. NotificationTypes supplies string constants for the type.
 */
namespace FenbeTo.DTO.Core
{
    public class NotificationDTO
    {
        public string NotificationType { get; set; }

        public string UserName { get; set; }

        public string SquadName { get; set; }

        public string AcademyName { get; set; }

        public bool IsGroupMessage { get; set; }

        public int MessageID { get; set; }

        public string MessageText { get; set; }

        /// <summary>
        /// NotType holds the type as a NotificationType value next to the NotificationType string,
        /// and nothing here keeps the two in step.
        /// </summary>
        public NotificationType NotType { get; set; }
    }

    public sealed class NotificationTypes
    {
        public const string FriendRequest = nameof(FriendRequest);
        public const string RequestAccepted = nameof(RequestAccepted);
        public const string AddedToGroup = nameof(AddedToGroup);
        public const string NewPost = nameof(NewPost);
        public const string NewEvent = nameof(NewEvent);
        public const string NewMessage = nameof(NewMessage);
        public const string NewMatch = nameof(NewMatch);
        public const string EventRSVP = nameof(EventRSVP);
        public const string ImageUploaded = nameof(ImageUploaded);
        /// <summary>
        /// Each nameof constant equals its own name (FriendRequest is "FriendRequest"), but
        /// PlayerReg is "PlayerRegistration" and CoachReg is "CoachRegistration".
        /// </summary>
        public const string PlayerReg = "PlayerRegistration";
        public const string CoachReg = "CoachRegistration";
    }
}
