/*
 * Converts between the Language entity and a flat LanguageDTO that holds its ID, name and code.
 * The mapper gives an expression for projecting entities into DTOs and a method that writes DTO
 * values back onto an existing entity.
 */
using FenbeTo.DTO.Shared.Infrastructure;
using FenbeTo.Models;
using System;
using System.Linq.Expressions;

namespace FenbeTo.DTO.Shared
{
    public class LanguageDTO
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public string Code { get; set; }

    }

    public class LanguageMapper : MapperBase<Language, LanguageDTO>
    {
        public override Expression<Func<Language, LanguageDTO>> SelectorExpression => (p) => new LanguageDTO()
        {
            ID = p.ID,
            Name = p.Name,
            Code = p.Code
        };

        public override void MapToModel(LanguageDTO dto, Language model)
        {
            model.ID = dto.ID;
            model.Name = dto.Name;
            model.Code = dto.Code;
        }

    }
}
