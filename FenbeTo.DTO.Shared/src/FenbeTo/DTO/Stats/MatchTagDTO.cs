/*
 * Holds a tag record that links MatchID and VideoTagID to a TimeSpan offset in VideoTimeline, with
 * selection and active flags, and sends every change through the inherited SetProperty helper.
 */
using FenbeTo.DTO.Shared;
using System;

namespace FenbeTo.DTO.Stats
{
    public class MatchTagDTO : BaseDTO
    {
        private int _ID;
        public int ID
        {
            get { return _ID; }
            set { SetProperty(ref _ID, value); }
        }

        private int _MatchID;
        public int MatchID
        {
            get { return _MatchID; }
            set { SetProperty(ref _MatchID, value); }
        }

        private int _VideoTagID;
        public int VideoTagID
        {
            get { return _VideoTagID; }
            set { SetProperty(ref _VideoTagID, value); }
        }

        /// <summary>
        /// A TimeSpan offset rather than a wall-clock DateTime; it is TimeSpan.Zero until set.
        /// </summary>
        private TimeSpan _VideoTimeline;
        public TimeSpan VideoTimeline
        {
            get { return _VideoTimeline; }
            set { SetProperty(ref _VideoTimeline, value); }
        }

        private bool _IsSelected;
        public bool IsSelected
        {
            get { return _IsSelected; }
            set { SetProperty(ref _IsSelected, value); }
        }

        private bool _IsActive;
        public bool IsActive
        {
            get { return _IsActive; }
            set { SetProperty(ref _IsActive, value); }
        }

        /// <summary>
        /// Set to the UTC time of construction, so a tag built by a deserializer keeps that time
        /// unless the payload supplies one.
        /// </summary>
        private DateTime _CreatedDate = DateTime.UtcNow;
        public DateTime CreatedDate
        {
            get { return _CreatedDate; }
            set { SetProperty(ref _CreatedDate, value); }
        }

    }
}
