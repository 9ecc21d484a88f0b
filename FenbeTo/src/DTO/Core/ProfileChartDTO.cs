/*
 * Holds one chart entry with an ID, a name, a percentage and an image string. Each setter stores
 * the value and calls the inherited NotifyPropertyChanged only when the value actually changes.
 */
using System;

namespace FenbeTo.DTO.Core
{
    public class ProfileChartDTO: BaseDTO
    {
        private int _ID;
        public int ID
        {
            get { return _ID; }
            set
            {
                if (_ID != value)
                {
                    _ID = value;
                    NotifyPropertyChanged();
                }
            }
        }

        private string _name;
        public string Name
        {
            get { return _name; }
            set
            {
                // Static String.Equals is ordinal and case-sensitive and treats two nulls as
                // equal. A change only in letter case therefore notifies, while null replaced by
                // null does not.
                if (!String.Equals(_name, value))
                {
                    _name = value;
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
                // Nothing limits the range, so values below 0 or above 100 are stored as given.
                if (_percentage != value)
                {
                    _percentage = value;
                    NotifyPropertyChanged();
                }
            }
        }

        private string _image;
        public string Image
        {
            get { return _image; }
            set
            {
                if (!String.Equals(_image, value))
                {
                    _image = value;
                    NotifyPropertyChanged();
                }
            }
        }

    }
}
