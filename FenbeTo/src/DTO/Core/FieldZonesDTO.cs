/*
 * Holds one named zone with a distance in kilometres and a percentage as bindable state. Each
 * setter stores the value and calls the inherited NotifyPropertyChanged only when the new value
 * differs from the stored one, so assigning the same value again stays silent.
 */
using System;

namespace FenbeTo.DTO.Core
{
    public class FieldZonesDTO: BaseDTO
    {
        private string _zoneName;
        public string ZoneName
        {
            get { return _zoneName; }
            set
            {
                if (!String.Equals(_zoneName, value))
                {
                    _zoneName = value;
                    NotifyPropertyChanged();
                }
            }
        }

        private double _distanceKM;
        public double DistanceKM
        {
            get { return _distanceKM; }
            set
            {
                // The != check on doubles treats NaN as unequal to itself, so assigning NaN again
                // notifies every time.
                if (_distanceKM != value)
                {
                    _distanceKM = value;
                    NotifyPropertyChanged();
                }
            }
        }

        private double _percentage;
        public double Percentage
        {
            get { return _percentage; }
            set
            {
                if (_percentage != value)
                {
                    _percentage = value;
                    NotifyPropertyChanged();
                }
            }
        }

    }
}
