/*
 * Shapes a Friendship record for pending-request views by flattening each user's name, image and
 * academy name into PendingFriendDTO. The selector reads through the RequestedFriend and
 * REquestingFriend navigations. MapToModel writes back only the scalar friendship columns, so the
 * flattened profile fields only flow from the record to the DTO.
 */
using FenbeTo.DTO.Shared.Infrastructure;
using FenbeTo.Models;
using System;
using System.Linq.Expressions;

namespace FenbeTo.DTO.Shared
{
    public class PendingFriendDTO
    {
        public int ID { get; set; }
        public string RequestingFriendID { get; set; }
        public string RequestedFriendID { get; set; }
        public int FriendshipStatusID { get; set; }
        public bool CanDelete { get; set; }

        /// <summary>
        /// The selector fills these from the RequestedFriend navigation and leaves a field null
        /// when that user, or that user's academy, is missing.
        /// </summary>
        public string RequestedFriendFirstName { get; set; }
        public string RequestedFriendLastName { get; set; }
        public string RequestedFriendImageURL { get; set; }
        public string RequestedFriendAcademyName { get; set; }

        public string REquestingFriendFirstName { get; set; }
        public string REquestingFriendLastName { get; set; }
        public string REquestingFriendImageURL { get; set; }
        public string REquestingFriendAcademyName { get; set; }
    }

    public class PendingFriendMapper : MapperBase<Friendship, PendingFriendDTO>
    {
        public override Expression<System.Func<Friendship, PendingFriendDTO>> SelectorExpression
        {
            get
            {
                // Each profile field uses an explicit null test instead of ?. because C# does not
                // allow the null-propagating operator inside an expression tree. When the
                // expression is compiled and run, a missing friend or academy gives null rather
                // than an exception.
                return p => new PendingFriendDTO
                {
                    ID = p.ID,
                    RequestingFriendID = p.RequestingFriendID,
                    RequestedFriendID = p.RequestedFriendID,
                    FriendshipStatusID = p.FriendshipStatusID,
                    CanDelete = p.CanDelete,

                    RequestedFriendFirstName = p.RequestedFriend != null ? p.RequestedFriend.FirstName : null,
                    RequestedFriendLastName = p.RequestedFriend != null ? p.RequestedFriend.LastName : null,
                    RequestedFriendImageURL = p.RequestedFriend != null ? p.RequestedFriend.ImageURL : null,
                    RequestedFriendAcademyName = p.RequestedFriend != null && p.RequestedFriend.Academy != null ? p.RequestedFriend.Academy.Name : null,

                    REquestingFriendFirstName = p.REquestingFriend != null ? p.REquestingFriend.FirstName : null,
                    REquestingFriendLastName = p.REquestingFriend != null ? p.REquestingFriend.LastName : null,
                    REquestingFriendImageURL = p.REquestingFriend != null ? p.REquestingFriend.ImageURL : null,
                    REquestingFriendAcademyName = p.REquestingFriend != null && p.REquestingFriend.Academy != null ? p.REquestingFriend.Academy.Name : null,
                };
            }
        }

        /// <summary>
        /// Copies the five friendship columns onto the given model, ID included. The eight profile
        /// fields are ignored, so a changed name in the DTO has no effect on the record.
        /// </summary>
        public override void MapToModel(PendingFriendDTO dto, Friendship model)
        {
            model.ID = dto.ID;
            model.RequestingFriendID = dto.RequestingFriendID;
            model.RequestedFriendID = dto.RequestedFriendID;
            model.FriendshipStatusID = dto.FriendshipStatusID;
            model.CanDelete = dto.CanDelete;
        }
    }

}
