/*
 * View model for a player list page. It loads players from the player service into an observable
 * list and lets the user add a player by entering a numeric code twice. It also opens a profile
 * page or a sessions page for the expanded player, first asking for a verification code when that
 * player is not linked to the parent. Initialize runs the first load, and both a successful add
 * and a successful verification reload the list.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Acr.UserDialogs;
using FenbeTo.DTO.Shared;
using FenbeTo.Mobile.Resources;
using FenbeTo.Mobile.Services;
using Prism.Commands;
using Prism.Navigation;
using Prism.Services;
using tx = FenbeTo.Mobile.Constants.PropNames;

namespace FenbeTo.Mobile.ViewModels
{
    public class PlayerPageViewModel : ViewModelBase
    {
        IParentService parentService;
        IPlayerService playerService;
        /// <summary>
        /// GetPlayers refills this same instance rather than replacing it, so views bound to it see
        /// the changes through collection notifications.
        /// </summary>
        private ObservableCollection<ApplicationUserDTO> _playerList = new ObservableCollection<ApplicationUserDTO>();


        /// <summary>
        /// Set by NestedAction and then read to build the navigation parameters.
        /// </summary>
        ApplicationUserDTO player;
        public PlayerPageViewModel(INavigationService navigationService, IParentService parentService, IPlayerService playerService)
            : base(navigationService)
        {
            this.parentService = parentService;
            this.playerService = playerService;
            NewPlayerCommand = new DelegateCommand(NewPlayerAction);
            AddPlayerCommand = new DelegateCommand(AddPlayerAction);
            NestedActionCommand = new DelegateCommand<string>(NestedAction);
        }

        #region [PROPERTIES]

        public DelegateCommand NewPlayerCommand { get; }
        public DelegateCommand AddPlayerCommand { get; }

        public DelegateCommand<string> NestedActionCommand { get; }
        private async void AddPlayerAction()
        {
            // The checks run in order: both entries filled, then both equal, and only then the
            // parse and the service call.
            if (string.IsNullOrWhiteSpace(PlayerCode) || string.IsNullOrWhiteSpace(VerifyPlayerCode))
            {
                UserDialogs.Instance.Toast("Code Missing");

                        return;
            }

            if (PlayerCode != VerifyPlayerCode)
            {
                UserDialogs.Instance.Toast("Code Mismatch");

                return;
            }

            UserDialogs.Instance.Toast(AppResources.PleaseWait);
            // Non-numeric or out-of-range text, such as "12a" or "3000000000", is reported as a
            // failure.
            if (int.TryParse(PlayerCode, out int playerCode) && await parentService.AddNewPlayer(playerCode))
            {
                PlayerCode = "";
                VerifyPlayerCode = "";
                 UserDialogs.Instance.Toast("Player Added");
         
                // The form is hidden explicitly rather than toggled, so it ends closed whatever
                // state the toggle command left it in.
                NewPlayerView = false;
                await GetPlayers();

            }
            else
            {
                UserDialogs.Instance.Toast("Failed");

            }
        }
        private void NewPlayerAction()
        {
            // Each call flips the add form's visibility, so two calls bring it back to where it
            // started.
            NewPlayerView = !NewPlayerView;
        }

        private async void NestedAction(string page)
        {
            // The first entry with IsExpanded set is the player the command acts on.
            player = PlayerList.Where(x => x.IsExpanded).FirstOrDefault();
            if (!player.IsParentPlayerLinked)
            {
                var res = await UserDialogs.Instance.PromptAsync("Verification Code", "Code?", "Validate", "Cancel", "Verification Code", InputType.Number);
                // Cancelling the prompt or leaving it blank ends the command without navigating.
                if (res.Ok && !string.IsNullOrWhiteSpace(res.Text))
                {
                    // A non-numeric entry and a rejected code both show "Failed" and stop. On
                    // success the list is reloaded and navigation continues with the player object
                    // captured before the reload.
                    if (int.TryParse(res.Text, out int verifyCode) && await parentService.VerifyPlayerCode(player.clubUniqueRef, verifyCode))
                    {
                        UserDialogs.Instance.Toast("Successful");
                        await GetPlayers();

                    }
                    else
                    {
                        UserDialogs.Instance.Toast("Failed");
                        return;
                    }
                }
                else
                {
                    return;
                }
            }
            // Any other page value, not just a sessions value, leads to the sessions page with
            // only the player id.
            if (page == "PlayerProfile")
            {
                NavigationParameters parameters = new NavigationParameters
                {
                    { "playerid",player.Id },
                    { "playername",player.Name},
                    { "playerimage",player.userImage ?? "defaultuser" }
                };

                await NavigationService.NavigateAsync("PlayerProfilePage", parameters);
            }
            else
            {
                NavigationParameters parameters = new NavigationParameters
                {
                    { "playerid",player.Id }                   
                };
                await NavigationService.NavigateAsync("SessionsLandingPage", parameters);
            }
        }

        public ObservableCollection<ApplicationUserDTO> PlayerList
        {
            get { return _playerList; }
            set
            {
                // ObservableCollection does not override Equals, so this is a reference check:
                // assigning the same instance raises no notification.
                if (Equals(PlayerList, value))
                    return;
                _playerList = value;
                RaisePropertyChanged(tx.PlayerList);
            }
        }

        public async Task GetPlayers()
        {
            var res = await playerService.GetAllPlayers(true);
            // A null or empty result leaves the current list as it is, so an empty fetch does not
            // clear the players already shown.
            if (res != null && res.Any())
            {
                PlayerList.Clear();

                foreach (var item in res)
                {
                    PlayerList.Add(item);
                }
            }
        }




        #endregion

        public override async void Initialize(INavigationParameters parameters)
        {
            // The list is first filled here, when the page is initialized.
            await GetPlayers(); 
        }

        #region Properties

       
        string _PlayerCode;

        public string PlayerCode
        {

            get { return _PlayerCode; }

            set
            {
                // string.Equals treats null and "" as different, so clearing a never-set code to
                // "" still raises a change.
                if (string.Equals(_PlayerCode, value))
                    return;
                _PlayerCode = value;
                RaisePropertyChanged(tx.PlayerCode);
            }
        }

        string _VerifyPlayerCode;

        public string VerifyPlayerCode
        {

            get { return _VerifyPlayerCode; }

            set
            {
                if (string.Equals(_VerifyPlayerCode, value))
                    return;
                _VerifyPlayerCode = value;
                RaisePropertyChanged(tx.VerifyPlayerCode);
            }
        }
        #endregion
        bool _NewPlayerView;

        public bool NewPlayerView
        {

            get { return _NewPlayerView; }

            set
            {
                // A repeated value is ignored, so a notification is raised only on a real change
                // of visibility.
                if (_NewPlayerView == value)
                    return;
                _NewPlayerView = value;
                RaisePropertyChanged(tx.NewPlayerView);
            }
        }
    }

}
