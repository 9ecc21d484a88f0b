/*
 * Holds a subcategory's ID and name, linked to its category by SessionCategoryID.
 */
namespace FenbeTo.DTO.Shared
{
    public class SessionSubCategoryDTO
    {


        public int ID { get; set; }
        public string Name { get; set; }
        public int SessionCategoryID { get; set; }
    }
}
