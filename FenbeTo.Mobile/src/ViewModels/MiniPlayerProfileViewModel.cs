/*
 * Holds bindable values for a small player profile card. Each property raises a change
 * notification only when the new value differs from the stored one.
 */
using FenbeTo.Mobile.Helpers;
using FenbeTo.Mobile.Resources;
using FenbeTo.Mobile.Services.Auth;
using FenbeTo.DTO.Shared;
using Prism.Navigation;

namespace FenbeTo.Mobile.ViewModels
{
    public class MiniPlayerProfileViewModel : ViewModelBase
    {
        public MiniPlayerProfileViewModel(INavigationService navigationService) : base(navigationService)
        { }

        /// <summary>
        /// PlayerImage and GradeIcon both start as "defaultuser" until a caller sets them.
        /// </summary>
        private string _playerImage = "defaultuser";
        public string PlayerImage
        {
            get { return _playerImage; }
            set
            {
                if (_playerImage != value)
                {
                    _playerImage = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Name and GradeName start with fixed sample text until a caller replaces them.
        /// </summary>
        private string _name = "John Smith";
        public string Name
        {
            get { return _name; }
            set
            {
                if (_name != value)
                {
                    _name = value;
                    OnPropertyChanged();
                }
            }
        }

        private string _gradeName = "Level 3";
        public string GradeName
        {
            get { return _gradeName; }
            set
            {
                if (_gradeName != value)
                {
                    _gradeName = value;
                    OnPropertyChanged();
                }
            }
        }

        private string _gradeIcon = "defaultuser";
        public string GradeIcon
        {
            get { return _gradeIcon; }
            set
            {
                if (_gradeIcon != value)
                {
                    _gradeIcon = value;
                    OnPropertyChanged();
                }
            }
        }
    }
}
