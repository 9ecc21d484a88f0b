/*
 * Holds one event as a flat set of change-notifying properties that mix the event's own columns
 * with author, squad, match, location and live-stream details. Each property keeps its value in a
 * private field declared at the end of the class. Every setter compares the incoming value with
 * the stored one and returns early on a match. Otherwise it stores the value and then calls
 * NotifyPropertyChanged, inherited from BaseDTO, so a caller that sets an unchanged value produces
 * no notification. Only the start time has a starting value other than its type's default.
 */
using FenbeTo.Models;
using System;

namespace FenbeTo.DTO.Shared
{
    /// <summary>
    /// No setter validates, clamps or cross-checks its value. An EndDateTime earlier than
    /// StartDateTime, a negative Duration or a MatchID without match fields are all stored as
    /// given. Any consistency between the event columns and the flattened related data depends on
    /// whoever fills the object.
    /// </summary>
    public class EventDTO : BaseDTO
    {

        #region Properties

        /// <summary>
        /// This is a plain bool, so it starts false. Like every property here, it is independent of
        /// the others, and setting it does not touch any Match* member.
        /// </summary>
        public bool IsMatch
        {
            get
            {
                return this._IsMatch;
            }
            set
            {
                // This guard is what keeps notifications limited to real changes. Setting IsMatch
                // to true twice stores and notifies once, and the second call returns here.
                if (this._IsMatch == value)
                {
                    return;
                }

                // The field is written before the notification is sent. Anything that reads
                // IsMatch while handling that notification therefore already gets the new value.
                this._IsMatch = value;
                // The property is passed as a lambda rather than a name string, so renaming the
                // property keeps this call in step with it.
                this.NotifyPropertyChanged(() => this.IsMatch);
            }
        }

        /// <summary>
        /// The nullable bool has three distinct states, null, true and false, and the guard treats
        /// each of them as a separate value.
        /// </summary>
        public bool? IsAttending
        {
            get
            {
                return this._IsAttending;
            }
            set
            {
                // With lifted equality, null == null is true, so clearing an already-null value
                // does nothing. Going from null to false counts as a change, stores false and
                // notifies.
                if (this._IsAttending == value)
                {
                    return;
                }

                this._IsAttending = value;
                this.NotifyPropertyChanged(() => this.IsAttending);
            }
        }

        /// <summary>
        /// Unlike MatchID and the other key-like properties, this one is not nullable, so a new
        /// instance reads 0 until it is set.
        /// </summary>
        public int ID
        {
            get
            {
                return this._ID;
            }
            set
            {
                if (this._ID == value)
                {
                    return;
                }

                this._ID = value;
                this.NotifyPropertyChanged(() => this.ID);
            }
        }

        public string Name
        {
            get
            {
                return this._Name;
            }
            set
            {
                // String == compares the contents ordinally and case-sensitively. Changing
                // "Training" to "training" counts as a change and notifies. Null and "" are also
                // treated as different values.
                if (this._Name == value)
                {
                    return;
                }

                this._Name = value;
                this.NotifyPropertyChanged(() => this.Name);
            }
        }

        /// <summary>
        /// This is the only property whose field starts at DateTime.UtcNow rather than its type
        /// default. A fresh instance therefore reports its creation moment here without any setter
        /// having run.
        /// </summary>
        public DateTime StartDateTime
        {
            get
            {
                return this._StartDateTime;
            }
            set
            {
                // DateTime equality compares Ticks only and ignores Kind. Assigning a Local-kind
                // value with the same ticks as the stored UTC one returns here, so the stored
                // value keeps its UTC kind.
                if (this._StartDateTime == value)
                {
                    return;
                }

                this._StartDateTime = value;
                this.NotifyPropertyChanged(() => this.StartDateTime);
            }
        }

        /// <summary>
        /// Null is a state of its own, distinct from any date. The guard stops null-to-null
        /// assignments, while a move from a date to null notifies.
        /// </summary>
        public DateTime? EndDateTime
        {
            get
            {
                return this._EndDateTime;
            }
            set
            {
                if (this._EndDateTime == value)
                {
                    return;
                }

                this._EndDateTime = value;
                this.NotifyPropertyChanged(() => this.EndDateTime);
            }
        }

        /// <summary>
        /// The int is stored exactly as given and is not derived from StartDateTime or EndDateTime.
        /// No range is enforced, so 0 or a negative number is accepted.
        /// </summary>
        public int Duration
        {
            get
            {
                return this._Duration;
            }
            set
            {
                if (this._Duration == value)
                {
                    return;
                }

                this._Duration = value;
                this.NotifyPropertyChanged(() => this.Duration);
            }
        }

