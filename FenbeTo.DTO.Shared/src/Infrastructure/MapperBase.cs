using System;
using System.Linq.Expressions;

namespace FenbeTo.DTO.Shared.Infrastructure
{
    /// <summary>
    /// Maps an entity to its DTO through an expression (so a query provider can project with it) and
    /// writes a DTO's values back onto an entity.
    /// </summary>
    public abstract class MapperBase<TModel, TDTO> where TModel : class, new() where TDTO : class, new()
    {
        public abstract Expression<Func<TModel, TDTO>> SelectorExpression { get; }

        public abstract void MapToModel(TDTO dto, TModel model);
    }
}
