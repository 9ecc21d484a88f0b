/*
 * Carries a game's name, its start and end times and a location number. Every setter writes its
 * field and calls the inherited NotifyPropertyChanged only when the incoming value differs from
 * the current one. Nothing here checks that EndDateTime falls after StartDateTime or that
 * LocationID refers to anything.
 */
using System;

namespace FenbeTo.DTO.Core
{
    public class GameUploadDTO: BaseDTO
    {
        private string _gameName;
        public string GameName
        {
            get { return _gameName; }
            set
            {
                if (!String.Equals(_gameName, value))
                {
                    _gameName = value;
                    NotifyPropertyChanged();
                }
            }
        }

        private DateTime _StartDateTime;
        public DateTime StartDateTime
        {
            get { return _StartDateTime; }
            set
            {
                // DateTime.Equals compares ticks only, so a value that differs from the stored one
                // only in Kind (local versus UTC) counts as equal and is neither stored nor
                // announced.
                if (DateTime.Equals(_StartDateTime, value) == false)
                {
                    _StartDateTime = value;
                    NotifyPropertyChanged();
                }
            }
        }

        private DateTime _EndDateTime;
        public DateTime EndDateTime
        {
            get { return _EndDateTime; }
            set
            {
                if (DateTime.Equals(_EndDateTime, value) == false)
                {
                    _EndDateTime = value;
                    NotifyPropertyChanged();
                }
            }
        }

        private int _LocationID;
        public int LocationID
        {
            get { return _LocationID; }
            set
            {
                if (_LocationID != value)
                {
                    _LocationID = value;
                    NotifyPropertyChanged();
                }
            }
        }
    }
}