        /// <summary>
        /// Null and 0 differ here. Setting 0 on a fresh instance counts as a change from null and
        /// notifies.
        /// </summary>
        public int? SquadID
        {
            get
            {
                return this._SquadID;
            }
            set
            {
                if (this._SquadID == value)
                {
                    return;
                }

                this._SquadID = value;
                this.NotifyPropertyChanged(() => this.SquadID);
            }
        }

        public int? AcademyID
        {
            get
            {
                return this._AcademyID;
            }
            set
            {
                if (this._AcademyID == value)
                {
                    return;
                }

                this._AcademyID = value;
                this.NotifyPropertyChanged(() => this.AcademyID);
            }
        }

        /// <summary>
        /// This is a bare nullable int. The shown code gives its numbers no meaning and places no
        /// limit on them.
        /// </summary>
        public int? Status
        {
            get
            {
                return this._Status;
            }
            set
            {
                if (this._Status == value)
                {
                    return;
                }

                this._Status = value;
                this.NotifyPropertyChanged(() => this.Status);
            }
        }

        /// <summary>
        /// Unlike the integer IDs in this class, this identifier is a string, so the setter's
        /// comparison is ordinal and case-sensitive.
        /// </summary>
        public string AuthorID
        {
            get
            {
                return this._AuthorID;
            }
            set
            {
                if (this._AuthorID == value)
                {
                    return;
                }

                this._AuthorID = value;
                this.NotifyPropertyChanged(() => this.AuthorID);
            }
        }

        /// <summary>
        /// Without an initializer this field starts at DateTime.MinValue, not at the current time.
        /// Assigning MinValue to a fresh instance returns early without notifying.
        /// </summary>
        public DateTime DateCreated
        {
            get
            {
                return this._DateCreated;
            }
            set
            {
                if (this._DateCreated == value)
                {
                    return;
                }

                this._DateCreated = value;
                this.NotifyPropertyChanged(() => this.DateCreated);
            }
        }

        /// <summary>
        /// This value is stored as given and is not updated when other properties change. It keeps
        /// whatever the caller last set.
        /// </summary>
        public DateTime DateModified
        {
            get
            {
                return this._DateModified;
            }
            set
            {
                if (this._DateModified == value)
                {
                    return;
                }

                this._DateModified = value;
                this.NotifyPropertyChanged(() => this.DateModified);
            }
        }

        public int? LocationID
        {
            get
            {
                return this._LocationID;
            }
            set
            {
                if (this._LocationID == value)
                {
                    return;
                }

                this._LocationID = value;
                this.NotifyPropertyChanged(() => this.LocationID);
            }
        }

        public string Notes
        {
            get
            {
                return this._Notes;
            }
            set
            {
                if (this._Notes == value)
                {
                    return;
                }

                this._Notes = value;
                this.NotifyPropertyChanged(() => this.Notes);
            }
        }

        /// <summary>
        /// This works like IsAttending: null, true and false are three separate values, and a move
        /// between any two of them notifies.
        /// </summary>
        public bool? ReceiveUpdateRSVP
        {
            get
            {
                return this._ReceiveUpdateRSVP;
            }
            set
            {
                if (this._ReceiveUpdateRSVP == value)
                {
                    return;
                }

                this._ReceiveUpdateRSVP = value;
                this.NotifyPropertyChanged(() => this.ReceiveUpdateRSVP);
            }
        }
        /// <summary>
        /// MatchID is nullable, while MatchSquadID further down is a non-nullable int that reads 0
        /// when unset. A missing value therefore shows up differently in each of them.
        /// </summary>
        public int? MatchID
        {
            get
            {
                return this._MatchID;
            }
            set
            {
                if (this._MatchID == value)
                {
                    return;
                }

                this._MatchID = value;
                this.NotifyPropertyChanged(() => this.MatchID);
            }
        }

        /// <summary>
        /// This is a plain bool that starts false. It is not checked against SquadID or AcademyID.
        /// </summary>
        public bool IsAcademyWide
        {
            get
            {
                return this._IsAcademyWide;
            }
            set
            {
                if (this._IsAcademyWide == value)
                {
                    return;
                }

                this._IsAcademyWide = value;
                this.NotifyPropertyChanged(() => this.IsAcademyWide);
            }
        }

        /// <summary>
        /// This begins the author fields, which sit here flattened next to AuthorID rather than in
        /// a nested object. Each of them changes on its own, so they can drift from AuthorID if
        /// only some are set.
        /// </summary>
        public string AuthorFirstName
        {
            get
            {
                return this._AuthorFirstName;
            }
            set
            {
                if (this._AuthorFirstName == value)
                {
                    return;
                }

                this._AuthorFirstName = value;
                this.NotifyPropertyChanged(() => this.AuthorFirstName);
            }
        }

