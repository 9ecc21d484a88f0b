/*
 * Describes one test assessment: an ID, a gamification category ID, a name, an image, the current
 * score and an optional previous score. Setters store a new value and call the inherited
 * NotifyPropertyChanged only when it differs, so bindings hear only about real changes.
 */
using System;

namespace FenbeTo.DTO.Core
{
    public class ProfileTestAssessmentDTO: BaseDTO
    {
        private int _ID;
        public int ID
        {
            get { return _ID; }
            set
            {
                if (_ID != value)
                {
                    _ID = value;
                    NotifyPropertyChanged();
                }
            }
        }

        private int _gamificationCategoryID;
        public int GamificationCategoryID
        {
            get { return _gamificationCategoryID; }
            set
            {
                if (_gamificationCategoryID != value)
                {
                    _gamificationCategoryID = value;
                    NotifyPropertyChanged();
                }
            }
        }

        private string _name;
        public string Name
        {
            get { return _name; }
            set
            {
                if (!String.Equals(_name, value))
                {
                    _name = value;
                    NotifyPropertyChanged();
                }
            }
        }

        private string _image;
        public string Image
        {
            get { return _image; }
            set
            {
                if (!String.Equals(_image, value))
                {
                    _image = value;
                    NotifyPropertyChanged();
                }
            }
        }

        private int _CurrentScore;
        public int CurrentScore
        {
            get { return _CurrentScore; }
            set
            {
                if (_CurrentScore != value)
                {
                    _CurrentScore = value;
                    NotifyPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Nullable, so a missing earlier score stays distinct from a score of 0.
        /// ProfileTestResultDTO uses a plain int instead, where a missing score reads as 0.
        /// </summary>
        private int? _PreviousScore;
        public int? PreviousScore
        {
            get { return _PreviousScore; }
            set
            {
                // The call binds to object.Equals with both values boxed. Null against null is
                // equal and silent, null against 0 differs and notifies, and 5 against 5 compares
                // by value.
                if (Nullable<int>.Equals(_PreviousScore, value) == false)
                {
                    _PreviousScore = value;
                    NotifyPropertyChanged();
                }
            }
        }

    }
}
