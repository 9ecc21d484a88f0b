/*
 * Describes one timed period of a match in two shapes: MatchPeriodDTO, whose setters all go
 * through the inherited SetProperty helper, and MatchPeriodEntity, a flat Azure Table storage row.
 * Both carry ID, MatchID, Name, StartTime, EndTime and IsSync. Only the DTO has the Match
 * navigation object, and only the entity has VideoStart and VideoEnd, so copying between the two
 * drops those fields.
 */
using FenbeTo.DTO.Shared;
using Microsoft.WindowsAzure.Storage.Table;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenbeTo.DTO.Stats
{
    public class MatchPeriodDTO : BaseDTO
    {
      
        private int _ID;
        [Key]
        public int ID
        {
            get { return _ID; }
            set { SetProperty(ref _ID, value); }
        }

        private int _MatchID;
        /// <summary>
        /// ForeignKey names the Match property, which pairs this integer with that navigation
        /// object so both refer to the same match and should be kept in step.
        /// </summary>
        [ForeignKey(nameof(Match))]
        public int MatchID
        {
            get { return _MatchID; }
            set { SetProperty(ref _MatchID, value); }
        }

        private MatchDTO _Match;
        public MatchDTO Match
        {
            get { return _Match; }
            set { SetProperty(ref _Match, value); }
        }

        private string _Name;
        public string Name
        {
            get { return _Name; }
            set { SetProperty(ref _Name, value); }
        }

        private DateTime _StartTime;
        public DateTime StartTime
        {
            get { return _StartTime; }
            set { SetProperty(ref _StartTime, value); }
        }

        /// <summary>
        /// Nullable, unlike StartTime, so a period can exist with a start and no end.
        /// </summary>
        private DateTime? _EndTime;
        public DateTime? EndTime
        {
            get { return _EndTime; }
            set { SetProperty(ref _EndTime, value); }
        }

        private bool _IsSync;
        public bool IsSync
        {
            get { return _IsSync; }
            set { SetProperty(ref _IsSync, value); }
        }
    }

    /// <summary>
    /// Inherits PartitionKey and RowKey from TableEntity, and no property here sets them, so the
    /// caller has to fill both before the row is written.
    /// </summary>
    public class MatchPeriodEntity : TableEntity
    {
        public int ID { get; set; }
        public int MatchID { get; set; }
        public string Name { get; set; }
        public DateTime StartTime { get; set; }
        public DateTime? EndTime { get; set; }
        public TimeSpan? VideoStart { get; set; }
        public TimeSpan? VideoEnd { get; set; }
        public bool IsSync { get; set; }
    }
}
