/*
 * Holds one squad member entry with identity fields (Id, Email, FullName), a ClubUniqueRef, an
 * image reference and three flags, and sends every change through the inherited SetProperty
 * helper.
 */
using FenbeTo.DTO.Shared;

namespace FenbeTo.DTO.Stats
{
    public class PlayerInSquadDTO : BaseDTO
    {
        private string _FullName;
        public string FullName
        {
            get { return _FullName; }
            set { SetProperty(ref _FullName, value); }
        }

        private string _Email;
        public string Email
        {
            get { return _Email; }
            set { SetProperty(ref _Email, value); }
        }

        /// <summary>
        /// Id is a string while ClubUniqueRef is an int, so the two are separate identifiers and
        /// cannot be compared with each other directly.
        /// </summary>
        private string _Id;
        public string Id
        {
            get { return _Id; }
            set { SetProperty(ref _Id, value); }
        }

        private int _ClubUniqueRef;
        public int ClubUniqueRef
        {
            get { return _ClubUniqueRef; }
            set { SetProperty(ref _ClubUniqueRef, value); }
        }

        private bool _IsActive;
        public bool IsActive
        {
            get { return _IsActive; }
            set { SetProperty(ref _IsActive, value); }
        }

        private string _UserImage;
        public string UserImage
        {
            get { return _UserImage; }
            set { SetProperty(ref _UserImage, value); }
        }

        /// <summary>
        /// IsSelected and CurrentSelection are independent flags; nothing in this class keeps one
        /// in step with the other.
        /// </summary>
        private bool _IsSelected;
        public bool IsSelected
        {
            get { return _IsSelected; }
            set { SetProperty(ref _IsSelected, value); }
        }

        private bool _CurrentSelection;
        public bool CurrentSelection
        {
            get { return _CurrentSelection; }
            set { SetProperty(ref _CurrentSelection, value); }
        }
    }
}
