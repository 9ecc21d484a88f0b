/*
 * Drives a physical test session for one squad's testing history. It builds a row per squad
 * player, lets the user pick a test category and a result slot, times each player with a
 * tap-to-start, tap-to-stop stopwatch, and saves the per-player results through the testing
 * service. Initialize loads players first and categories second, and loading categories selects
 * the first one and fetches stored results into the player rows. Changing the category or the
 * result slot clears every row and reloads results for the new combination. The rows in
 * PhysicalTestAssessments are the shared state that timers, loads and the save all read or write.
 */
using Acr.UserDialogs;
using Prism.Commands;
using Prism.Navigation;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Timers;
using Prism.Services;
using FenbeTo.DTO.Shared;
using FenbeTo.DTO.Core;
using FenbeTo.Mobile.Services;

namespace FenbeTo.Mobile.ViewModels
{
    public class PhysicalTestAssessmentViewModel : ViewModelBase
    {
        private readonly IUtilitiesService utilitiesService;
        private readonly ITestingService testingService;
        private readonly ISquadService squadService;
        private readonly IDeviceService deviceService;
        ObservableCollection<TestingCategoryDTO> _testingCategories = new ObservableCollection<TestingCategoryDTO>();
        TestingCategoryDTO _testCategory;
        List<ApplicationUserDTO> _players = new List<ApplicationUserDTO>();
        PhysicalTestingHistoryDTO _testingHistory;
        List<PhysicalTestResultDTO> _physicalTestResults = new List<PhysicalTestResultDTO>();
        /// <summary>
        /// Result slot being shown. It starts at 1, so loads ask for slot 1 until the result
        /// selector popup returns another value.
        /// </summary>
        int _resultID = 1;
        private ObservableCollection<PhysicalTestAssessmentDTO> _physicalTestAssessments = new ObservableCollection<PhysicalTestAssessmentDTO>();
        private PhysicalTestAssessmentDTO _currentRun;
        System.Timers.Timer timer;
        DateTime startTime;

        public DelegateCommand<PhysicalTestAssessmentDTO> PlayerAppraisalCommand { get; }
        public DelegateCommand SaveTestCommand { get; }
        public DelegateCommand ResultTappedCommand { get; }
        public DelegateCommand<object> TestTappedCommand { get; }
        public DelegateCommand<object> TimerTapCommand { get; }
        public PhysicalTestingHistoryDTO TestingHistory
        {
            get { return _testingHistory; }
            set
            {
                // Setters skip unchanged values, so bindings get no redundant change
                // notifications; every property in this class uses the same guard.
                if (Equals(_testingHistory, value))
                {
                    return;
                }

                _testingHistory = value;
                RaisePropertyChanged(nameof(TestingHistory));
            }
        }
        public TestingCategoryDTO TestCategory
        {
            get { return _testCategory; }
            set
            {
                if (Equals(_testCategory, value))
                {
                    return;
                }

                _testCategory = value;
                RaisePropertyChanged(nameof(TestCategory));
            }
        }
        public int ResultID
        {
            get { return _resultID; }
            set
            {
                if (_resultID == value)
                {
                    return;
                }

                _resultID = value;
                RaisePropertyChanged(nameof(ResultID));
            }
        }
        public ObservableCollection<TestingCategoryDTO> TestingCategories
        {
            get { return _testingCategories; }
            set
            {
                if (Equals(TestingCategories, value))
                {
                    return;
                }

                _testingCategories = value;
                RaisePropertyChanged(nameof(TestingCategories));
            }
        }
        /// <summary>
        /// Players and PhysicalTestResults are plain lists, so Clear and AddRange on them raise no
        /// notification; only assigning a new list does.
        /// </summary>
        public List<ApplicationUserDTO> Players
        {
            get { return _players; }
            set
            {
                if (Equals(Players, value))
                {
                    return;
                }

                _players = value;
                RaisePropertyChanged(nameof(Players));
            }
        }
        public List<PhysicalTestResultDTO> PhysicalTestResults
        {
            get { return _physicalTestResults; }
            set
            {
                if (Equals(PhysicalTestResults, value))
                {
                    return;
                }

                _physicalTestResults = value;
                RaisePropertyChanged(nameof(PhysicalTestResults));
            }
        }
        public ObservableCollection<PhysicalTestAssessmentDTO> PhysicalTestAssessments
        {
            get { return _physicalTestAssessments; }
            set
            {
                if (Equals(PhysicalTestAssessments, value))
                {
                    return;
                }

                _physicalTestAssessments = value;
                RaisePropertyChanged(nameof(PhysicalTestAssessments));
            }
        }
        public PhysicalTestAssessmentDTO CurrentRun
        {
            get { return _currentRun; }
            set
            {
                if (Equals(_currentRun, value))
                {
                    return;
                }

                _currentRun = value;
                RaisePropertyChanged(nameof(CurrentRun));
            }
        }

