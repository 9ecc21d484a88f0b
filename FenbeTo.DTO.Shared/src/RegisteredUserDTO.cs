/*
 * Registered user profile for binding; each setter skips equal values and otherwise stores the
 * value and raises a BaseDTO change notification named from ConstantHelpers.PropertyNames.
 * Equality differs by type: int and bool use ==, int? uses lifted equality, strings use ordinal
 * string.Equals, DateTime uses DateTime.Equals, and the roles list uses object.Equals.
 */
using System;
using System.Collections.Generic;
using FenbeTo.BaseModels;

namespace FenbeTo.DTO.Shared
{
   public class RegisteredUserDTO : BaseDTO
   {
        private int _id;

        public int ID
        {
            get { return _id; }
            set {
                if (_id == value)
                    return;
                _id = value; 
                // ID shares the PropertyNames.ID constant with AwardDTO, so listeners see the same
                // name for both.
                RaisePropertyChanged(ConstantHelpers.PropertyNames.ID);
            }
        }

        private string _accountType;

        public string AccountType
        {
            get { return _accountType; }
            set {
                if (string.Equals(_accountType, value))
                    return;
                _accountType = value; 
                RaisePropertyChanged(ConstantHelpers.PropertyNames.AccountType);
            }
        }

        /// <summary>
        /// Starts as an empty list, so UserRoles is not null unless a caller assigns null
        /// explicitly.
        /// </summary>
        private List<string> _userRoles = new List<string>();

        public List<string> UserRoles
        {
            get { return _userRoles; }
            set {
                // List<T> does not override Equals, so this is a reference check: a new list with
                // identical roles raises the notification, while adding to the current list in
                // place raises nothing.
                if (Equals(UserRoles, value))
                    return;
                _userRoles = value; 
                RaisePropertyChanged(ConstantHelpers.PropertyNames.UserRoles);
            }
        }

        private string _fullName;

        public string FullName
        {
            get { return _fullName; }
            set {
                if (string.Equals(_fullName, value))
                    return;
                _fullName = value; 
                RaisePropertyChanged(ConstantHelpers.PropertyNames.FullName);
            }
        }

        private string _aliasName;

        public string AliasName
        {
            get { return _aliasName; }
            set {
                if (string.Equals(_aliasName, value))
                    return;
                _aliasName = value; 
                RaisePropertyChanged(ConstantHelpers.PropertyNames.AliasName);
            }
        }

        private int? _age;

        public int? Age
        {
            get { return _age; }
            set {
                // Lifted comparison: Age going from null to 0 counts as a change, while null to
                // null returns early.
                if (Age == value)
                    return;
                _age = value; 
                RaisePropertyChanged(ConstantHelpers.PropertyNames.Age);
            }
        }
        private string _gender;

        public string Gender
        {
            get { return _gender; }
            set {
                if (string.Equals(_gender, value))
                    return;
                _gender = value; 
                RaisePropertyChanged(ConstantHelpers.PropertyNames.Gender);
            }
        }

        private string _userName;

        public string UserName
        {
            get { return _userName; }
            set {
                if (string.Equals(_userName, value))
                    return;
                _userName = value; 
                RaisePropertyChanged(ConstantHelpers.PropertyNames.UserName);
            }
        }

        private string _userPicture;

        public string UserPicture
        {
            get { return _userPicture; }
            set {
                if (string.Equals(_userPicture, value))
                    return;
                _userPicture = value; 
                RaisePropertyChanged(ConstantHelpers.PropertyNames.UserPicture);
            }
        }

        private DateTime _joinDate;

        public DateTime JoinDate
        {
            get { return _joinDate; }
            set {
                // DateTime.Equals compares ticks only, so two values with the same clock time but
                // different Kind, such as Utc and Local, count as equal and no notification fires.
                if (DateTime.Equals(_joinDate, value))
                    return;
                _joinDate = value; 
                RaisePropertyChanged(ConstantHelpers.PropertyNames.JoinDate);
            }
        }

        private bool _registrationComplete;

        public bool RegistrationComplete
        {
            get { return _registrationComplete; }
            set {
                // Starting from the default false, setting true twice raises the notification only
                // on the first assignment.
                if (_registrationComplete == value)
                    return;
                _registrationComplete = value; 
                RaisePropertyChanged(ConstantHelpers.PropertyNames.RegistrationComplete);
            }
        }


   }
}