        public string AuthorLastName
        {
            get
            {
                return this._AuthorLastName;
            }
            set
            {
                if (this._AuthorLastName == value)
                {
                    return;
                }

                this._AuthorLastName = value;
                this.NotifyPropertyChanged(() => this.AuthorLastName);
            }
        }
        public string AuthorImageURL
        {
            get
            {
                return this._AuthorImageURL;
            }
            set
            {
                if (this._AuthorImageURL == value)
                {
                    return;
                }

                this._AuthorImageURL = value;
                this.NotifyPropertyChanged(() => this.AuthorImageURL);
            }
        }

        /// <summary>
        /// SquadName and SquadDescription are flattened squad data. Setting SquadID does not fill
        /// them in or clear them.
        /// </summary>
        public string SquadName
        {
            get
            {
                return this._SquadName;
            }
            set
            {
                if (this._SquadName == value)
                {
                    return;
                }

                this._SquadName = value;
                this.NotifyPropertyChanged(() => this.SquadName);
            }
        }
        public string SquadDescription
        {
            get
            {
                return this._SquadDescription;
            }
            set
            {
                if (this._SquadDescription == value)
                {
                    return;
                }

                this._SquadDescription = value;
                this.NotifyPropertyChanged(() => this.SquadDescription);
            }
        }

        /// <summary>
        /// This starts at 0 because it is a non-nullable int. Setting 0 on a fresh instance is
        /// therefore a no-op with no notification.
        /// </summary>
        public int MatchSquadID
        {
            get
            {
                return this._MatchSquadID;
            }
            set
            {
                if (this._MatchSquadID == value)
                {
                    return;
                }

                this._MatchSquadID = value;
                this.NotifyPropertyChanged(() => this.MatchSquadID);
            }
        }


        /// <summary>
        /// Unlike StartDateTime, this one has no initializer and starts at DateTime.MinValue.
        /// </summary>
        public DateTime MatchStartDateTime
        {
            get
            {
                return this._MatchStartDateTime;
            }
            set
            {
                if (this._MatchStartDateTime == value)
                {
                    return;
                }

                this._MatchStartDateTime = value;
                this.NotifyPropertyChanged(() => this.MatchStartDateTime);
            }
        }
        /// <summary>
        /// As with EndDateTime, a missing end is null. Only changes between null and a date, or
        /// between two dates with different Ticks, notify.
        /// </summary>
        public DateTime? MatchEndDateTime
        {
            get
            {
                return this._MatchEndDateTime;
            }
            set
            {
                if (this._MatchEndDateTime == value)
                {
                    return;
                }

                this._MatchEndDateTime = value;
                this.NotifyPropertyChanged(() => this.MatchEndDateTime);
            }
        }

        public string MatchLocation
        {
            get
            {
                return this._MatchLocation;
            }
            set
            {
                if (this._MatchLocation == value)
                {
                    return;
                }

                this._MatchLocation = value;
                this.NotifyPropertyChanged(() => this.MatchLocation);
            }
        }


        public string MatchOpponentName
        {
            get
            {
                return this._MatchOpponentName;
            }
            set
            {
                if (this._MatchOpponentName == value)
                {
                    return;
                }

                this._MatchOpponentName = value;
                this.NotifyPropertyChanged(() => this.MatchOpponentName);
            }
        }

        /// <summary>
        /// Null is kept apart from 0 here, so a score of nothing and a score of zero are different
        /// states. Moving from null to 0 notifies.
        /// </summary>
        public int? MatchGoals
        {
            get
            {
                return this._MatchGoals;
            }
            set
            {
                if (this._MatchGoals == value)
                {
                    return;
                }

                this._MatchGoals = value;
                this.NotifyPropertyChanged(() => this.MatchGoals);
            }
        }

        /// <summary>
        /// This follows the same null-versus-0 rule as MatchGoals. The two scores are not compared
        /// or combined anywhere in this class.
        /// </summary>
        public int? MatchOpponentGoals
        {
            get
            {
                return this._MatchOpponentGoals;
            }
            set
            {
                if (this._MatchOpponentGoals == value)
                {
                    return;
                }

                this._MatchOpponentGoals = value;
                this.NotifyPropertyChanged(() => this.MatchOpponentGoals);
            }
        }

