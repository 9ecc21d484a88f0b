/*
 * Summarises one tracker upload: its ID, name and date, maximum speed, distance covered, sprint
 * count and whether it was a match. Every setter stores the value and calls the inherited
 * NotifyPropertyChanged only when it differs from the current one, so identical reassignments
 * raise nothing.
 */
using System;

namespace FenbeTo.DTO.Core
{
    public class TrackerUploadDTO: BaseDTO
    {
        private int _uploadID;
        public int UploadID
        {
            get { return _uploadID; }
            set
            {
                if (_uploadID != value)
                {
                    _uploadID = value;
                    NotifyPropertyChanged();
                }
            }
        }

        private string _uploadName;
        public string UploadName
        {
            get { return _uploadName; }
            set
            {
                if (!String.Equals(_uploadName, value))
                {
                    _uploadName = value;
                    NotifyPropertyChanged();
                }
            }
        }

        private DateTime _uploadDate;
        public DateTime UploadDate
        {
            get { return _uploadDate; }
            set
            {
                // DateTime.Equals looks at ticks alone. Changing only the Kind of UploadDate
                // leaves the old value in place and sends no notification.
                if (DateTime.Equals(_uploadDate, value) == false)
                {
                    _uploadDate = value;
                    NotifyPropertyChanged();
                }
            }
        }

        private double _maxSpeed;
        public double MaxSpeed
        {
            get { return _maxSpeed; }
            set
            {
                // No units or range are enforced on MaxSpeed or DistanceCovered. NaN compares
                // unequal to itself, so assigning it notifies on every assignment.
                if (_maxSpeed != value)
                {
                    _maxSpeed = value;
                    NotifyPropertyChanged();
                }
            }
        }

        private double _distanceCovered;
        public double DistanceCovered
        {
            get { return _distanceCovered; }
            set
            {
                if (_distanceCovered != value)
                {
                    _distanceCovered = value;
                    NotifyPropertyChanged();
                }
            }
        }

        private int _numberOfSprints;
        public int NumberOfSprints
        {
            get { return _numberOfSprints; }
            set
            {
                // NumberOfSprints is not tied to any sprint list here, and a negative count would
                // be stored as given.
                if (_numberOfSprints != value)
                {
                    _numberOfSprints = value;
                    NotifyPropertyChanged();
                }
            }
        }

        private bool _isAMatch;
        public bool IsAMatch
        {
            get { return _isAMatch; }
            set
            {
                if (_isAMatch != value)
                {
                    _isAMatch = value;
                    NotifyPropertyChanged();
                }
            }
        }
    }
}
