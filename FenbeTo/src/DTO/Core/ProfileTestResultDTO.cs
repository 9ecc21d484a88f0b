/*
 * Carries a player's result for one gamification subcategory: the player ID, the score and the
 * previous score. Each setter calls the inherited NotifyPropertyChanged only when the value
 * changes.
 */
using System;

namespace FenbeTo.DTO.Core
{
    public class ProfileTestResultDTO: BaseDTO
    {
        private string _playerID;
        public string PlayerID
        {
            get { return _playerID; }
            set
            {
                if (!String.Equals(_playerID, value))
                {
                    _playerID = value;
                    NotifyPropertyChanged();
                }
            }
        }

        private int _score;
        public int Score
        {
            get { return _score; }
            set
            {
                // Plain integer comparison. Nothing limits the score range, so negative values are
                // stored as given.
                if (_score != value)
                {
                    _score = value;
                    NotifyPropertyChanged();
                }
            }
        }

        /// <summary>
        /// A plain int, so it cannot mark a missing earlier score. It reads 0 until set, the same
        /// as a real score of 0.
        /// </summary>
        private int _previousScore;
        public int PreviousScore
        {
            get { return _previousScore; }
            set
            {
                if (_previousScore != value)
                {
                    _previousScore = value;
                    NotifyPropertyChanged();
                }
            }
        }

        private int _gamificationSubCategoryID;
        public int GamificationSubCategoryID
        {
            get { return _gamificationSubCategoryID; }
            set
            {
                if (_gamificationSubCategoryID != value)
                {
                    _gamificationSubCategoryID = value;
                    NotifyPropertyChanged();
                }
            }
        }

    }
}
