/*
 * Projects RoleGroup entities into RoleGroupDTO through a translatable expression and writes the
 * same three fields back onto an existing entity.
 */
using FenbeTo.DTO.Shared.Infrastructure;
using FenbeTo.Models;
using System;
using System.Linq.Expressions;

namespace FenbeTo.DTO.Shared
{
    public class RoleGroupMapper : MapperBase<RoleGroup, RoleGroupDTO>
    {

        public override Expression<Func<RoleGroup, RoleGroupDTO>> SelectorExpression
        {

            get {

                return p => new RoleGroupDTO
                {
                    ID = p.ID,
                    SystemName = p.SystemName,
                    Name = p.Name
                };
            
            
            }

        }


        /// <summary>
        /// Copies in place with the ID included, so a DTO left at default values sets the ID to 0
        /// and both names to null.
        /// </summary>
        public override void MapToModel(RoleGroupDTO dto, RoleGroup model)
        {

            model.ID = dto.ID;
            model.SystemName = dto.SystemName;
            model.Name = dto.Name;

        }

    }
}
