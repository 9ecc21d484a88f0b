/*
 * Records one sprint: a name, a TimeSpan start time and a distance in metres. Each setter calls
 * the inherited NotifyPropertyChanged only when its value changes.
 */
using System;

namespace FenbeTo.DTO.Core
{
    public class SprintResultsDTO: BaseDTO
    {
        private string _sprintName;
        public string SprintName
        {
            get { return _sprintName; }
            set
            {
                if (!String.Equals(_sprintName, value))
                {
                    _sprintName = value;
                    NotifyPropertyChanged();
                }
            }
        }

        private TimeSpan _startTime;
        public TimeSpan StartTime
        {
            get { return _startTime; }
            set
            {
                // TimeSpan.Equals compares ticks, so 90 seconds and 1 minute 30 seconds are equal,
                // and assigning one over the other stays silent.
                if (TimeSpan.Equals(_startTime, value) == false)
                {
                    _startTime = value;
                    NotifyPropertyChanged();
                }
            }
        }

        private double _distanceM;
        public double DistanceM
        {
            get { return _distanceM; }
            set
            {
                if (_distanceM != value)
                {
                    _distanceM = value;
                    NotifyPropertyChanged();
                }
            }
        }

    }
}
