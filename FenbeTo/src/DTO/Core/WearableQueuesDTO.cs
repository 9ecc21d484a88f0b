/*
 * Describes one wearable queue entry by queue ID, upload date and player number. Setters store the
 * value and call the inherited NotifyPropertyChanged only when it differs.
 */
using System;

namespace FenbeTo.DTO.Core
{
    public class WearableQueuesDTO: BaseDTO
    {
        private int _QueueID;
        public int QueueID
        {
            get { return _QueueID; }
            set
            {
                if (_QueueID != value)
                {
                    _QueueID = value;
                    NotifyPropertyChanged();
                }
            }
        }

        private DateTime _DateUploaded;
        public DateTime DateUploaded
        {
            get { return _DateUploaded; }
            set
            {
                // Ticks-only DateTime comparison: a new value with equal ticks but a different
                // Kind is ignored.
                if (DateTime.Equals(_DateUploaded, value) == false)
                {
                    _DateUploaded = value;
                    NotifyPropertyChanged();
                }
            }
        }

        private int _PlayerNumber;
        public int PlayerNumber
        {
            get { return _PlayerNumber; }
            set
            {
                // Player number 0 is also the default, so setting 0 on a fresh instance sends
                // nothing.
                if (_PlayerNumber != value)
                {
                    _PlayerNumber = value;
                    NotifyPropertyChanged();
                }
            }
        }
    }
}
