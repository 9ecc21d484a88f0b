/*
 * Converts between the SquadGroup model and SquadGroupDTO. The selector projects a model into a
 * new DTO, and MapToModel copies the DTO's three fields back onto an existing model.
 */
using System;
using System.Linq.Expressions;
using FenbeTo.DTO.Shared.Infrastructure;
using FenbeTo.Models;

namespace FenbeTo.DTO.Shared
{
    public class SquadGroupMapper : MapperBase<SquadGroup, SquadGroupDTO>
    {
        public override Expression<Func<SquadGroup, SquadGroupDTO>> SelectorExpression
        {
            get
            {
                // As an expression tree, this projection can be passed to an IQueryable Select and
                // translated by its provider.
                return p => new SquadGroupDTO
                {
                    ID = p.ID,
                    Name = p.Name,
                    UseIconV1 = p.UseIconV1
                };
            }
        }

        public override void MapToModel(SquadGroupDTO dto, SquadGroup model)
        {
            model.ID = dto.ID;
            model.Name = dto.Name;
            model.UseIconV1 = dto.UseIconV1;
        }
    }
}
