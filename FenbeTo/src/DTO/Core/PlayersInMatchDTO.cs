/*
 * Describes one player's part in a match: name, user ID, image, lists of red cards, yellow cards
 * and goals, and captain, man-of-the-match and attendance flags. Each setter calls the inherited
 * NotifyPropertyChanged only on a real change. The three lists start empty, so they can be read
 * and appended to at once.
 */
using System;
using System.Collections.Generic;

namespace FenbeTo.DTO.Core
{
    public class PlayersInMatchDTO: BaseDTO
    {
        private string _fullName;
        public string FullName
        {
            get { return _fullName; }
            set
            {
                if (!String.Equals(_fullName, value))
                {
                    _fullName = value;
                    NotifyPropertyChanged();
                }
            }
        }

        private string _UserID;
        public string UserID
        {
            get { return _UserID; }
            set
            {
                if (!String.Equals(_UserID, value))
                {
                    _UserID = value;
                    NotifyPropertyChanged();
                }
            }
        }

        private string _userImage;
        public string UserImage
        {
            get { return _userImage; }
            set
            {
                if (!String.Equals(_userImage, value))
                {
                    _userImage = value;
                    NotifyPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Starts as an empty list, so the getter returns non-null until a caller assigns null,
        /// which the setter accepts and stores.
        /// </summary>
        private List<MatchCardGoalDTO> _RedCards = new List<MatchCardGoalDTO>();
        public List<MatchCardGoalDTO> RedCards
        {
            get { return _RedCards; }
            set
            {
                // object.Equals on a List compares references. Assigning a different list with
                // identical items still notifies, while Add or Remove on the current list changes
                // its contents without any notification. The check reads through the getter rather
                // than the field, which gives the same result here.
                if (!object.Equals(RedCards, value))
                {
                    _RedCards = value;
                    NotifyPropertyChanged();
                }
            }
        }

        private List<MatchCardGoalDTO> _YellowCards = new List<MatchCardGoalDTO>();
        public List<MatchCardGoalDTO> YellowCards
        {
            get { return _YellowCards; }
            set
            {
                // Uses the same reference check as RedCards: notification follows replacing the
                // list, not editing it.
                if (!object.Equals(YellowCards, value))
                {
                    _YellowCards = value;
                    NotifyPropertyChanged();
                }
            }
        }

        private List<MatchCardGoalDTO> _goals = new List<MatchCardGoalDTO>();
        public List<MatchCardGoalDTO> Goals
        {
            get { return _goals; }
            set
            {
                // As with the card lists, a caller must assign a new list instead of adding to the
                // returned one to announce a new goal.
                if (!object.Equals(Goals, value))
                {
                    _goals = value;
                    NotifyPropertyChanged();
                }
            }
        }

        private bool _Captain;
        public bool Captain
        {
            get { return _Captain; }
            set
            {
                if (_Captain != value)
                {
                    _Captain = value;
                    NotifyPropertyChanged();
                }
            }
        }

        private bool _ManOfTheMatch;
        public bool ManOfTheMatch
        {
            get { return _ManOfTheMatch; }
            set
            {
                if (_ManOfTheMatch != value)
                {
                    _ManOfTheMatch = value;
                    NotifyPropertyChanged();
                }
            }
        }

        private bool _IsAttending;
        public bool IsAttending
        {
            get { return _IsAttending; }
            set
            {
                if (_IsAttending != value)
                {
                    _IsAttending = value;
                    NotifyPropertyChanged();
                }
            }
        }
    }
}
