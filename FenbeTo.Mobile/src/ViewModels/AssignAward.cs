/*
 * Lets a coach pick one of the system awards for a player and submit it for a session. Initialize
 * reads "player" and "sessionid" and then loads the awards. AssignAwardCommand posts a
 * PlayerAwardDTO with the session ID and goes back when the result is non-null, showing a failure
 * toast otherwise. GradeList and AwardInfo are bindable data holders whose setters go through
 * BaseDTO's SetProperty.
 */
using FenbeTo.DTO;
using Prism.Navigation;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Prism.Commands;
using FenbeTo.Mobile.Services;
using FenbeTo.Mobile.Resources;
using FenbeTo.DTO.Shared;
using Acr.UserDialogs;
using System;

namespace FenbeTo.Mobile.ViewModels
{
    /// <summary>
    /// Assigns the award the coach picks, with a reason, to the player picked during a delivered
    /// session ("player", "sessionid"); the awards are the academy's system awards.
    /// </summary>
    public class AwardSelectorViewModel : ViewModelBase
    {
        IAwardService awardService;
        IUtilitiesService utilitiesService;
        /// <summary>
        /// Set once in Initialize and used only in the assign request. It is not bound to the view.
        /// </summary>
        int sessionID;

        string awardReason;
        public string AwardReason
        {
            get { return awardReason; }
            set { SetProperty(ref awardReason, value); }
        }

        public DelegateCommand AssignAwardCommand { get; }

        ApplicationUserDTO player;
        public ApplicationUserDTO Player
        {
            get { return player; }
            set { SetProperty(ref player, value); }
        }

        /// <summary>
        /// Null until GetSystemAwards returns a list, and stays null if the service returns null.
        /// </summary>
        ObservableCollection<AwardDTO> awards;
        public ObservableCollection<AwardDTO> Awards
        {
            get { return awards; }
            set { SetProperty(ref awards, value); }
        }

        AwardDTO selectedAward;
        public AwardDTO SelectedAward
        {
            get { return selectedAward; }
            set { SetProperty(ref selectedAward, value); }
        }

        public AwardSelectorViewModel(INavigationService navigationService, IAwardService awardService, IUtilitiesService utilitiesService) : base(navigationService)
        {
            this.awardService = awardService;
            this.utilitiesService = utilitiesService;
            AssignAwardCommand = new DelegateCommand(AssignAwardAction);
        }

        async void AssignAwardAction()
        {
            // Nothing is sent until an award is picked; the reason may stay empty.
            if (SelectedAward == null)
                return;
            // AwardReason is sent unchanged as the coach comment, so it is null if nothing was
            // typed.
            var result = await awardService.CoachAssignAward(sessionID, new PlayerAwardDTO { PlayerID = Player.Id, AwardID = SelectedAward.ID, CoachComment = AwardReason });
            // Any non-null result counts as success.
            if (result != null)
            {
                UserDialogs.Instance.Toast(AppResources.Saved);
                await NavigationService.GoBackAsync();
            }
            else
            {
                UserDialogs.Instance.Toast(AppResources.Failed);
            }
        }

        public override async void Initialize(INavigationParameters parameters)
        {
            // The player and session are set before the award list is awaited, so they are ready
            // before the list appears.
            Player = parameters["player"] as ApplicationUserDTO;
            sessionID = Convert.ToInt32(parameters["sessionid"]);
            var list = await utilitiesService.GetSystemAwards();
            if (list != null)
                Awards = new ObservableCollection<AwardDTO>(list);
        }
    }

    /// <summary>
    /// Starts with ID 1 and a fixed name. Awards stays null until it is set.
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
    /// Award text and image holder. Each setter raises change notification through BaseDTO's
    /// SetProperty.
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
