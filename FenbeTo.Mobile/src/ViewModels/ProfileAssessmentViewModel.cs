/*
 * Backs a score-entry page for one profile assessment, passed in as a GamificationHistoryDTO under
 * "history". Initialize loads the players of that history's squad. Tapping a player fetches that
 * player's gamification subcategories and existing test scores in parallel, then merges them into
 * one editable row per subcategory in ProfileTestAssessments. Saving sends every row's current and
 * previous score back for that history and player.
 */
using Acr.UserDialogs;
using FenbeTo.DTO.Core;
using FenbeTo.DTO.Shared;
using FenbeTo.Mobile.Services;
using Prism.Commands;
using Prism.Navigation;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;

namespace FenbeTo.Mobile.ViewModels
{
    public class ProfileAssessmentViewModel : ViewModelBase
    {
        private ISquadService squadService;
        private ITestingService testingService;
        private IPlayerService playerService;
        public ProfileAssessmentViewModel (INavigationService navigationService, ISquadService squadService, ITestingService testingService, IPlayerService playerService) : base (navigationService)
        {
            this.squadService = squadService;
            this.testingService = testingService;
            this.playerService = playerService;
            PlayerTappedCommand = new DelegateCommand<object> (PlayerTappedAction);
            SaveCommand = new DelegateCommand (SaveScoreAction);
        }

        public DelegateCommand SaveCommand { get; }
        public DelegateCommand<object> PlayerTappedCommand { get; }
        private ApplicationUserDTO selectedPlayer;

        public ApplicationUserDTO SelectedPlayer
        {
            get { return selectedPlayer; }
            set
            {
                if (Equals (selectedPlayer, value))
                    return;

                selectedPlayer = value;
                OnPropertyChanged (nameof (SelectedPlayer));
            }
        }
        private GamificationHistoryDTO gamificationHistory;

        public GamificationHistoryDTO GamificationHistory
        {
            get { return gamificationHistory; }
            set
            {
                if (Equals (gamificationHistory, value))
                    return;

                gamificationHistory = value;
                OnPropertyChanged (nameof (GamificationHistory));
            }
        }
        private ObservableCollection<ApplicationUserDTO> players = new ObservableCollection<ApplicationUserDTO> ();

        public ObservableCollection<ApplicationUserDTO> Players
        {
            get { return players; }
            set
            {
                if (Equals (Players, value))
                    return;

                players = value;
                OnPropertyChanged (nameof (Players));
            }
        }
        private ObservableCollection<ProfileTestAssessmentDTO> profileTestAssessments = new ObservableCollection<ProfileTestAssessmentDTO> ();

        public ObservableCollection<ProfileTestAssessmentDTO> ProfileTestAssessments
        {
            get { return profileTestAssessments; }
            set
            {
                if (Equals (ProfileTestAssessments, value))
                    return;

                profileTestAssessments = value;
                OnPropertyChanged (nameof (ProfileTestAssessments));
            }
        }
        /// <summary>
        /// A null tap is ignored. Otherwise the tapped item becomes SelectedPlayer and that
        /// player's rows are rebuilt.
        /// </summary>
        private void PlayerTappedAction (object itemTapped)
        {
            if (itemTapped == null)
                return;

            SelectedPlayer = itemTapped as FenbeTo.DTO.Shared.ApplicationUserDTO;
            LoadPlayerTestResults ();
        }

        /// <summary>
        /// Counter that tags each load, so only the newest load writes rows. If the user taps
        /// player A (version 1) and then player B (version 2), and A's requests finish last, A's
        /// load sees 1 ≠ 2 and discards its results.
        /// </summary>
        private int loadVersion;

        /// <summary>
        /// Rows are cleared at once so the previous player's scores never show under the new
        /// player. Both requests start before either is awaited.
        /// </summary>
        private async void LoadPlayerTestResults ()
        {
            var version = ++loadVersion;
            ProfileTestAssessments.Clear ();
            var GamificationsTask = playerService.GetPlayerGamificationCategories (SelectedPlayer.Id, false);
            var PlayerTestTask = testingService.GetPlayerProfileTest (GamificationHistory.ID, SelectedPlayer.Id);
            await Task.WhenAll (GamificationsTask, PlayerTestTask);
            if (version != loadVersion)
                return;

            var playerTest = PlayerTestTask.Result;

            // A null or empty category list leaves no rows. Each row's scores come from the test
            // entry with the same GamificationSubCategoryID; a subcategory with no matching entry,
            // or no test data at all, gets 0 for both scores.
            if (GamificationsTask.Result != null && GamificationsTask.Result.Any ())
            {
                foreach (var gamification in GamificationsTask.Result)
                {
                    ProfileTestAssessments.Add (new ProfileTestAssessmentDTO ()
                    {
                        ID = gamification.GamificationSubCategoryID,
                        Image = gamification.GamificationSubCategoryIconURL,
                        Name = gamification.Name,
                        GamificationCategoryID = gamification.GamificationSubCategoryGamificationCategoryID,
                        CurrentScore = playerTest != null && playerTest.Any () ? playerTest.FirstOrDefault (x => x.GamificationSubCategoryID == gamification.GamificationSubCategoryID)?.Score ?? 0 : 0,
                        PreviousScore = playerTest != null && playerTest.Any () ? playerTest.FirstOrDefault (x => x.GamificationSubCategoryID == gamification.GamificationSubCategoryID)?.PreviousScore ?? 0 : 0
                    });
                }
            }

        }

        /// <summary>
        /// Does nothing until a player is selected. It builds one result per row and shows a
        /// loading dialog during the update. Only the exact reply "true" counts as saved.
        /// </summary>
        private async void SaveScoreAction ()
        {
            if (SelectedPlayer == null)
                return;
            List<ProfileTestResultDTO> results = new List<ProfileTestResultDTO> ();
            using (UserDialogs.Instance.Loading ("Saving"))
            {
                foreach (var item in ProfileTestAssessments)
                {
                    results.Add (new ProfileTestResultDTO ()
                    {
                        GamificationSubCategoryID = item.ID,
                        PlayerID = SelectedPlayer.Id,
                        Score = item.CurrentScore,
                        PreviousScore = item.PreviousScore.Value
                    });
                }
                var result = await testingService.UpdatePlayerProfileTest (GamificationHistory.ID, SelectedPlayer.Id, results);

                if (result == "true")
                {
                    UserDialogs.Instance.Toast (Resources.AppResources.Saved);
                }
                else
                {
                    UserDialogs.Instance.Toast (Resources.AppResources.Failed);
                }
            }
        }

        private async Task LoadGamificationCategories ()
        {

        }

        /// <summary>
        /// A null or empty reply keeps the current player list; otherwise the list is replaced.
        /// </summary>
        private async Task LoadSquadPlayers ()
        {
            var players = await squadService.GetPlayersInSquad (GamificationHistory.SquadID);
            if (players != null && players.Any ())
            {
                Players.Clear ();
                Players = new ObservableCollection<ApplicationUserDTO> (players);
            }
        }

        /// <summary>
        /// Nothing is loaded unless a "history" parameter is present, and the rest of the page
        /// relies on GamificationHistory being set here.
        /// </summary>
        public override async void Initialize (INavigationParameters parameters)
        {
            if (parameters.ContainsKey ("history"))
            {
                GamificationHistory = parameters["history"] as GamificationHistoryDTO;
                await LoadSquadPlayers ();
                await LoadGamificationCategories ();
            }
        }
    }
}
