/*
 * Maps division types to DTOs and back. Both directions copy ID and Name, so MapToModel also
 * overwrites the target entity's key with the DTO's.
 */
using FenbeTo.DTO.Shared.Infrastructure;
using FenbeTo.Models;
using System;
using System.Linq.Expressions;

namespace FenbeTo.DTO.Shared
{
    public class DivisionTypeMapper : MapperBase<DivisionType, DivisionTypeDTO>
    {
        public override Expression<Func<DivisionType, DivisionTypeDTO>> SelectorExpression
        {
            get
            {
                return p => new DivisionTypeDTO
                {
                    ID = p.ID,
                    Name = p.Name
                };
            }
        }

        public override void MapToModel(DivisionTypeDTO dto, DivisionType model)
        {
            model.ID = dto.ID;
            model.Name = dto.Name;
        }
    }
}
