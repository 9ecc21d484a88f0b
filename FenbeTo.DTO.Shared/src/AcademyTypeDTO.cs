/*
 * Carries an academy type's ID and name between layers.
 */
namespace FenbeTo.DTO.Shared
{
    public class AcademyTypeDTO
    {
        public int ID { get; set; }
        public string Name { get; set; }
    }
}
