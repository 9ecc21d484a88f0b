/*
 * Describes a place that belongs to an academy through AcademyID, with its coordinates held as a
 * single string.
 */
namespace FenbeTo.DTO.Shared
{
    public class LocationDTO
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string Address { get; set; }
        public string LongitudeLatitude { get; set; }
        public int AcademyID { get; set; }
    }
}
