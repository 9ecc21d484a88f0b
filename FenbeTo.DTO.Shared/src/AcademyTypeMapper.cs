/*
 * Projects AcademyType to AcademyTypeDTO through an expression that LINQ queries can translate. It
 * also copies ID and Name back onto an existing model, overwriting both.
 */
using FenbeTo.DTO.Shared.Infrastructure;
using FenbeTo.Models;
using System;
using System.Linq.Expressions;

namespace FenbeTo.DTO.Shared
{
    public class AcademyTypeMapper : MapperBase<AcademyType, AcademyTypeDTO>
    {
        public override Expression<Func<AcademyType, AcademyTypeDTO>> SelectorExpression =>
            p => new AcademyTypeDTO
            {
                ID = p.ID,
                Name = p.Name
            };

        public override void MapToModel(AcademyTypeDTO dto, AcademyType model)
        {
            model.ID = dto.ID;
            model.Name = dto.Name;
        }
    }
}
