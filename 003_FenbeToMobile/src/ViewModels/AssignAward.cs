using FenbeTo.DTO;
using Prism.Navigation;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Prism.Commands;
using FenbeTo.Mobile.Services;

namespace FenbeTo.Mobile.ViewModels
{
    /// <summary>
    /// Shows grades with their awards; the grades here are built in memory, not loaded from the
    /// award service.
    /// </summary>
    public class AwardSelectorViewModel : ViewModelBase
    {
        IAwardService awardService;

        string awardReason;
        public string AwardReason
        {
            get { return awardReason; }
            set { SetProperty(ref awardReason, value); }
        }

        public DelegateCommand AssignAwardCommand { get; }

        ObservableCollection<GradeList> gradeLists;
        public ObservableCollection<GradeList> GradeLists
        {
            get { return gradeLists; }
            set { SetProperty(ref gradeLists, value); }
        }

        public AwardSelectorViewModel(INavigationService navigationService, IAwardService awardService) : base(navigationService)
        {
            this.awardService = awardService;
            AssignAwardCommand = new DelegateCommand(AssignAwardAction);

            // One list of five identical entries, shared by every grade below, so a change to one
            // grade's list shows in all of them.
            var awards = Enumerable.Range(1, 5).Select(x => new AwardInfo { AwardImage = "award", AwardName = "Physical Development", Description = "Lorem Ipsum Dolor sit amet dolor... Lorem Ipsum dolor" }).ToList();
            // Eight grades, each keeping the default ID and Name of GradeList.
            GradeLists = new ObservableCollection<GradeList> {

                new GradeList {Awards = awards },
                new GradeList {Awards = awards },
                new GradeList {Awards = awards },
                new GradeList {Awards = awards },
                new GradeList {Awards = awards },
                new GradeList {Awards = awards },
                new GradeList {Awards = awards },
                new GradeList {Awards = awards }

            };
        }

        void AssignAwardAction()
        {

        }

    }

    /// <summary>
    /// Every grade starts with ID 1 and the same name until set.
    /// </summary>
    public class GradeList : BaseDTO
    {
        int _ID = 1;
        public int ID
        {
            get { return _ID; }
            set { SetProperty(ref _ID, value); }
        }

        string _Name = "Move On and All";
        public string Name
        {
            get { return _Name; }
            set { SetProperty(ref _Name, value); }
        }

        List<AwardInfo> awards;
        public List<AwardInfo> Awards
        {
            get { return awards; }
            set { SetProperty(ref awards, value); }
        }

    }    

    /// <summary>
    /// Bindable award entry; AwardImage is an image source name.
    /// </summary>
    public class AwardInfo : BaseDTO
    {
        string awardName;
        public string AwardName
        {
            get { return awardName; }
            set { SetProperty(ref awardName, value); }
        }

        string description;
        public string Description
        {
            get { return description; }
            set { SetProperty(ref description, value); }
        }

        string awardImage;
        public string AwardImage
        {
            get { return awardImage; }
            set { SetProperty(ref awardImage, value); }
        }
    }
}
