/*
 * Declares asynchronous friend-list and message-group calls; most writes answer with only a
 * string, while group reads and creation return DTOs.
 */
using FenbeTo.DTO.Shared;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace FenbeTo.Mobile.Services.Friends
{
    public interface IFriendService
    {
        Task<List<FriendDTO>> GetFriends();

        Task<List<PendingFriendDTO>> GetPendingFriends();

        Task<List<SearchFriendDTO>> SearchFriends(string name);

        Task<string> SendFriendRequest(string userID);

        /// <summary>
        /// The accept-or-decline choice is passed as free text in status, so the interface itself
        /// does not limit which values are allowed.
        /// </summary>
        Task<string> PostAcceptDeclineFriends(int friendID, string status);

        Task<MessageGroupDTO> GetGroup(int groupID);

        Task<List<ApplicationUserDTO>> GetGroupMembers(int groupID);

        /// <summary>
        /// Members are passed as a list of strings, keyed by the group ID.
        /// </summary>
        Task<string> UpdateGroupMembers(int groupID, List<string> friendsList);

        Task<MessageGroupDTO> CreateMessageGroup(MessageGroupDTO messageGroup);
    }
}
