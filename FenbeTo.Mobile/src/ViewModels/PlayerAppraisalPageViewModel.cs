/*
 * Shows and edits one player's appraisal within a testing history. Initialize reads the history
 * ID, player ID and player name sent by the assessment screen, then fetches the stored appraisal.
 * SaveCommand sends the edited PlayerTest back for the same player and history.
 */
using Acr.UserDialogs;
using FenbeTo.DTO.Core;
using FenbeTo.DTO.Shared;
using FenbeTo.Mobile.Helpers;
using FenbeTo.Mobile.Resources;
using FenbeTo.Mobile.Services;
using FenbeTo.Mobile.Views;
using Prism.Commands;
using Prism.Navigation;
using System;
using System.Threading.Tasks;

namespace FenbeTo.Mobile.ViewModels
{
    public class PlayerAppraisalPageViewModel : ViewModelBase
    {
        private readonly IPlayerService playerService;
        /// <summary>
        /// Starts as an empty object so bindings have a target before the fetch, and it stays that
        /// way if no appraisal is returned.
        /// </summary>
        PlayerTestDTO _playerTest = new PlayerTestDTO();
        private int _historyID;
        private string _playerID;
        string _playerName;
        public DelegateCommand SaveCommand { get; }
        public PlayerTestDTO PlayerTest
        {
            get { return _playerTest; }
            set
            {
                if (Equals(_playerTest, value))
                {
                    return;
                }

                _playerTest = value;
                RaisePropertyChanged(nameof(PlayerTest));
            }
        }
        public int HistoryID
        {
            get { return _historyID; }
            set
            {
                if (_historyID == value)
                {
                    return;
                }

                _historyID = value;
                RaisePropertyChanged(nameof(HistoryID));
            }
        }
        public string PlayerID
        {
            get { return _playerID; }
            set
            {
                // The ordinal comparison treats any character difference, including case, as a
                // change.
                if (string.Equals(_playerID, value,
                    StringComparison.Ordinal))
                {
                    return;
                }

                _playerID = value;
                RaisePropertyChanged(nameof(PlayerID));
            }
        }
        public string PlayerName
        {
            get { return _playerName; }
            set
            {
                if (string.Equals(_playerName, value,
                    StringComparison.Ordinal))
                {
                    return;
                }

                _playerName = value;
                RaisePropertyChanged(nameof(PlayerName));
            }
        }

        public PlayerAppraisalPageViewModel(
            INavigationService navigationService,
            IPlayerService playerService)
            : base(navigationService)
        {
            this.playerService = playerService;
            SaveCommand = new DelegateCommand(SaveAction);
        }
        /// <summary>
        /// Sends the whole PlayerTest. Any non-null reply counts as success and shows the saved
        /// toast, while null shows the failure toast. The loading dialog covers the whole await.
        /// </summary>
        async void SaveAction()
        {
            using (UserDialogs.Instance.Loading(AppResources.Loading))
            {
                var result = await playerService.UpdatePlayerAppraisal(PlayerID, HistoryID, PlayerTest);
                if (result != null)
                {
                    UserDialogs.Instance.Toast(AppResources.Saved);
                }
                else
                {
                    UserDialogs.Instance.Toast(AppResources.Failed);
                }
            }
        }
        async Task LoadPlayerTest()
        {
            // Fetched fresh: a cached reply would hide the appraisal saved since.
            var result = await playerService.GetPlayerAppraisal(PlayerID, HistoryID, true);
            // A null reply keeps the previous PlayerTest rather than clearing the form.
            if (result != null)
            {
                PlayerTest = result;
            }
        }
        async public override void Initialize(INavigationParameters parameters)
        {
            // Only "historyid" is checked; "playerid" and "playername" are read without a check,
            // because PhysicalTestAssessmentViewModel sends all three together.
            if (parameters.ContainsKey("historyid"))
            {
                // Parsed as int to match the HistoryID property type.
                HistoryID = Convert.ToInt32(parameters["historyid"]);
                PlayerID = parameters["playerid"].ToString();
                PlayerName = parameters["playername"].ToString();
                // Loading runs only after the IDs are set, because the fetch is keyed by PlayerID
                // and HistoryID.
                await LoadPlayerTest();
            }
        }
    }
}