        public PhysicalTestAssessmentViewModel(
            INavigationService navigationService,
            IUtilitiesService utilitiesService,
            ITestingService testingService,
            ISquadService squadService,
            IDeviceService deviceService)
            : base(navigationService)
        {
            this.utilitiesService = utilitiesService;
            this.testingService = testingService;
            this.squadService = squadService;
            this.deviceService = deviceService;

            TestTappedCommand = new DelegateCommand<object>(TestTappedAction);
            TimerTapCommand = new DelegateCommand<object>(TimerTapAction);
            ResultTappedCommand = new DelegateCommand(ResultTappedAction);
            SaveTestCommand = new DelegateCommand(SaveCurrentResults);
            PlayerAppraisalCommand = new DelegateCommand<PhysicalTestAssessmentDTO>(PlayerAppraisalAction);
        }

        /// <summary>
        /// Opens the appraisal page for one row, passing the history ID, the row's ID and its
        /// display name under the keys that PlayerAppraisalPageViewModel.Initialize reads. A null
        /// tap does nothing.
        /// </summary>
        void PlayerAppraisalAction(PhysicalTestAssessmentDTO physicalTest)
        {
            if (physicalTest == null)
                return;

            var navigationParams = new NavigationParameters
            {
                { "historyid", TestingHistory.ID },
                { "playerid", physicalTest.ID },
                { "playername", physicalTest.Name }
            };
            NavigationService.NavigateAsync("PlayerAppraisalPage", navigationParams);
        }
        /// <summary>
        /// Opens the result selector with the current slot; the chosen slot comes back through
        /// OnNavigatedTo under the same "resultid" key.
        /// </summary>
        void ResultTappedAction()
        {
            var navigationParams = new NavigationParameters
            {
                { "resultid", ResultID }
            };
            NavigationService.NavigateAsync("ResultSelectorPopup", navigationParams);
        }
        /// <summary>
        /// Makes the tapped category current, flags each category whose ID matches it as selected
        /// and unflags the rest, then reloads the rows' results for that category.
        /// </summary>
        void TestTappedAction(object itemTapped)
        {
            if (itemTapped == null)
                return;

            TestCategory = itemTapped as TestingCategoryDTO;
            foreach (var item in TestingCategories)
            {
                item.IsSelected = item.ID == TestCategory.ID;
            }
            LoadPlayerTestResults();
        }
        /// <summary>
        /// Toggles the stopwatch of the tapped row; taps on anything that is not an assessment row
        /// are ignored.
        /// </summary>
        void TimerTapAction(object itemTapped)
        {
            var tappedRun = itemTapped as PhysicalTestAssessmentDTO;
            if (tappedRun != null)
            {
                CurrentRun = tappedRun;
                CalculateTime();
            }
        }
        /// <summary>
        /// Starts or stops the row's own timer. Each running row holds a separate Timer, so several
        /// players can be timed at once, and Timer_Elapsed finds the row by the timer that fired.
        /// </summary>
        void CalculateTime()
        {
            var currentPlayer = PhysicalTestAssessments.FirstOrDefault(x => x.ID == CurrentRun.ID);
            if(currentPlayer.IsRunning)
            {
                currentPlayer.PlayerTimer.Stop();
                currentPlayer.PlayerTimer = null;
                currentPlayer.IsRunning = false;
                // Stored as minutes.seconds, not decimal minutes: a run of 1 min 5 s formats as
                // "1.05" and parses to 1.05. Parsing with the invariant culture reads the literal
                // dot as the decimal point on any device locale.
                currentPlayer.Result = Convert.ToDouble(string.Format("{0}.{1:00}", currentPlayer.TimeTaken.Minutes, currentPlayer.TimeTaken.Seconds), System.Globalization.CultureInfo.InvariantCulture);
            }
            else
            { 
                // The 1 ms interval refreshes TimeTaken as often as the timer can fire. Elapsed
                // time is measured from StartTime rather than by counting ticks, so late ticks do
                // not skew it.
                currentPlayer.PlayerTimer = new System.Timers.Timer(1);
                currentPlayer.PlayerTimer.Elapsed += Timer_Elapsed;
                currentPlayer.StartTime = DateTime.UtcNow;
                currentPlayer.IsRunning = true;
                currentPlayer.PlayerTimer.Start();
            }
        }
        /// <summary>
        /// Runs on each tick, on a thread-pool thread because no synchronizing object is set. It
        /// recomputes the elapsed span from the row's UTC start time. A tick from a timer that no
        /// row holds any more matches no row and is dropped.
        /// </summary>
        void Timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            var currentPlayer = PhysicalTestAssessments.FirstOrDefault(x => x.PlayerTimer == sender);
            if (currentPlayer == null)
                return;
            currentPlayer.TimeTaken = DateTime.UtcNow - currentPlayer.StartTime;
        }

