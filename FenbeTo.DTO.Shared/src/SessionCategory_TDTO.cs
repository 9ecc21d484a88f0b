/*
 * Carries a Name with a LanguageID, the SessionCategory fields it refers to, and its
 * subcategories. The list has no initializer, so it stays null until it is assigned.
 */
using System;
using System.Collections.Generic;

namespace FenbeTo.DTO.Shared
{
    public class SessionCategory_TDTO
    {

        public List<SessionSubCategoryDTO> SessionCategorySessionSubCategory { get; set; }
        public int ID { get; set; }
        public int SessionCategoryID { get; set; }
        public int LanguageID { get; set; }
        public string Name { get; set; }
        public string SessionCategoryName { get; set; }
        public DateTime SessionCategoryDateCreated { get; set; }
        public string SessionCategoryIconURL { get; set; }

    }
}
