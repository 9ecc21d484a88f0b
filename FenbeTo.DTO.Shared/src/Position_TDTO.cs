/*
 * Maps a per-language position name (PlayerPosition_T) to Position_TDTO, adding the parent
 * PlayerPosition's name and colours for display, and writes only the translation's own fields
 * back.
 */
using System;
using System.Linq.Expressions;
using FenbeTo.DTO.Shared.Infrastructure;
using FenbeTo.Models;

namespace FenbeTo.DTO.Shared
{
    public class Position_TDTO
    {
        public int ID { get; set; }
        
        public int PositionID { get; set; }

        public int LanguageID { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// This and the two colour fields are null when PlayerPosition is null, and MapToModel
        /// ignores them, so editing them on the DTO cannot change the parent position.
        /// </summary>
        public string PlayerPositionName { get; set; }
        
        public string PlayerPositionBaseColour{ get; set; }

        public string PlayerPositionTextColour { get; set; }
    }

    public class Position_TMapper :
        MapperBase<PlayerPosition_T, Position_TDTO> 
    {
        public override Expression<Func<PlayerPosition_T, Position_TDTO>> SelectorExpression => p => new Position_TDTO
        {
            ID = p.ID,
            PositionID = p.PositionID,
            LanguageID = p.LanguageID,
            Name = p.Name,
            PlayerPositionName = p.PlayerPosition == null ? null : p.PlayerPosition.Name,
            PlayerPositionBaseColour = p.PlayerPosition == null ? null : p.PlayerPosition.BaseColour,
            PlayerPositionTextColour = p.PlayerPosition == null ? null : p.PlayerPosition.TextColour,
        };

        /// <summary>
        /// Writes back only ID, PositionID, LanguageID and the translated Name.
        /// </summary>
        public override void MapToModel(Position_TDTO dto, PlayerPosition_T model)
        {
            model.ID = dto.ID;
            model.PositionID = dto.PositionID;
            model.LanguageID = dto.LanguageID;
            model.Name = dto.Name;
        }
    }
}
