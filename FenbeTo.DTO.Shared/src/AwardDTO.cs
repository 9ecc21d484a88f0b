/*
 * Award data for binding, where each setter compares the new value with the stored one and raises
 * a change notification through BaseDTO only when they differ. Nullable numbers use lifted
 * equality and strings use the static string.Equals, so assigning null over null stays silent.
 */
using System;
using FenbeTo.BaseModels;
using FenbeTo.DTO.Shared;

namespace FenbeTo.DTO.Shared
{
    public class AwardDTO : BaseDTO
    {
        private int _id;

        public int ID
        {
            get { return _id; }
            set {
                if (_id == value)
                    return;
                _id = value; 
                // The name passed to RaisePropertyChanged comes from
                // ConstantHelpers.PropertyNames, so a listener sees whatever string that constant
                // holds.
                RaisePropertyChanged(ConstantHelpers.PropertyNames.ID);
            }
        }

        private int? _minimumValue;

        public int? MinimumValue
        {
            get { return _minimumValue; }
            set {
                // Lifted int? equality: null against null returns early, while null against 5
                // counts as a change and raises MinimumValue.
                if (MinimumValue == value)
                    return;
                _minimumValue = value; 
                RaisePropertyChanged(ConstantHelpers.PropertyNames.MinimumValue);
            }
        }

        private int? _maximumValue;

        public int? MaximumValue
        {
            get { return _maximumValue; }
            set {
                if (MaximumValue == value)
                    return;
                _maximumValue = value; 
                RaisePropertyChanged(ConstantHelpers.PropertyNames.MaximumValue);
            }
        }

        private string _iconV1;

        public string IconV1
        {
            get { return _iconV1; }
            set {
                // Static string.Equals is ordinal and accepts null on either side, so assigning
                // null over a value raises the notification instead of throwing.
                if (string.Equals(_iconV1, value))
                    return;
                _iconV1 = value; 
                RaisePropertyChanged(ConstantHelpers.PropertyNames.IconV1);
            }
        }

        private string _iconV2;

        public string IconV2
        {
            get { return _iconV2; }
            set {
                if (string.Equals(_iconV2, value))
                    return;
                _iconV2 = value; 
                RaisePropertyChanged(ConstantHelpers.PropertyNames.IconV2);
            }
        }

        private string _placeholderIcon;

        public string PlaceholderIcon
        {
            get { return _placeholderIcon; }
            set {
                if (string.Equals(_placeholderIcon, value))
                    return;
                _placeholderIcon = value; 
                RaisePropertyChanged(ConstantHelpers.PropertyNames.PlaceholderIcon);
            }
        }

        private int? _gamificationCategoryID;

        public int? GamificationCategoryID
        {
            get { return _gamificationCategoryID; }
            set {
                if (GamificationCategoryID == value)
                    return;
                _gamificationCategoryID = value; 
                RaisePropertyChanged(ConstantHelpers.PropertyNames.GamificationCategoryID);
            }
        }

        private bool _isSelected;
        /// <summary>
        /// IsSelected delegates to BaseDTO.SetProperty instead of the explicit pattern above;
        /// AwardMapper never sets it, so DTOs built by the selector start with it false.
        /// </summary>
        public bool IsSelected { get => _isSelected; set => SetProperty(ref _isSelected, value); }
    }
}
