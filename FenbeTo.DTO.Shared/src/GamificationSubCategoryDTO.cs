/*
 * A plain data shape for a gamification subcategory, plus a mapper that projects the
 * GamificationSubCategory model into it and copies it back. It uses auto-properties and no base
 * class, so assignments call no modification hook.
 */
using System;

using FenbeTo.DTO.Shared.Infrastructure;
using FenbeTo.Models;
using System.Linq.Expressions;

namespace FenbeTo.DTO.Shared
{
    public class GamificationSubCategoryDTO
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public int GamificationCategoryID { get; set; }
        public string IconURL { get; set; }
    }

    public class GamificationSubCategoryMapper : MapperBase<GamificationSubCategory, GamificationSubCategoryDTO>
    {
        /// <summary>
        /// Writes all four properties, including ID, straight onto the passed model.
        /// </summary>
        public override void MapToModel(GamificationSubCategoryDTO dto, GamificationSubCategory model)
        {
            model.ID = dto.ID;
            model.Name = dto.Name;
            model.GamificationCategoryID = dto.GamificationCategoryID;
            model.IconURL = dto.IconURL;
        }

        public override Expression<Func<GamificationSubCategory, GamificationSubCategoryDTO>> SelectorExpression
        {
            get
            {
                return p => new GamificationSubCategoryDTO()
                {
                    ID = p.ID,
                    Name = p.Name,
                    GamificationCategoryID = p.GamificationCategoryID,
                    IconURL = p.IconURL
                };
            }
        }
    }

}
