/*
 * Describes one action attached to a match record: display fields for name, icon and colour, an
 * event time, a selection flag and a collection of PlayerResultDTO items in AllowedResult. Every
 * setter goes through the inherited SetProperty helper.
 */
using FenbeTo.DTO.Shared;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenbeTo.DTO.Stats
{
    public class PlayerActionDTO : BaseDTO
    {
        
        private int _ID;
        [Key]
        public int ID
        {
            get { return _ID; }
            set { SetProperty(ref _ID, value); }
        }

        private int _MatchRecordID;
        /// <summary>
        /// ForeignKey ties this id to the MatchRecord navigation property, so both describe the
        /// same parent record and should be kept in step.
        /// </summary>
        [ForeignKey(nameof(MatchRecord))]
        public int MatchRecordID
        {
            get { return _MatchRecordID; }
            set { SetProperty(ref _MatchRecordID, value); }
        }

        private MatchRecordDTO _MatchRecord;
        public MatchRecordDTO MatchRecord
        {
            get { return _MatchRecord; }
            set { SetProperty(ref _MatchRecord, value); }
        }

        private string _ActionName;
        public string ActionName
        {
            get { return _ActionName; }
            set { SetProperty(ref _ActionName, value); }
        }

        private string _ActionIcon;
        public string ActionIcon
        {
            get { return _ActionIcon; }
            set { SetProperty(ref _ActionIcon, value); }
        }

        private string _ActionColour;
        public string ActionColour
        {
            get { return _ActionColour; }
            set { SetProperty(ref _ActionColour, value); }
        }

        /// <summary>
        /// Defaults to the UTC time of construction; callers that record a different moment have to
        /// set it.
        /// </summary>
        private DateTime _EventTime = DateTime.UtcNow;
        public DateTime EventTime
        {
            get { return _EventTime; }
            set { SetProperty(ref _EventTime, value); }
        }

        private bool _IsSelected;
        public bool IsSelected
        {
            get { return _IsSelected; }
            set { SetProperty(ref _IsSelected, value); }
        }

        /// <summary>
        /// Starts empty and is not null unless null is assigned. As an ObservableCollection it
        /// raises its own CollectionChanged on add and remove, while replacing the whole collection
        /// goes through SetProperty.
        /// </summary>
        private ObservableCollection<PlayerResultDTO> _AllowedResult = new ObservableCollection<PlayerResultDTO>();
        public ObservableCollection<PlayerResultDTO> AllowedResult
        {
            get { return _AllowedResult; }
            set { SetProperty(ref _AllowedResult, value); }
        }

    }
}
