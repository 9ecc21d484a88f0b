/*
 * Holds one match's details as a bindable object. Each property setter compares the new value with
 * the stored one and returns early if they are equal; otherwise it stores the value and calls the
 * inherited RaisePropertyChanged with that property's name. Listeners therefore get one
 * notification per real change and none for repeated assignments. Data-annotation attributes mark
 * MatchID as the key and ManOfTheMatchID as not mapped, and author and squad display fields sit
 * alongside the match's own values.
 */
using FenbeTo.Models;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenbeTo.DTO.Shared
{
    public class MatchDTO : BaseDTO
    {
        private int _matchID;
        /// <summary>
        /// _iD backs ID and is stored separately from _matchID; nothing here keeps the two equal,
        /// so each must be set on its own.
        /// </summary>
        private int _iD;
        private int _squadID;
        private string _authorID;
        private DateTime _startDateTime;
        private DateTime? _endDateTime;
        private string _location;
        private string _opponentName;
        private int? _goals;
        private int? _opponentGoals;
        private int? _numberOfCards;
        private string _refereeName;
        private string _report;
        private string _captain;
        private string _postCode;
        private string _isHome;
        private string _reportURL;
        private string _videoURL;
        private string _manOfTheMatchID;
        private string _authorFirstName;
        private string _authorLastName;
        private string _authorImageURL;
        private string _squadName;

        /// <summary>
        /// Key marks MatchID as the entity key for data-annotation-aware tools such as Entity
        /// Framework. Because of the early return, assigning 5 over an existing 5 raises no change
        /// event.
        /// </summary>
        [Key]
        public int MatchID { get => _matchID; set { if (_matchID == value) return; _matchID = value; RaisePropertyChanged(cc.MatchID); } }
        public int ID { get => _iD; set { if (_iD == value) return; _iD = value; RaisePropertyChanged(cc.ID); } }
        public int SquadID { get => _squadID; set { if (_squadID == value) return; _squadID = value; RaisePropertyChanged(cc.SquadID); } }
        /// <summary>
        /// String equality is by value, so assigning an equal but distinct string, or null over
        /// null, is skipped, while assigning an empty string over null is stored and notified.
        /// </summary>
        public string AuthorID { get => _authorID; set { if (AuthorID == value) return; _authorID = value; RaisePropertyChanged(cc.AuthorID); } }
        /// <summary>
        /// DateTime equality compares ticks only, so a value that differs solely in Kind counts as
        /// unchanged and is not stored.
        /// </summary>
        public DateTime StartDateTime { get => _startDateTime; set { if (_startDateTime == value) return; _startDateTime = value; RaisePropertyChanged(cc.StartDateTime); } }
        /// <summary>
        /// Lifted nullable equality: null over null is skipped, while a date over null or null over
        /// a date is stored and notified.
        /// </summary>
        public DateTime? EndDateTime { get => _endDateTime; set { if (EndDateTime == value) return; _endDateTime = value; RaisePropertyChanged(cc.EndDateTime); } }
        public string Location { get => _location; set { if (Location == value) return; _location = value; RaisePropertyChanged(cc.Location); } }
        public string OpponentName { get => _opponentName; set { if (OpponentName == value) return; _opponentName = value; RaisePropertyChanged(cc.OpponentName); } }
        public int? Goals { get => _goals; set { if (Goals == value) return; _goals = value; RaisePropertyChanged(cc.Goals); } }
        public int? OpponentGoals { get => _opponentGoals; set { if (OpponentGoals == value) return; _opponentGoals = value; RaisePropertyChanged(cc.OpponentGoals); } }
        public int? NumberOfCards { get => _numberOfCards; set { if (NumberOfCards == value) return; _numberOfCards = value; RaisePropertyChanged(cc.NumberOfCards); } }
        public string RefereeName { get => _refereeName; set { if (RefereeName == value) return; _refereeName = value; RaisePropertyChanged(cc.RefereeName); } }
        public string Report { get => _report; set { if (Report == value) return; _report = value; RaisePropertyChanged(cc.Report); } }
        public string Captain { get => _captain; set { if (Captain == value) return; _captain = value; RaisePropertyChanged(cc.Captain); } }
        public string PostCode { get => _postCode; set { if (PostCode == value) return; _postCode = value; RaisePropertyChanged(cc.PostCode); } }
        /// <summary>
        /// IsHome holds a string rather than a bool, so any text, including null or empty, is
        /// accepted without checking.
        /// </summary>
        public string IsHome { get => _isHome; set { if (IsHome == value) return; _isHome = value; RaisePropertyChanged(cc.IsHome); } }
        public string ReportURL { get => _reportURL; set { if (ReportURL == value) return; _reportURL = value; RaisePropertyChanged(cc.ReportURL); } }
        public string VideoURL { get => _videoURL; set { if (VideoURL == value) return; _videoURL = value; RaisePropertyChanged(cc.VideoURL); } }

        /// <summary>
        /// NotMapped applies only to ManOfTheMatchID; the author and squad properties below carry
        /// no attribute of their own.
        /// </summary>
        [NotMapped]
        public string ManOfTheMatchID { get => _manOfTheMatchID; set { if (ManOfTheMatchID == value) return; _manOfTheMatchID = value; RaisePropertyChanged(cc.ManOfTheMatchID); } }
        public string AuthorFirstName { get => _authorFirstName; set { if (AuthorFirstName == value) return; _authorFirstName = value; RaisePropertyChanged(cc.AuthorFirstName); } }
        public string AuthorLastName { get => _authorLastName; set { if (AuthorLastName == value) return; _authorLastName = value; RaisePropertyChanged(cc.AuthorLastName); } }
        public string AuthorImageURL { get => _authorImageURL; set { if (AuthorImageURL == value) return; _authorImageURL = value; RaisePropertyChanged(cc.AuthorImageURL); } }
        public string SquadName { get => _squadName; set { if (SquadName == value) return; _squadName = value; RaisePropertyChanged(cc.SquadName); } }
    }
}
