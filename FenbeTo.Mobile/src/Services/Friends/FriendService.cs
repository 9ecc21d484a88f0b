using FenbeTo.DTO.Shared;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace FenbeTo.Mobile.Services.Friends
{
    /// <summary>
    /// Thin wrapper over the friends and message-group endpoints; failures come back as null.
    /// </summary>
    public class FriendService : IFriendService
    {
        IApiService apiService;

        public FriendService(IApiService apiService)
        {
            this.apiService = apiService;
        }

        /// <summary>
        /// One row per friend and one per group the user belongs to, told apart by IsGroup.
        /// </summary>
        public async Task<List<FriendDTO>> GetFriends()
        {
            return await apiService.GetAsync<List<FriendDTO>>("api/friends");
        }

        public async Task<List<PendingFriendDTO>> GetPendingFriends()
        {
            return await apiService.GetAsync<List<PendingFriendDTO>>("api/friends/pending");
        }

        public async Task<List<SearchFriendDTO>> SearchFriends(string name)
        {
            return await apiService.GetAsync<List<SearchFriendDTO>>($"api/friends/search?name={Uri.EscapeDataString(name ?? "")}");
        }

        /// <summary>
        /// An empty reply means the request was sent; any text is the reason it was not.
        /// </summary>
        public async Task<string> SendFriendRequest(string userID)
        {
            return await apiService.PostAsync<string>($"api/friends/{userID}");
        }

        /// <summary>
        /// "true" means the answer was recorded.
        /// </summary>
        public async Task<string> PostAcceptDeclineFriends(int friendID, string status)
        {
            return await apiService.PostAsync<string>($"api/friends/{friendID}/{status}");
        }

        public async Task<MessageGroupDTO> GetGroup(int groupID)
        {
            return await apiService.GetAsync<MessageGroupDTO>($"api/groups/{groupID}");
        }

        public async Task<List<ApplicationUserDTO>> GetGroupMembers(int groupID)
        {
            return await apiService.GetAsync<List<ApplicationUserDTO>>($"api/groups/{groupID}/members");
        }

        /// <summary>
        /// Replaces the whole member list; "true" means it was saved.
        /// </summary>
        public async Task<string> UpdateGroupMembers(int groupID, List<string> friendsList)
        {
            return await apiService.PostAsync<List<string>, string>($"api/groups/{groupID}/members", friendsList);
        }

        public async Task<MessageGroupDTO> CreateMessageGroup(MessageGroupDTO messageGroup)
        {
            return await apiService.PostAsync<MessageGroupDTO>("api/groups", messageGroup);
        }
    }
}