        /// <summary>
        /// This nullable int, like the two scores above it, takes any value without a range check,
        /// including negative ones.
        /// </summary>
        public int? MatchNumberOfCards
        {
            get
            {
                return this._MatchNumberOfCards;
            }
            set
            {
                if (this._MatchNumberOfCards == value)
                {
                    return;
                }

                this._MatchNumberOfCards = value;
                this.NotifyPropertyChanged(() => this.MatchNumberOfCards);
            }
        }

        public string MatchRefereeName
        {
            get
            {
                return this._MatchRefereeName;
            }
            set
            {
                if (this._MatchRefereeName == value)
                {
                    return;
                }

                this._MatchRefereeName = value;
                this.NotifyPropertyChanged(() => this.MatchRefereeName);
            }
        }

        public string MatchReport
        {
            get
            {
                return this._MatchReport;
            }
            set
            {
                if (this._MatchReport == value)
                {
                    return;
                }

                this._MatchReport = value;
                this.NotifyPropertyChanged(() => this.MatchReport);
            }
        }

        public string MatchCaptain
        {
            get
            {
                return this._MatchCaptain;
            }
            set
            {
                if (this._MatchCaptain == value)
                {
                    return;
                }

                this._MatchCaptain = value;
                this.NotifyPropertyChanged(() => this.MatchCaptain);
            }
        }

        /// <summary>
        /// Although the name reads like a flag, this is a string. Any text is accepted, and values
        /// such as "true" and "True" count as different.
        /// </summary>
        public string MatchIsHome
        {
            get
            {
                return this._MatchIsHome;
            }
            set
            {
                if (this._MatchIsHome == value)
                {
                    return;
                }

                this._MatchIsHome = value;
                this.NotifyPropertyChanged(() => this.MatchIsHome);
            }
        }

        public string MatchReportURL
        {
            get
            {
                return this._MatchReportURL;
            }
            set
            {
                if (this._MatchReportURL == value)
                {
                    return;
                }

                this._MatchReportURL = value;
                this.NotifyPropertyChanged(() => this.MatchReportURL);
            }
        }

        /// <summary>
        /// This is a plain bool that starts false and is set independently of MatchID.
        /// </summary>
        public bool MatchUsesStatsApp
        {
            get
            {
                return this._MatchUsesStatsApp;
            }
            set
            {
                if (this._MatchUsesStatsApp == value)
                {
                    return;
                }

                this._MatchUsesStatsApp = value;
                this.NotifyPropertyChanged(() => this.MatchUsesStatsApp);
            }
        }

        /// <summary>
        /// This is held as a string, like AuthorID, rather than as an int like the other IDs. Its
        /// comparison is therefore ordinal.
        /// </summary>
        public string MatchManOfTheMatchID
        {
            get
            {
                return this._MatchManOfTheMatchID;
            }
            set
            {
                if (this._MatchManOfTheMatchID == value)
                {
                    return;
                }

                this._MatchManOfTheMatchID = value;
                this.NotifyPropertyChanged(() => this.MatchManOfTheMatchID);
            }
        }

        /// <summary>
        /// This begins the flattened location fields that sit next to LocationID. Setting
        /// LocationID does not fill them in.
        /// </summary>
        public string LocationName
        {
            get
            {
                return this._LocationName;
            }
            set
            {
                if (this._LocationName == value)
                {
                    return;
                }

                this._LocationName = value;
                this.NotifyPropertyChanged(() => this.LocationName);
            }
        }
        public string LocationDescription
        {
            get
            {
                return this._LocationDescription;
            }
            set
            {
                if (this._LocationDescription == value)
                {
                    return;
                }

                this._LocationDescription = value;
                this.NotifyPropertyChanged(() => this.LocationDescription);
            }
        }

        public string LocationAddress
        {
            get
            {
                return this._LocationAddress;
            }
            set
            {
                if (this._LocationAddress == value)
                {
                    return;
                }

                this._LocationAddress = value;
                this.NotifyPropertyChanged(() => this.LocationAddress);
            }
        }

        /// <summary>
        /// This is a single string and the class never parses it. Values that mean the same point
        /// but are written differently, such as with extra spaces, count as a change.
        /// </summary>
        public string LocationLongitudeLatitude
        {
            get
            {
                return this._LocationLongitudeLatitude;
            }
            set
            {
                if (this._LocationLongitudeLatitude == value)
                {
                    return;
                }

                this._LocationLongitudeLatitude = value;
                this.NotifyPropertyChanged(() => this.LocationLongitudeLatitude);
            }
        }

