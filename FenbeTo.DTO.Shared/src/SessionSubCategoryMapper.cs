/*
 * Projects SessionSubCategory entities into SessionSubCategoryDTO through a translatable
 * expression and copies the three fields back onto an existing entity.
 */
using FenbeTo.DTO.Shared.Infrastructure;
using FenbeTo.Models;
using System;
using System.Linq.Expressions;

namespace FenbeTo.DTO.Shared
{
    public class SessionSubCategoryMapper : MapperBase<SessionSubCategory, SessionSubCategoryDTO>
    {
        public override Expression<Func<SessionSubCategory, SessionSubCategoryDTO>> SelectorExpression
        {

            get {

                return p => new SessionSubCategoryDTO
                {
                    ID = p.ID,
                    Name = p.Name,
                    SessionCategoryID = p.SessionCategoryID
                };
            
            
            }

        }


        /// <summary>
        /// SessionCategoryID is copied as well, so mapping a DTO onto an entity can move that
        /// entity to another category.
        /// </summary>
        public override void MapToModel(SessionSubCategoryDTO dto, SessionSubCategory model)
        {

            model.ID = dto.ID;
            model.Name = dto.Name;
            model.SessionCategoryID = dto.SessionCategoryID;

        }
    }
}
