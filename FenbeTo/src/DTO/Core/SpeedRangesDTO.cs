/*
 * Holds one named speed range with a distance in kilometres and a percentage. Each setter stores
 * the value and calls the inherited NotifyPropertyChanged only when the new value differs. It
 * matches FieldZonesDTO field for field, apart from the name property.
 */
using System;

namespace FenbeTo.DTO.Core
{
    public class SpeedRangesDTO: BaseDTO
    {
        private string _rangeName;
        public string RangeName
        {
            get { return _rangeName; }
            set
            {
                if (!String.Equals(_rangeName, value))
                {
                    _rangeName = value;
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
                // notifies each time.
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