        /// <summary>
        /// This is nullable and starts as null, while the related LiveStreamGame and PayToWatch
        /// flags start false.
        /// </summary>
        public int? LiveStreamID
        {
            get
            {
                return this._LiveStreamID;
            }
            set
            {
                if (this._LiveStreamID == value)
                {
                    return;
                }

                this._LiveStreamID = value;
                this.NotifyPropertyChanged(() => this.LiveStreamID);
            }
        }

        public bool LiveStreamGame
        {
            get
            {
                return this._LiveStreamGame;
            }
            set
            {
                if (this._LiveStreamGame == value)
                {
                    return;
                }

                this._LiveStreamGame = value;
                this.NotifyPropertyChanged(() => this.LiveStreamGame);
            }
        }
        /// <summary>
        /// This is a plain bool with no link to StreamFee. It can be true while StreamFee stays 0,
        /// or false while a fee is set.
        /// </summary>
        public bool PayToWatch
        {
            get
            {
                return this._PayToWatch;
            }
            set
            {
                if (this._PayToWatch == value)
                {
                    return;
                }

                this._PayToWatch = value;
                this.NotifyPropertyChanged(() => this.PayToWatch);
            }
        }

        /// <summary>
        /// Decimal starts at 0 and takes any value, including a negative one.
        /// </summary>
        public decimal StreamFee
        {
            get
            {
                return this._StreamFee;
            }
            set
            {
                // Decimal equality compares numeric value and ignores scale. If 1.0m is stored,
                // assigning 1.00m returns here, so the stored value keeps the scale 1.0.
                if (this._StreamFee == value)
                {
                    return;
                }

                this._StreamFee = value;
                this.NotifyPropertyChanged(() => this.StreamFee);
            }
        }
        /// <summary>
        /// This is a plain bool that starts false. It is independent of the streaming fields above
        /// it.
        /// </summary>
        public bool SellTicket
        {
            get
            {
                return this._SellTicket;
            }
            set
            {
                if (this._SellTicket == value)
                {
                    return;
                }

                this._SellTicket = value;
                this.NotifyPropertyChanged(() => this.SellTicket);
            }
        }


        /// <summary>
        /// These are the backing fields. Within this class they are written only by the matching
        /// setters, apart from the _StartDateTime initializer. Writing a field directly would skip
        /// both the equality guard and the notification.
        /// </summary>
        private bool _IsMatch;
        private bool? _IsAttending;
        private int _ID;
        private string _Name;
        /// <summary>
        /// The initializer is evaluated once for each new instance and bypasses the setter.
        /// Construction therefore sends no notification for StartDateTime.
        /// </summary>
        private DateTime _StartDateTime = DateTime.UtcNow;
        private DateTime? _EndDateTime;
        private int _Duration;
        private int? _SquadID;
        private int? _AcademyID;
        private int? _Status;
        private string _AuthorID;
        private DateTime _DateCreated;
        private DateTime _DateModified;
        private int? _LocationID;
        private string _Notes;
        private bool? _ReceiveUpdateRSVP;
        private int? _MatchID;
        private bool _IsAcademyWide;

        /// <summary>
        /// These fields hold copies of related author and squad data alongside the IDs above.
        /// Nothing in this class keeps the copies in sync with those IDs.
        /// </summary>
        private string _AuthorFirstName;
        private string _AuthorLastName;
        private string _AuthorImageURL;
        private string _SquadName;
        private string _SquadDescription;

        /// <summary>
        /// These hold the match details carried flat on the event. All of them start at their type
        /// defaults: 0, false, null or DateTime.MinValue.
        /// </summary>
        private int _MatchSquadID;
        private DateTime _MatchStartDateTime;
        private DateTime? _MatchEndDateTime;
        private string _MatchLocation;
        private string _MatchOpponentName;
        private int? _MatchGoals;
        private int? _MatchOpponentGoals;
        private int? _MatchNumberOfCards;
        private string _MatchRefereeName;
        private string _MatchReport;
        private string _MatchCaptain;
        private string _MatchIsHome;
        private string _MatchReportURL;
        private bool _MatchUsesStatsApp;
        private string _MatchManOfTheMatchID;

        /// <summary>
        /// These are location details stored beside _LocationID. Nothing here derives them from
        /// that ID.
        /// </summary>
        private string _LocationName;
        private string _LocationDescription;
        private string _LocationAddress;
        private string _LocationLongitudeLatitude;

        /// <summary>
        /// These are the streaming and ticket settings. Only _LiveStreamID can be null, and the
        /// rest start at false or 0.
        /// </summary>
        private int? _LiveStreamID;
        private bool _LiveStreamGame;
        private bool _PayToWatch;
        private decimal _StreamFee;
        private bool _SellTicket;

        #endregion

    }


}
