/*
 * Holds one calendar entry as a Syncfusion SfCalendar inline event that data-bound views can
 * observe, optionally carrying a match with its score, officials and report. Every property
 * follows one pattern: a private backing field, and a setter that stores the value and raises the
 * inherited OnPropertyChanged with the property's name only when the new value differs from the
 * stored one, so writing an equal value again stays silent. No setter reads or changes another
 * property, and none validates input, so nulls, empty strings and any numbers are kept as given.
 */
using System;

namespace FenbeTo.Mobile.ViewModels
{
    /// <summary>
    /// Deriving from CalendarInlineEvent lets instances go wherever the calendar expects inline
    /// events. Every field starts at its type default (0, null, false or DateTime.MinValue) until a
    /// setter runs.
    /// </summary>
    public class CalendarEvent : Syncfusion.SfCalendar.XForms.CalendarInlineEvent
    {
        private int _id;
        /// <summary>
        /// Plain int comparison; an unset ID reads 0, which this class cannot tell apart from a
        /// real ID of 0.
        /// </summary>
        public int ID
        {
            get
            {
                return _id;
            }
            set
            {
                if (_id != value)
                {
                    // The field is written before notifying, so a handler that reads ID back
                    // inside the change event already sees the new value; every setter below keeps
                    // this order.
                    _id = value;
                    // The name is a string literal, so renaming the property without changing this
                    // string leaves bindings listening for the old name; the same holds for every
                    // setter below.
                    OnPropertyChanged("ID");
                }
            }
        }

