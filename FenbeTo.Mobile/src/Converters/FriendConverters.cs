using System;
using System.Globalization;
using FenbeTo.DTO.Shared;
using FenbeTo.Mobile.Helpers;

namespace FenbeTo.Mobile.Converters
{
    /// <summary>
    /// True when the signed-in user sent the friend request (it waits on the other person).
    /// </summary>
    public class RequestedFriendConverter : OneWayConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            => value is PendingFriendDTO friend && friend.RequestingFriendID == Settings.UserID;
    }

    /// <summary>
    /// The other person of a friend request: parameter friendimage, friendname or academyname.
    /// </summary>
    public class PendingFriendConverter : OneWayConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is not PendingFriendDTO f)
                return null;
            bool sentByMe = f.RequestingFriendID == Settings.UserID;
            switch (parameter as string)
            {
                case "friendimage":
                    return sentByMe ? f.RequestedFriendImageURL : f.REquestingFriendImageURL;
                case "friendname":
                    return sentByMe ? f.RequestedFriendFirstName + " " + f.RequestedFriendLastName
                                    : f.REquestingFriendFirstName + " " + f.REquestingFriendLastName;
                case "academyname":
                    return sentByMe ? f.RequestedFriendAcademyName : f.REquestingFriendAcademyName;
                default:
                    return null;
            }
        }
    }

    /// <summary>
    /// The report / block menu of a post is offered only on other people's posts.
    /// </summary>
    public class CanSeeMoreConverter : OneWayConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            => value is string authorID && authorID != Settings.UserID;
    }
}
