/*
 * Plain carrier for one player's attendance record in a session, with no change notification.
 */
namespace FenbeTo.DTO.Shared
{
    public class AttendanceDTO{
        public int ID { get; set; }
        public int SessionID { get; set; }
        public string PlayerID { get; set; }
        public bool IsPresent { get; set; }
        public string AbsentReason { get; set; }
    }
}
