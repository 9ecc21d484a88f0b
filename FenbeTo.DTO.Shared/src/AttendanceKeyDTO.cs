/*
 * Plain carrier for an attendance key: academy, full and short names, and a presence flag.
 */
namespace FenbeTo.DTO.Shared
{
    public class AttendanceKeyDTO
    {

        public int ID { get; set; }
        public int AcademyID { get; set; }
        public string Name { get; set; }
        public string ShortName { get; set; }
        public bool IsPresent { get; set; }
    }
}
