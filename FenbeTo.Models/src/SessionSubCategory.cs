/*
 * A session subcategory: an id, a name and the id of its parent category.
 */
using System;

namespace FenbeTo.Models
{
    public class SessionSubCategory
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public int SessionCategoryID { get; set; }
    }
}