        private string _name;
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                // Ordinal comparison is case-sensitive and culture-insensitive: changing "a" to
                // "A" notifies, two nulls count as equal, and null versus an empty string counts
                // as a change.
                if (!string.Equals(_name, value, StringComparison.Ordinal))
                {
                    _name = value;
                    OnPropertyChanged("Name");
                }
            }
        }

        new private DateTime _startDateTime;
        /// <summary>
        /// The new modifier hides any inherited member of the same name instead of overriding it.
        /// If the base type declares StartDateTime, code holding this object as a
        /// CalendarInlineEvent reaches the base member, and writes made here do not reach it.
        /// </summary>
        new public DateTime StartDateTime
        {
            get
            {
                return _startDateTime;
            }
            set
            {
                // DateTime equality compares ticks only, ignoring Kind, so a value that differs
                // only in Kind is not stored and raises nothing. DateCreated, DateModified and
                // MatchStartDateTime behave the same way.
                if (!DateTime.Equals(_startDateTime, value))
                {
                    _startDateTime = value;
                    OnPropertyChanged("StartDateTime");
                }
            }
        }

        new private DateTime? _endDateTime;
        /// <summary>
        /// Hidden with new in the same way as StartDateTime. Being nullable, an end can be absent,
        /// and nothing here checks that it falls after StartDateTime.
        /// </summary>
        new public DateTime? EndDateTime
        {
            get
            {
                return _endDateTime;
            }
            set
            {
                // With nullable operands this call resolves to the static object-level Equals,
                // which boxes both sides: null and null are equal, null and a date differ, and two
                // dates compare by ticks. The int.Equals and bool.Equals calls on nullables below
                // work the same way.
                if (!DateTime.Equals(_endDateTime, value))
                {
                    _endDateTime = value;
                    OnPropertyChanged("EndDateTime");
                }
            }
        }

        private int ? _squadId;
        public int? SquadID
        {
            get
            {
                return _squadId;
            }
            set
            {
                // Worked case: the stored null and a new 0 box to null and 0, which are not equal,
                // so setting SquadID from null to 0 stores it and notifies.
                if (!int.Equals(_squadId, value))
                {
                    _squadId = value;
                    OnPropertyChanged("SquadID");
                }
            }
        }

        private int? _academyId;
        /// <summary>
        /// Independent of SquadID and IsAcademyWide; setting one never clears or changes the
        /// others.
        /// </summary>
        public int? AcademyID
        {
            get
            {
                return _academyId;
            }
            set
            {
                if (!int.Equals(_academyId, value))
                {
                    _academyId = value;
                    OnPropertyChanged("AcademyID");
                }
            }
        }

        private int? _status;
        /// <summary>
        /// No set of allowed values is enforced here; any int or null is stored and notified.
        /// </summary>
        public int? Status
        {
            get
            {
                return _status;
            }
            set
            {
                if (!int.Equals(_status, value))
                {
                    _status = value;
                    OnPropertyChanged("Status");
                }
            }
        }

        private string _authorID;
        /// <summary>
        /// Compared ordinally, so two author IDs that differ only in letter case are treated as
        /// different values.
        /// </summary>
        public string AuthorID
        {
            get
            {
                return _authorID;
            }
            set
            {
                if (!string.Equals(_authorID, value, StringComparison.Ordinal))
                {
                    _authorID = value;
                    OnPropertyChanged("AuthorID");
                }
            }
        }

        private DateTime _dateCreated;
        /// <summary>
        /// DateCreated and DateModified are stored independently; nothing here keeps DateModified
        /// at or after DateCreated.
        /// </summary>
        public DateTime DateCreated
        {
            get
            {
                return _dateCreated;
            }
            set
            {
                if (!DateTime.Equals(_dateCreated, value))
                {
                    _dateCreated = value;
                    OnPropertyChanged("DateCreated");
                }
            }
        }

        private DateTime _dateModified;
        public DateTime DateModified
        {
            get
            {
                return _dateModified;
            }
            set
            {
                if (!DateTime.Equals(_dateModified, value))
                {
                    _dateModified = value;
                    OnPropertyChanged("DateModified");
                }
            }
        }

        private string _location;
        public string Location
        {
            get
            {
                return _location;
            }
            set
            {
                if (!string.Equals(_location, value, StringComparison.Ordinal))
                {
                    _location = value;
                    OnPropertyChanged("Location");
                }
            }
        }

        private string _notes;
        public string Notes
        {
            get
            {
                return _notes;
            }
            set
            {
                if (!string.Equals(_notes, value, StringComparison.Ordinal))
                {
                    _notes = value;
                    OnPropertyChanged("Notes");
                }
            }
        }

        private bool ? _receiveUpdateRsvp;
        /// <summary>
        /// Three states: true, false, or null for unset. Moving from null to false notifies,
        /// because the boxed comparison treats null and false as different.
        /// </summary>
        public bool? ReceiveUpdateRSVP
        {
            get
            {
                return _receiveUpdateRsvp;
            }
            set
            {
                if (!bool.Equals(_receiveUpdateRsvp, value))
                {
                    _receiveUpdateRsvp = value;
                    OnPropertyChanged("ReceiveUpdateRSVP");
                }
            }
        }

        private bool _isAcademyWide;
        /// <summary>
        /// Plain bool, so unset reads false, and it is not tied to AcademyID or SquadID in this
        /// class.
        /// </summary>
        public bool IsAcademyWide
        {
            get
            {
                return _isAcademyWide;
            }
            set
            {
                if (_isAcademyWide != value)
                {
                    _isAcademyWide = value;
                    OnPropertyChanged("IsAcademyWide");
                }
            }
        }

        private int? _matchId;
        /// <summary>
        /// MatchID and the other Match properties are independent: match details can be set while
        /// MatchID is null, and they still store and notify normally.
        /// </summary>
        public int? MatchID
        {
            get
            {
                return _matchId;
            }
            set
            {
                if (!int.Equals(_matchId, value))
                {
                    _matchId = value;
                    OnPropertyChanged("MatchID");
                }
            }
        }

        private int _matchSquadId;
        /// <summary>
        /// Unlike SquadID this is a plain int, so an unset match squad reads 0 rather than null,
        /// and setting 0 on a new instance raises nothing.
        /// </summary>
        public int MatchSquadID
        {
            get
            {
                return _matchSquadId;
            }
            set
            {
                if (_matchSquadId != value)
                {
                    _matchSquadId = value;
                    OnPropertyChanged("MatchSquadID");
                }
            }
        }

        private string _matchCreatedBy;
        public string MatchCreatedBy
        {
            get
            {
                return _matchCreatedBy;
            }
            set
            {
                if (!string.Equals(_matchCreatedBy, value, StringComparison.Ordinal))
                {
                    _matchCreatedBy = value;
                    OnPropertyChanged("MatchCreatedBy");
                }
            }
        }

        private DateTime _matchStartDateTime;
        /// <summary>
        /// Non-nullable, so a match start that was never set reads DateTime.MinValue rather than
        /// null, unlike MatchEndDateTime.
        /// </summary>
        public DateTime MatchStartDateTime
        {
            get
            {
                return _matchStartDateTime;
            }
            set
            {
                if (!DateTime.Equals(_matchStartDateTime, value))
                {
                    _matchStartDateTime = value;
                    OnPropertyChanged("MatchStartDateTime");
                }
            }
        }

        private DateTime? _matchEndDateTime;
        /// <summary>
        /// Nullable like EndDateTime, so an unknown match end stays null, while an unset
        /// MatchStartDateTime reads DateTime.MinValue.
        /// </summary>
        public DateTime? MatchEndDateTime
        {
            get
            {
                return _matchEndDateTime;
            }
            set
            {
                if (!DateTime.Equals(_matchEndDateTime, value))
                {
                    _matchEndDateTime = value;
                    OnPropertyChanged("MatchEndDateTime");
                }
            }
        }

        private string _matchLocation;
        public string MatchLocation
        {
            get
            {
                return _matchLocation;
            }
            set
            {
                if (!string.Equals(_matchLocation, value, StringComparison.Ordinal))
                {
                    _matchLocation = value;
                    OnPropertyChanged("MatchLocation");
                }
            }
        }

        private string _matchOpponentName;
        public string MatchOpponentName
        {
            get
            {
                return _matchOpponentName;
            }
            set
            {
                if (!string.Equals(_matchOpponentName, value, StringComparison.Ordinal))
                {
                    _matchOpponentName = value;
                    OnPropertyChanged("MatchOpponentName");
                }
            }
        }

        private int? _matchOurGoals;
        /// <summary>
        /// Nullable, so a score can be absent rather than 0. No range is checked, so any int,
        /// including a negative one, is stored and notified as given. MatchOpponentGoals and
        /// MatchNumberOfCards follow the same rule.
        /// </summary>
        public int? MatchOurGoals
        {
            get
            {
                return _matchOurGoals;
            }
            set
            {
                if (!int.Equals(_matchOurGoals, value))
                {
                    _matchOurGoals = value;
                    OnPropertyChanged("MatchOurGoals");
                }
            }
        }

        private int? _matchOpponentGoals;
        public int? MatchOpponentGoals
        {
            get
            {
                return _matchOpponentGoals;
            }
            set
            {
                if (!int.Equals(_matchOpponentGoals, value))
                {
                    _matchOpponentGoals = value;
                    OnPropertyChanged("MatchOpponentGoals");
                }
            }
        }

        private int? _matchNumberOfCards;
        public int? MatchNumberOfCards
        {
            get
            {
                return _matchNumberOfCards;
            }
            set
            {
                if (!int.Equals(_matchNumberOfCards, value))
                {
                    _matchNumberOfCards = value;
                    OnPropertyChanged("MatchNumberOfCards");
                }
            }
        }

        private string _matchRefereeName;
        public string MatchRefereeName
        {
            get
            {
                return _matchRefereeName;
            }
            set
            {
                if (!string.Equals(_matchRefereeName, value, StringComparison.Ordinal))
                {
                    _matchRefereeName = value;
                    OnPropertyChanged("MatchRefereeName");
                }
            }
        }

        private string _matchMatchReport;
        /// <summary>
        /// The backing field is _matchMatchReport, but the property and its notification both use
        /// MatchReport, so bindings must target MatchReport.
        /// </summary>
        public string MatchReport
        {
            get
            {
                return _matchMatchReport;
            }
            set
            {
                if (!string.Equals(_matchMatchReport, value, StringComparison.Ordinal))
                {
                    _matchMatchReport = value;
                    OnPropertyChanged("MatchReport");
                }
            }
        }



        private string _matchCaptain;
        public string MatchCaptain
        {
            get
            {
                return _matchCaptain;
            }
            set
            {
                if (!string.Equals(_matchCaptain, value, StringComparison.Ordinal))
                {
                    _matchCaptain = value;
                    OnPropertyChanged("MatchCaptain");
                }
            }
        }

        private string _matchPostCode;
        /// <summary>
        /// Kept as text, so leading zeros and inner spaces are preserved, and a change in spacing
        /// or letter case alone counts as a change and notifies.
        /// </summary>
        public string MatchPostCode
        {
            get
            {
                return _matchPostCode;
            }
            set
            {
                if (!string.Equals(_matchPostCode, value, StringComparison.Ordinal))
                {
                    _matchPostCode = value;
                    OnPropertyChanged("MatchPostCode");
                }
            }
        }

        private string _matchHomeOrAway;
        /// <summary>
        /// Free text with no fixed set of values; the ordinal comparison means a value differing
        /// only in letter case is stored and notified.
        /// </summary>
        public string MatchHomeOrAway
        {
            get
            {
                return _matchHomeOrAway;
            }
            set
            {
                if (!string.Equals(_matchHomeOrAway, value, StringComparison.Ordinal))
                {
                    _matchHomeOrAway = value;
                    OnPropertyChanged("MatchHomeOrAway");
                }
            }
        }

        private string _matchReportShareLink;
        /// <summary>
        /// Stored as a plain string with no format check; null and an empty string are different
        /// values here, so switching between them notifies.
        /// </summary>
        public string MatchReportShareLink
        {
            get
            {
                return _matchReportShareLink;
            }
            set
            {
                if (!string.Equals(_matchReportShareLink, value, StringComparison.Ordinal))
                {
                    _matchReportShareLink = value;
                    OnPropertyChanged("MatchReportShareLink");
                }
            }
        }

        
    }
}
