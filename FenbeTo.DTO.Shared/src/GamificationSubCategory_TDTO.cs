/*
 * Represents one language-specific row for a subcategory. It carries the row's own fields plus two
 * values flattened from the linked GamificationSubCategory. The selector reads those through the
 * navigation property, while MapToModel writes back only the four row-level fields.
 */
using System;

using FenbeTo.DTO.Shared.Infrastructure;
using FenbeTo.Models;
using System.Linq.Expressions;

namespace FenbeTo.DTO.Shared
{
    public class GamificationSubCategory_TDTO
    {
        public int ID { get; set; }
        public int GamificationSubCategoryID { get; set; }
        public int LanguageID { get; set; }
        public string Name { get; set; }
        public int GamificationSubCategoryGamificationCategoryID { get; set; }
        public string GamificationSubCategoryIconURL { get; set; }
    }

    public class GamificationSubCategory_TMapper : MapperBase<GamificationSubCategory_T, GamificationSubCategory_TDTO>
    {
        /// <summary>
        /// The two properties taken from GamificationSubCategory are not copied back. Only ID,
        /// GamificationSubCategoryID, LanguageID and Name reach the model.
        /// </summary>
        public override void MapToModel(GamificationSubCategory_TDTO dto, GamificationSubCategory_T model)
        {
            model.ID = dto.ID;
            model.GamificationSubCategoryID = dto.GamificationSubCategoryID;
            model.LanguageID = dto.LanguageID;
            model.Name = dto.Name;
        }

        public override Expression<Func<GamificationSubCategory_T, GamificationSubCategory_TDTO>> SelectorExpression
        {
            get
            {
                // When the related subcategory is absent, the flattened values fall back instead
                // of dereferencing null. A null navigation yields category ID 0 and IconURL null.
                return p => new GamificationSubCategory_TDTO()
                {
                    ID = p.ID,
                    GamificationSubCategoryID = p.GamificationSubCategoryID,
                    LanguageID = p.LanguageID,
                    Name = p.Name,
                    GamificationSubCategoryGamificationCategoryID = p.GamificationSubCategory != null ? p.GamificationSubCategory.GamificationCategoryID : 0,
                    GamificationSubCategoryIconURL = p.GamificationSubCategory != null ? p.GamificationSubCategory.IconURL : null
                };
            }
        }
    }

}
