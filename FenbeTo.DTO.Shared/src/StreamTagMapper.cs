/*
 * Maps the StreamTag model to StreamTagDTO and back, copying the same eight fields in both
 * directions. A DTO read through the selector and passed unchanged to MapToModel therefore leaves
 * those model fields as they were.
 */
using System;
using System.Linq.Expressions;
using FenbeTo.DTO.Shared.Infrastructure;
using FenbeTo.Models;

namespace FenbeTo.DTO.Shared
{
    public class StreamTagMapper : MapperBase<StreamTag, StreamTagDTO>
    {
        public override Expression<Func<StreamTag, StreamTagDTO>> SelectorExpression
        {
            get
            {
                // Being an expression tree rather than a compiled delegate, this projection can be
                // handed to an IQueryable Select for translation by its provider.
                return p => new StreamTagDTO
                {
                    ID = p.ID,
                    Name = p.Name,
                    IsPartOfHighlight = p.IsPartOfHighlight,
                    IsAGoal = p.IsAGoal,
                    IsOpponentGoal = p.IsOpponentGoal,
                    SelectPlayer = p.SelectPlayer,
                    IsActive = p.IsActive,
                    AcademyID = p.AcademyID
                };
            }
        }

        public override void MapToModel(StreamTagDTO dto, StreamTag model)
        {
            // ID is copied along with the other fields, so the model's key is replaced by the
            // DTO's.
            model.ID = dto.ID;
            model.Name = dto.Name;
            model.IsPartOfHighlight = dto.IsPartOfHighlight;
            model.IsAGoal = dto.IsAGoal;
            model.IsOpponentGoal = dto.IsOpponentGoal;
            model.SelectPlayer = dto.SelectPlayer;
            model.IsActive = dto.IsActive;
            model.AcademyID = dto.AcademyID;
        }
    }
}
