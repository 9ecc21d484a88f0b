namespace FenbeTo.Models
{
    public class ClassRoomAttendance
    {
    }
}
