/*
 * Maps an action recorded during a live stream to LiveStreamActionDTO. An action is a moment in
 * the video with a tag, and it may be linked to a player. The DTO adds the player's names and
 * image and the tag's name and highlight flag. Writing back copies only the action's own fields
 * and keys.
 */
using FenbeTo.DTO.Shared.Infrastructure;
using FenbeTo.Models;
using System;
using System.Linq.Expressions;

namespace FenbeTo.DTO.Shared
{
    public class LiveStreamActionDTO
    {
        public int ID { get; set; }
        public TimeSpan VideoElapsedTime { get; set; }
        public DateTime RecordedTime { get; set; }
        /// <summary>
        /// PlayerID is a string key, unlike the integer IDs elsewhere. PlayerName is stored on the
        /// action itself and is separate from the linked player's first and last name.
        /// </summary>
        public String PlayerID { get; set; }
        public string PlayerFirstName { get; set; }
        public string PlayerLastName { get; set; }
        public string PlayerImageURL { get; set; }
        public string PlayerName { get; set; }
        public int LiveStreamID { get; set; }
        public int StreamTagID { get; set; }
        public string StreamTagName { get; set; }
        public bool StreamTagIsPartOfHighlight { get; set; }
    }

    public class LiveStreamActionMapper : MapperBase<LiveStreamAction, LiveStreamActionDTO>
    {
        /// <summary>
        /// When StreamTag is missing, StreamTagIsPartOfHighlight falls back to false rather than
        /// null, because the DTO property is a plain bool.
        /// </summary>
        public override Expression<Func<LiveStreamAction, LiveStreamActionDTO>> SelectorExpression => (p) => new LiveStreamActionDTO()
        {
            ID = p.ID,
            VideoElapsedTime = p.VideoElapsedTime,
            RecordedTime = p.RecordedTime,
            PlayerID = p.PlayerID,
            PlayerFirstName = p.Player != null ? p.Player.FirstName : null,
            PlayerLastName = p.Player != null ? p.Player.LastName : null,
            PlayerImageURL = p.Player != null ? p.Player.ImageURL : null,
            PlayerName = p.PlayerName,
            LiveStreamID = p.LiveStreamID,
            StreamTagID = p.StreamTagID,
            StreamTagName = p.StreamTag != null ? p.StreamTag.Name : null,
            StreamTagIsPartOfHighlight = p.StreamTag != null ? p.StreamTag.IsPartOfHighlight : false
        };

        public override void MapToModel(LiveStreamActionDTO dto, LiveStreamAction model)
        {
            model.ID = dto.ID;
            model.VideoElapsedTime = dto.VideoElapsedTime;
            model.RecordedTime = dto.RecordedTime;
            model.PlayerID = dto.PlayerID;
            model.PlayerName = dto.PlayerName;
            model.LiveStreamID = dto.LiveStreamID;
            model.StreamTagID = dto.StreamTagID;
        }

    }
}
