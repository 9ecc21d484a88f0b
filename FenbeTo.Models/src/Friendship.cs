using System;

namespace FenbeTo.Models
{
    public class Friendship
    {
        public int ID { get; set; }
        public string RequestingFriendID { get; set; }
        public string RequestedFriendID { get; set; }
        public int FriendshipStatusID { get; set; }
        public bool CanDelete { get; set; }
        public ApplicationUser RequestedFriend { get; set; }
        /// <summary>
        /// ApplicationUser names this navigation in its InverseProperty with this exact spelling.
        /// </summary>
        public ApplicationUser REquestingFriend { get; set; }
    }
}
