/*
 * Minimal division type DTO: an identifier and a display name.
 */
namespace FenbeTo.DTO.Shared
{
    public class DivisionTypeDTO
    {
        public int ID { get; set; }
        public string Name { get; set; }
    }

}
