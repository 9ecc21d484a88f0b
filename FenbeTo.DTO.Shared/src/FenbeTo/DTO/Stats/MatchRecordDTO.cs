/*
 * Holds one recorded entry of a match in two shapes: a bindable MatchRecordDTO and a
 * MatchRecordEntity table row, plus the MatchActionEntity items that the row stores inside itself.
 * The DTO keeps its actions as a live List of StatActionDTO. The entity keeps them as one JSON
 * string in PlayerActionSerialized and rebuilds a list of MatchActionEntity from it on each read.
 * The two lists therefore have different element types, and nothing here converts one into the
 * other.
 */
using FenbeTo.DTO.Shared;
using Microsoft.WindowsAzure.Storage.Table;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenbeTo.DTO.Stats
{
    public class MatchRecordDTO : BaseDTO
    {
        
        private int _ID;
        [Key]
        public int ID
        {
            get { return _ID; }
            set { SetProperty(ref _ID, value); }
        }

        private int _MatchID;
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

        private string _UserID;
        public string UserID
        {
            get { return _UserID; }
            set { SetProperty(ref _UserID, value); }
        }

        /// <summary>
        /// Stamped with the UTC time at which the object is constructed, not when it is saved; a
        /// deserializer or caller that sets the property overwrites it.
        /// </summary>
        private DateTime _DateTimeSelected = DateTime.UtcNow;
        public DateTime DateTimeSelected
        {
            get { return _DateTimeSelected; }
            set { SetProperty(ref _DateTimeSelected, value); }
        }

        /// <summary>
        /// Starts as an empty list, so it is never null unless null is assigned; adding items
        /// changes the list without passing through the setter.
        /// </summary>
        private List<StatActionDTO> _PlayerActions = new List<StatActionDTO>();
        public List<StatActionDTO> PlayerActions
        {
            get { return _PlayerActions; }
            set { SetProperty(ref _PlayerActions, value); }
        }

        private int? _ResultID;
        public int? ResultID
        {
            get { return _ResultID; }
            set { SetProperty(ref _ResultID, value); }
        }

        private string _ResultName;
        public string ResultName
        {
            get { return _ResultName; }
            set { SetProperty(ref _ResultName, value); }
        }

        /// <summary>
        /// Has no initializer, so it stays DateTime.MinValue until set, whereas the entity's
        /// ResultTime defaults to construction time.
        /// </summary>
        private DateTime _ResultTime;
        public DateTime ResultTime
        {
            get { return _ResultTime; }
            set { SetProperty(ref _ResultTime, value); }
        }
        
        private string _NextPlayerID;
        public string NextPlayerID
        {
            get { return _NextPlayerID; }
            set { SetProperty(ref _NextPlayerID, value); }
        }

        private bool _IsSync;
        public bool IsSync
        {
            get { return _IsSync; }
            set { SetProperty(ref _IsSync, value); }
        }


    }

    public class MatchRecordEntity : TableEntity
    {
        public int ID { get; set; }
        public int MatchID { get; set; }    
        public string UserID { get; set; }
        public DateTime DateTimeSelected { get; set; } = DateTime.UtcNow;  
        public string PlayerActionSerialized { get; set; }

        /// <summary>
        /// IgnoreProperty keeps this computed list out of the stored row, so only
        /// PlayerActionSerialized is written. Each read parses the JSON into a new list, so edits
        /// to the returned list are lost, and the string has to hold a JSON array of
        /// MatchActionEntity objects.
        /// </summary>
        [IgnoreProperty]
        public List<MatchActionEntity> PlayerActions
        {
            get
            {
                return JsonConvert.DeserializeObject<List<MatchActionEntity>>(PlayerActionSerialized);
            }
        }
        public int? ResultID { get; set; }
        public string ResultName { get; set; }
        public DateTime ResultTime { get; set; } = DateTime.UtcNow;
        public string NextPlayerID { get; set; }
        public bool IsSync { get; set; }
       
    }

    public class MatchActionEntity
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public DateTime DateCreated { get; set; } = DateTime.UtcNow;
    }
}
