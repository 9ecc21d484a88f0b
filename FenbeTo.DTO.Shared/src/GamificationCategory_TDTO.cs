/*
 * Plain category record with its subcategory list; its auto-properties do no change tracking
 * through __MarkDirty.
 */
using System.Collections.Generic;

namespace FenbeTo.DTO.Shared
{
    public class GamificationCategory_TDTO
    {
        /// <summary>
        /// Starts null, so callers must assign a list before adding items.
        /// </summary>
        public List<GamificationSubCategoryDTO> GamificationSubCategories { get; set; }
        public int ID { get; set; }
        public int GamificationCategoryID { get; set; }
        public int LanguageID { get; set; }
        public string Name { get; set; }
        public string GamificationCategoryName { get; set; }
    }
}
