/*
 * Holds one application user's account and profile values, extending BaseDTO. Every stored
 * property except IsSelected and IsExpanded keeps a private field behind a setter. That setter
 * returns early when the new value equals the current one, and otherwise stores it and calls
 * NotifyPropertyChanged with the matching CC member. IsSelected and IsExpanded instead hand their
 * field by reference to SetProperty. Name has no field of its own and is built from FirstName and
 * LastName, so the setters of those two also report Name.
 */
using FenbeTo.Core.Constants;
using System;

namespace FenbeTo.DTO.Shared
{
    /// <summary>
    /// Base ApplicationUser DTO
    /// </summary>
    public class ApplicationUserDTO : BaseDTO
    {
        /// <summary>
        /// Starts as true, unlike every other boolean field here, so a new instance reports
        /// HasRoleCanSee as true until it is set.
        /// </summary>
        private bool _HasRoleCanSee = true;
        /// <summary>
        /// HasRoleCanSee.
        /// </summary>
        public bool HasRoleCanSee
        {
            get => _HasRoleCanSee;
            set { if (_HasRoleCanSee == value) return; _HasRoleCanSee = value; NotifyPropertyChanged(CC.HasRoleCanSee); }
        }

        private string _Id;
        public string Id
        {
            get => _Id;
            // String == compares contents, so assigning an equal string held in a different
            // instance returns early and calls nothing.
            set { if (_Id == value) return; _Id = value; NotifyPropertyChanged(CC.Id); }
        }
        private string _Email;
        public string Email
        {
            get => _Email;
            set { if (_Email == value) return; _Email = value; NotifyPropertyChanged(CC.Email); }
        }
        /// <summary>
        /// Concatenation treats null as empty: FirstName "Ann" with LastName null gives "Ann ", and
        /// both null gives a single space, never null.
        /// </summary>
        public string Name => FirstName + " " + LastName;
        private bool _CurrentSelection = false;
        public bool CurrentSelection
        {
            get => _CurrentSelection;
            set { if (_CurrentSelection == value) return; _CurrentSelection = value; NotifyPropertyChanged(CC.CurrentSelection); }
        }
        private string _FirstName;
        public string FirstName
        {
            get => _FirstName;
            // Name is only computed, so it is reported here; if this call were dropped, listeners
            // for Name would not learn that it changed. Name is reported before FirstName.
            set { if (_FirstName == value) return; _FirstName = value; NotifyPropertyChanged(CC.Name); NotifyPropertyChanged(CC.FirstName); }
        }
        private string _LastName;
        public string LastName
        {
            get => _LastName;
            // Reports Name for the same reason as FirstName does.
            set { if (_LastName == value) return; _LastName = value; NotifyPropertyChanged(CC.Name); NotifyPropertyChanged(CC.LastName); }
        }
        private DateTime _JoinDate;
        public DateTime JoinDate
        {
            get => _JoinDate;
            // DateTime equality compares ticks only, so a value differing from the current one
            // only in Kind returns early and is not stored.
            set { if (_JoinDate == value) return; _JoinDate = value; NotifyPropertyChanged(CC.JoinDate); }
        }
        private string _mobileNumber;
        public string mobileNumber
        {
            get => _mobileNumber;
            set { if (_mobileNumber == value) return; _mobileNumber = value; NotifyPropertyChanged(CC.mobileNumber); }
        }
        private string _UserName;
        public string UserName
        {
            get => _UserName;
            set { if (_UserName == value) return; _UserName = value; NotifyPropertyChanged(CC.UserName); }
        }
        private string _homeTel;
        public string homeTel
        {
            get => _homeTel;
            set { if (_homeTel == value) return; _homeTel = value; NotifyPropertyChanged(CC.homeTel); }
        }
        private DateTime? _dateOfBirth;
        public DateTime? dateOfBirth
        {
            get => _dateOfBirth;
            // Nullable == treats two nulls as equal and null against any date as unequal, so
            // clearing an already empty date does nothing.
            set { if (_dateOfBirth == value) return; _dateOfBirth = value; NotifyPropertyChanged(CC.dateOfBirth); }
        }
        private int? _addressID;
        public int? addressID
        {
            get => _addressID;
            set { if (_addressID == value) return; _addressID = value; NotifyPropertyChanged(CC.addressID); }
        }
        private int _clubUniqueRef;
        public int clubUniqueRef
        {
            get => _clubUniqueRef;
            // Not nullable, so an unset reference reads as 0, and assigning 0 to a new instance
            // returns early.
            set { if (_clubUniqueRef == value) return; _clubUniqueRef = value; NotifyPropertyChanged(CC.clubUniqueRef); }
        }
        private int? _AcademyID;
        public int? AcademyID
        {
            get => _AcademyID;
            set { if (_AcademyID == value) return; _AcademyID = value; NotifyPropertyChanged(CC.AcademyID); }
        }
        private int? _LanguageID;
        public int? LanguageID
        {
            get => _LanguageID;
            set { if (_LanguageID == value) return; _LanguageID = value; NotifyPropertyChanged(CC.LanguageID); }
        }
        private string _userImage;
        public string userImage
        {
            get => _userImage;
            set { if (_userImage == value) return; _userImage = value; NotifyPropertyChanged(CC.userImage); }
        }
        private bool _IsActive;
        public bool IsActive
        {
            get => _IsActive;
            set { if (_IsActive == value) return; _IsActive = value; NotifyPropertyChanged(CC.IsActive); }
        }
        private bool? _isDeleted;
        public bool? isDeleted
        {
            get => _isDeleted;
            // Three states: moving from null to false counts as a change and is stored, while
            // false to false is not.
            set { if (_isDeleted == value) return; _isDeleted = value; NotifyPropertyChanged(CC.isDeleted); }
        }
        private bool? _pushEnabled;
        public bool? pushEnabled
        {
            get => _pushEnabled;
            set { if (_pushEnabled == value) return; _pushEnabled = value; NotifyPropertyChanged(CC.pushEnabled); }
        }
        private bool _IsParentPlayerLinked;
        public bool IsParentPlayerLinked
        {
            get => _IsParentPlayerLinked;
            set { if (_IsParentPlayerLinked == value) return; _IsParentPlayerLinked = value; NotifyPropertyChanged(CC.IsParentPlayerLinked); }
        }

        private bool _IsPublicProfile;
        public bool IsPublicProfile
        {
            get => _IsPublicProfile;
            set { if (_IsPublicProfile == value) return; _IsPublicProfile = value; NotifyPropertyChanged(CC.IsPublicProfile); }
        }

        private bool _IsSelected;
        /// <summary>
        /// Unlike the setters above, any equality check or notification is left to SetProperty,
        /// which takes the field by reference so it can assign it.
        /// </summary>
        public bool IsSelected { get => _IsSelected; set => SetProperty(ref _IsSelected, value); }

        private bool _IsExpanded;
        /// <summary>
        /// Follows the same SetProperty pattern as IsSelected.
        /// </summary>
        public bool IsExpanded { get => _IsExpanded; set => SetProperty(ref _IsExpanded, value); }
    }
}
