/*
 * Pairs a number of sessions with an attendance count as two change-notifying ints. Nothing here
 * relates them, so AttendanceCount may exceed NumberOfSessions and no rate is computed.
 */
using FenbeTo.Core;

namespace FenbeTo.DTO.Core
{
    public class PlayerAttendanceDTO : BaseDTO
    {
        private int numberOfSessions;
        public int NumberOfSessions
        {
            get => numberOfSessions;
            set
            {
                // Equal values return early, so an assignment that changes nothing fires no
                // RaisePropertyChanged.
                if (numberOfSessions == value)
                {
                    return;
                }

                numberOfSessions = value;
                RaisePropertyChanged(PropertyNameConstants.NumberOfSessions);
            }
        }

        private int attendanceCount;
        public int AttendanceCount
        {
            get => attendanceCount;
            set
            {
                if (attendanceCount == value)
                {
                    return;
                }

                attendanceCount = value;
                RaisePropertyChanged(PropertyNameConstants.AttendanceCount);
            }
        }
    }
}
