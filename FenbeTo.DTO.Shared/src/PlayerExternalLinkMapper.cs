/*
 * Maps PlayerExternalLink records to and from PlayerExternalLinkDTO, copying the same five fields
 * in both directions. A record mapped to a DTO and back therefore keeps its ID, name, URL, player
 * and link type.
 */
using FenbeTo.DTO.Shared.Infrastructure;
using FenbeTo.Models;
using System;
using System.Linq.Expressions;

namespace FenbeTo.DTO.Shared
{
    public class PlayerExternalLinkMapper : MapperBase<PlayerExternalLink, PlayerExternalLinkDTO>
    {
        public override Expression<System.Func<PlayerExternalLink, PlayerExternalLinkDTO>> SelectorExpression
        {
            get
            {
                return p => new PlayerExternalLinkDTO
                {
                    ID = p.ID,
                    Name = p.Name,
                    URL = p.URL,
                    PlayerID = p.PlayerID,
                    LinkType = p.LinkType
                };
            }
        }

        /// <summary>
        /// Overwrites the fields of the model in place rather than creating a new record, so the
        /// caller supplies the target and owns it.
        /// </summary>
        public override void MapToModel(PlayerExternalLinkDTO dto, PlayerExternalLink model)
        {
            model.ID = dto.ID;
            model.Name = dto.Name;
            model.URL = dto.URL;
            model.PlayerID = dto.PlayerID;
            model.LinkType = dto.LinkType;
        }
    }

}
