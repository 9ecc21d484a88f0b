using FenbeTo.DTO.Shared.Infrastructure;
using FenbeTo.Models;
using System;
using System.Linq.Expressions;

// A DTO is a Data Transfer Object. The purpose of this is to rearrange the 
// available data in a format that I would like to parse off the Api call.
// 
// We are not really going to mess about on the DTO classes too much. We should 
// get the exact result we seek from the Mapper and so prefer to  use that logic 
// rather than the specific layout of the DTO's.
namespace FenbeTo.DTO.Shared
{

    /// <summary>
    /// One award given to a player within a squad; DateAssigned may be null.
    /// </summary>
    public class PlayerAwardDTO
    {
        public int ID { get; set; }
        public string PlayerID { get; set; }
        public int AwardID { get; set; }
        public int SquadID { get; set; }
        public DateTime? DateAssigned { get; set; }
        public string CoachComment { get; set; }
    }

    /// <summary>
    /// The selector reads six fields from the record; MapToModel writes five of them back.
    /// </summary>
    public class PlayerAwardMapper : MapperBase<PlayerAwards, PlayerAwardDTO>
    {
        public override Expression<System.Func<PlayerAwards, PlayerAwardDTO>> SelectorExpression
        {
            get
            {
                return p => new PlayerAwardDTO
                {
                    ID = p.ID,
                    PlayerID = p.PlayerID,
                    AwardID = p.AwardID,
                    SquadID = p.SquadID,
                    DateAssigned = p.DateAssigned,
                    CoachComment = p.CoachComment
                };
            }
        }

        /// <summary>
        /// Overwrites the identifying fields and date on the record with the caller's values.
        /// </summary>
        public override void MapToModel(PlayerAwardDTO dto, PlayerAwards model)
        {
            model.ID = dto.ID;
            model.PlayerID = dto.PlayerID;
            model.AwardID = dto.AwardID;
            model.SquadID = dto.SquadID;
            model.DateAssigned = dto.DateAssigned;
        }
    }

}