        /// <summary>
        /// Zeroes every row, then fetches stored results for the current history, category and
        /// slot. Each result is copied into the row whose ID equals its PlayerID, so rows without a
        /// stored result stay at 0. A null or empty reply leaves all rows at zero. The loading
        /// dialog is disposed only after the await, so it stays up until the fetch finishes.
        /// </summary>
        async void LoadPlayerTestResults()
        {
            using (UserDialogs.Instance.Loading("Retrieving"))
            {
                ClearCurrentResult();
                PhysicalTestResults.Clear();
                var results = await testingService.GetPhysicalTestPlayers(TestingHistory.ID, TestCategory.ID, ResultID);
                if (results != null && results.Any())
                {
                    PhysicalTestResults.AddRange(results);
                    foreach (var player in PhysicalTestAssessments)
                    {
                        player.Result = PhysicalTestResults.FirstOrDefault(x => x.PlayerID == player.ID)?.Result ?? 0;
                    }
                }
            }
        }
        /// <summary>
        /// Sends one result per row, zeros included, for the current category and slot. Only a
        /// reply of exactly "true" shows the saved toast; any other reply shows nothing.
        /// </summary>
        async void SaveCurrentResults()
        {
            var newResults = new List<PhysicalTestResultDTO>();
            foreach (var player in PhysicalTestAssessments)
            {
                newResults.Add(new PhysicalTestResultDTO
                {
                    PlayerID = player.ID,
                    ResultID = ResultID,
                    TestID = TestCategory.ID,
                    Result = player.Result
                });
            }
            using (UserDialogs.Instance.Loading("Saving"))
            {
                var result = await testingService.UpdatePhysicalTestPlayers(TestingHistory.ID, TestCategory.ID, ResultID, newResults);
                if (result == "true")
                {
                    UserDialogs.Instance.Toast(Mobile.Resources.AppResources.Saved);
                }
            }
        }
        /// <summary>
        /// Resets only the displayed values. A timer that is still running keeps ticking and
        /// overwrites TimeTaken on its next tick.
        /// </summary>
        void ClearCurrentResult()
        {
            foreach (var player in PhysicalTestAssessments)
            {
                player.Result = 0;
                player.TimeTaken = TimeSpan.FromSeconds(0);
            }
        }
        /// <summary>
        /// Loads the category list, selects the first category and starts the result load. With no
        /// categories, nothing is selected and no results are fetched.
        /// </summary>
        async Task LoadTestingCategories()
        {
            var testingCats = await utilitiesService.GetTestCategories(false);
            if (testingCats != null && testingCats.Any())
            {
                TestingCategories = new ObservableCollection<TestingCategoryDTO>(testingCats);
                TestCategory = TestingCategories[0];
                foreach (var item in TestingCategories)
                {
                    item.IsSelected = item.ID == TestCategory.ID;
                }
                LoadPlayerTestResults();
            }
        }
        /// <summary>
        /// Rebuilds one assessment row per squad member with a zeroed result and time. A null or
        /// empty reply keeps whatever rows already exist.
        /// </summary>
        async Task LoadSquadPlayers()
        {
            var players = await squadService.GetPlayersInSquad(TestingHistory.SquadID);
            if (players != null && players.Any())
            {
                Players.Clear();
                Players.AddRange(players);

                PhysicalTestAssessments.Clear();
                foreach (var player in Players)
                {
                    PhysicalTestAssessments.Add(new PhysicalTestAssessmentDTO
                    {
                        ID = player.Id,
                        Image = player.userImage,
                        Name = $"{player.FirstName} {player.LastName}",
                        Result = 0,
                        TimeTaken = TimeSpan.FromMilliseconds(0),
                    });
                }
            }
        }
        /// <summary>
        /// Handles the return from the result selector. The slot arrives as a short, and results
        /// reload only when it differs from the current slot: going from slot 1 to slot 2 reloads,
        /// while picking 1 again does nothing.
        /// </summary>
        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            if (parameters.GetNavigationMode() == NavigationMode.Back)
            {
                if (parameters.ContainsKey("resultid"))
                {
                    short newResID = Convert.ToInt16(parameters["resultid"]);
                    if (ResultID != newResID)
                    {
                        ResultID = newResID;
                        LoadPlayerTestResults();
                    }
                }
            }
        }
        /// <summary>
        /// Players must load before categories, because loading categories starts the result load,
        /// which writes into the player rows; in the reverse order the results would find no rows
        /// to fill. Without a "history" parameter, nothing is loaded.
        /// </summary>
        async public override void Initialize(INavigationParameters parameters)
        {
            if (parameters.ContainsKey("history"))
            {
                TestingHistory = parameters["history"] as PhysicalTestingHistoryDTO;
                await LoadSquadPlayers();
                await LoadTestingCategories();
            }
        }
    }
}
