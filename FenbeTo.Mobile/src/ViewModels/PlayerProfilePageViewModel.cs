/*
 * Loads one player's profile data from the player, utilities and wearable services and exposes it
 * as bindable properties for a page with three switchable sections. The player's ID, name and
 * image start from Settings. Initialize can replace them, and SquadID, from navigation parameters.
 * Every loader reads PlayerID and SquadID when it starts, so those must be set before loading
 * begins. OnNavigatedTo starts all nine loaders on a new navigation, and RefreshCommand starts
 * them again with _forceRefresh. The loaders are async void and never awaited, so they run side by
 * side, finish in any order, and each writes only its own properties.
 */
using FenbeTo.DTO.Core;
using FenbeTo.DTO.Shared;
using FenbeTo.Mobile.Helpers;
using FenbeTo.Mobile.Resources;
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
    public class PlayerProfilePageViewModel : ViewModelBase
    {
        private readonly ISquadService squadService;
        private readonly IPlayerService playerService;
        private readonly IUtilitiesService utilitiesService;
        private readonly IWearableService wearableService;
        /// <summary>
        /// Evaluated once, when the view model is constructed. It is true only if the device had
        /// internet access at that moment and is never re-read, so RefreshAction passes whatever
        /// connectivity held at construction to every service call.
        /// </summary>
        private bool _forceRefresh = Xamarin.Essentials.Connectivity.NetworkAccess == Xamarin.Essentials.NetworkAccess.Internet;
        private bool isRefreshing;
        /// <summary>
        /// These three start from Settings and keep those values unless Initialize receives the
        /// matching navigation parameters.
        /// </summary>
        private string playerImage = Settings.ProfilePicture;
        private string playerName = Settings.GivenName;
        private string playerID = Settings.UserID;
        /// <summary>
        /// Stays 0 when no "squadid" parameter is passed, and the squad-scoped service calls then
        /// receive 0.
        /// </summary>
        private int squadID;
        private bool showStats;
        /// <summary>
        /// The profile section is visible first; SwitchViewAction keeps at most one of the three
        /// flags true.
        /// </summary>
        private bool showProfile = true;
        private bool showAwards;
        private GamificationHistoryDTO gamificationHistory;
        private ObservableCollection<AwardDTO> awards = new ObservableCollection<AwardDTO>();
        private double techScore;
        private double physicalScore;
        private double psyScore;
        private double socScore;
        private GamificationAwardDTO playerGrade = new GamificationAwardDTO();
        /// <summary>
        /// Running sums and item counts for the four categories, filled by LoadPlayerProfileResults
        /// and reset to zero at the start of each run that receives subcategories.
        /// </summary>
        private double techSum;
        private double phySum;
        private double psySum;
        private double socSum;
        private int techCount;
        private int phyCount;
        private int psyCount;
        private int socCount;
        private ObservableCollection<ProfileChartDTO> physicalTesting = new ObservableCollection<ProfileChartDTO>();
        private ObservableCollection<ProfileChartDTO> psychoData = new ObservableCollection<ProfileChartDTO>();
        private ObservableCollection<ProfileChartDTO> profileData = new ObservableCollection<ProfileChartDTO>();
        private ObservableCollection<ProfileChartDTO> attendanceData = new ObservableCollection<ProfileChartDTO>();
        private float numberOfSessions;
        private ObservableCollection<ProfileTestAssessmentDTO> profileTestAssessments = new ObservableCollection<ProfileTestAssessmentDTO>();
        private ObservableCollection<TrackerUploadDTO> trackerUploads = new ObservableCollection<TrackerUploadDTO>();
        private ObservableCollection<MatchDTO> matches = new ObservableCollection<MatchDTO>();

        /// <summary>
        /// RefreshAction reloads only while this is true and then sets it back to false.
        /// </summary>
        public bool IsRefreshing
        {
            get => isRefreshing;
            set
            {
                if (isRefreshing == value)
                    return;

                isRefreshing = value;
                OnPropertyChanged();
            }
        }

        public string PlayerImage
        {
            get => playerImage;
            set
            {
                // Ordinal comparison, so change notification fires only when the text differs
                // character for character; the same holds for Name and PlayerID.
                if (string.Equals(playerImage, value, StringComparison.Ordinal))
                    return;

                playerImage = value;
                OnPropertyChanged();
            }
        }

        public string Name
        {
            get => playerName;
            set
            {
                if (string.Equals(playerName, value, StringComparison.Ordinal))
                    return;

                playerName = value;
                OnPropertyChanged();
            }
        }

        public string PlayerID
        {
            get => playerID;
            set
            {
                if (string.Equals(playerID, value, StringComparison.Ordinal))
                    return;

                playerID = value;
                OnPropertyChanged();
            }
        }

        public int SquadID
        {
            get => squadID;
            set
            {
                if (squadID == value)
                    return;

                squadID = value;
                OnPropertyChanged();
            }
        }

        public bool ShowStats
        {
            get => showStats;
            set
            {
                if (showStats == value)
                    return;

                showStats = value;
                OnPropertyChanged();
            }
        }

        public bool ShowProfile
        {
            get => showProfile;
            set
            {
                if (showProfile == value)
                    return;

                showProfile = value;
                OnPropertyChanged();
            }
        }

        public bool ShowAwards
        {
            get => showAwards;
            set
            {
                if (showAwards == value)
                    return;

                showAwards = value;
                OnPropertyChanged();
            }
        }

        public DelegateCommand<string> SwitchViewCommand { get; }

        public DelegateCommand<object> OpenPerformanceCommand { get; }

        public DelegateCommand<object> OpenMatchReportCommand { get; }

        public DelegateCommand RefreshCommand { get; }

        /// <summary>
        /// Reloads nothing unless IsRefreshing is already true. Because the loaders are not
        /// awaited, IsRefreshing returns to false at once, before any of the data has arrived.
        /// </summary>
        private void RefreshAction()
        {
            if (IsRefreshing)
            {
                LoadPlayerAwards(_forceRefresh);
                LoadPlayerGrading(_forceRefresh);
                LoadPlayerProfileResults(_forceRefresh);
                LoadProfileChart(_forceRefresh);
                LoadPsychoChart(_forceRefresh);
                LoadAttendanceChart(_forceRefresh);
                LoadPhysicalTesting(_forceRefresh);
                LoadPlayerPerformance(_forceRefresh);
                LoadMatchesPlayed(_forceRefresh);
            }
            IsRefreshing = false;
        }

        /// <summary>
        /// The command parameter must be exactly "ShowStats", "ShowProfile" or "ShowAwards". Any
        /// other string, or null, leaves all three flags as they are.
        /// </summary>
        private void SwitchViewAction(string button)
        {
            switch (button)
            {
                case "ShowStats":
                    ShowStats = true;
                    ShowProfile = false;
                    ShowAwards = false;
                    break;

                case "ShowProfile":
                    ShowProfile = true;
                    ShowStats = false;
                    ShowAwards = false;
                    break;

                case "ShowAwards":
                    ShowAwards = true;
                    ShowProfile = false;
                    ShowStats = false;
                    break;

                default:
                    break;
            }
        }

        public GamificationHistoryDTO GamificationHistory
        {
            get => gamificationHistory;
            set
            {
                // Static object.Equals accepts null on either side, so clearing or setting from
                // null raises change notification without throwing.
                if (Equals(gamificationHistory, value))
                    return;

                gamificationHistory = value;
                OnPropertyChanged();
            }
        }

        public ObservableCollection<AwardDTO> Awards
        {
            get => awards;
            set
            {
                // Compares through the getter, which returns the same field. Assigning the same
                // collection instance is ignored, while a new instance always notifies unless
                // AwardDTO collections define equality otherwise.
                if (Equals(Awards, value))
                    return;

                awards = value;
                OnPropertyChanged();
            }
        }

        public double TechScore
        {
            get => techScore;
            set
            {
                if (techScore == value)
                    return;

                techScore = value;
                OnPropertyChanged();
            }
        }

        public double PhysicalScore
        {
            get => physicalScore;
            set
            {
                if (physicalScore == value)
                    return;

                physicalScore = value;
                OnPropertyChanged();
            }
        }

        public double PsyScore
        {
            get => psyScore;
            set
            {
                if (psyScore == value)
                    return;

                psyScore = value;
                OnPropertyChanged();
            }
        }

        public double SocScore
        {
            get => socScore;
            set
            {
                if (socScore == value)
                    return;

                socScore = value;
                OnPropertyChanged();
            }
        }

        public float NumberOfSessions
        {
            get => numberOfSessions;
            set
            {
                if (numberOfSessions == value)
                    return;

                numberOfSessions = value;
                OnPropertyChanged();
            }
        }

        public GamificationAwardDTO PlayerGrade
        {
            get => playerGrade;
            set
            {
                if (Equals(playerGrade, value))
                    return;

                playerGrade = value;
                OnPropertyChanged();
            }
        }

        public ObservableCollection<ProfileChartDTO> PhysicalTesting
        {
            get => physicalTesting;
            set
            {
                if (Equals(PhysicalTesting, value))
                    return;

                physicalTesting = value;
                OnPropertyChanged();
            }
        }

        public ObservableCollection<ProfileChartDTO> PsychoData
        {
            get => psychoData;
            set
            {
                if (Equals(PsychoData, value))
                    return;

                psychoData = value;
                OnPropertyChanged();
            }
        }

        public ObservableCollection<ProfileChartDTO> ProfileData
        {
            get => profileData;
            set
            {
                if (Equals(ProfileData, value))
                    return;

                profileData = value;
                OnPropertyChanged();
            }
        }

        public ObservableCollection<ProfileChartDTO> AttendanceData
        {
            get => attendanceData;
            set
            {
                if (Equals(AttendanceData, value))
                    return;

                attendanceData = value;
                OnPropertyChanged();
            }
        }

        public ObservableCollection<ProfileTestAssessmentDTO> ProfileTestAssessments
        {
            get => profileTestAssessments;
            set
            {
                if (Equals(ProfileTestAssessments, value))
                    return;

                profileTestAssessments = value;
                OnPropertyChanged();
            }
        }

        public ObservableCollection<TrackerUploadDTO> TrackerUploads
        {
            get => trackerUploads;
            set
            {
                if (Equals(TrackerUploads, value))
                    return;

                trackerUploads = value;
                OnPropertyChanged();
            }
        }

        public ObservableCollection<MatchDTO> Matches
        {
            get => matches;
            set
            {
                if (Equals(Matches, value))
                    return;

                matches = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Only stores the services and creates the commands; no data is loaded until navigation
        /// reaches OnNavigatedTo or RefreshCommand runs.
        /// </summary>
        public PlayerProfilePageViewModel(INavigationService navigationService, ISquadService squadService, IPlayerService playerService, IUtilitiesService utilitiesService, IWearableService wearableService) : base(navigationService)
        {
            this.squadService = squadService;
            this.playerService = playerService;
            this.utilitiesService = utilitiesService;
            this.wearableService = wearableService;
            SwitchViewCommand = new DelegateCommand<string>(SwitchViewAction);
            OpenPerformanceCommand = new DelegateCommand<object>(LoadPerformancePage);
            OpenMatchReportCommand = new DelegateCommand<object>(LoadMatchReportPage);
            RefreshCommand = new DelegateCommand(RefreshAction);
        }

        /// <summary>
        /// Clears the bound list first, so it stays empty if the subcategory request returns null
        /// or nothing; in that case the four scores keep their previous values.
        /// </summary>
        private async void LoadPlayerProfileResults(bool forceRefresh = false)
        {
            ProfileTestAssessments.Clear();

            Task<List<GamificationSubCategory_TDTO>> playerGamification = playerService.GetPlayerGamificationCategories(PlayerID, forceRefresh);
            Task<List<GamificationResultDTO>> playerTestTask = playerService.GetPlayerProfile(PlayerID, SquadID, forceRefresh);

            // Both requests run concurrently, and Result does not block once WhenAll has
            // completed.
            await Task.WhenAll(playerGamification, playerTestTask);

            var playerTest = playerTestTask.Result;

            if (playerGamification.Result != null && playerGamification.Result.Any())
            {
                // Reset so a reload does not add to totals from an earlier run.
                techSum = phySum = psySum = socSum = 0;
                techCount = phyCount = psyCount = socCount = 0;

                foreach (var gamification in playerGamification.Result)
                {
                    // FirstOrDefault takes the first result whose subcategory ID matches; later
                    // duplicates are ignored, and a subcategory with no result scores 0.
                    var profileTestAssessment = new ProfileTestAssessmentDTO
                    {
                        CurrentScore = playerTest != null && playerTest.Any() ? playerTest?.FirstOrDefault(x => x.GamificationSubCategoryID == gamification.GamificationSubCategoryID)?.ResultValue ?? 0 : 0,
                        ID = gamification.GamificationSubCategoryID,
                        Image = gamification.GamificationSubCategoryIconURL,
                        Name = gamification.Name,
                        GamificationCategoryID = gamification.GamificationSubCategoryGamificationCategoryID,
                    };

                    ProfileTestAssessments.Add(profileTestAssessment);

                    // Each subcategory is counted in at most one category. A category ID matching
                    // none of the four adds to the list but to no score.
                    if (gamification.GamificationSubCategoryGamificationCategoryID == (int)GamificationCategory.Technical)
                    {
                        techCount++;
                        techSum += profileTestAssessment.CurrentScore;
                    }

                    if (gamification.GamificationSubCategoryGamificationCategoryID == (int)GamificationCategory.Psychological)
                    {
                        psyCount++;
                        psySum += profileTestAssessment.CurrentScore;
                    }

                    if (gamification.GamificationSubCategoryGamificationCategoryID == (int)GamificationCategory.Social)
                    {
                        socCount++;
                        socSum += profileTestAssessment.CurrentScore;
                    }

                    if (gamification.GamificationSubCategoryGamificationCategoryID == (int)GamificationCategory.Physical)
                    {
                        phyCount++;
                        phySum += profileTestAssessment.CurrentScore;
                    }
                }

                // Example: three technical items scoring 8, 7 and 9 give 24 / (10 * 3) * 100 = 80.
                // When a category has no items, its count is 0 and its score is shown as 0.
                TechScore = techCount > 0 ? (techSum / (10 * techCount)) * 100 : 0;
                PhysicalScore = phyCount > 0 ? (phySum / (10 * phyCount)) * 100 : 0;
                SocScore = socCount > 0 ? (socSum / (10 * socCount)) * 100 : 0;
                PsyScore = psyCount > 0 ? (psySum / (10 * psyCount)) * 100 : 0;
            }
        }

        /// <summary>
        /// Clears before fetching, so the chart is empty while loading and stays empty if nothing
        /// comes back.
        /// </summary>
        private async void LoadProfileChart(bool forceRefresh = false)
        {
            ProfileData.Clear();

            var profileChart = await playerService.GetProfileChart(PlayerID, SquadID, forceRefresh);

            if (profileChart != null && profileChart.Any())
            {
                ProfileData = new ObservableCollection<ProfileChartDTO>(profileChart);
            }
        }

        /// <summary>
        /// Unlike LoadProfileChart this does not clear first, so a null or empty response keeps the
        /// previous chart data.
        /// </summary>
        private async void LoadPsychoChart(bool forceRefresh = false)
        {
            var psychoChart = await playerService.GetPsychoChart(PlayerID, SquadID, forceRefresh);

            if (psychoChart != null && psychoChart.Any())
            {
                PsychoData = new ObservableCollection<ProfileChartDTO>(psychoChart);
            }
        }

        /// <summary>
        /// Builds a two-slice chart from counts, despite the property name. For example, 12
        /// sessions with 9 attended gives slices of 9 and 12 - 9 = 3. A null response leaves the
        /// previous slices and session count in place.
        /// </summary>
        private async void LoadAttendanceChart(bool forceRefresh = false)
        {
            var attendance = await playerService.GetPlayerAttendance(PlayerID, SquadID, forceRefresh);

            if (attendance != null)
            {
                AttendanceData.Clear();

                AttendanceData.Add(new ProfileChartDTO()
                {
                    Percentage = attendance.AttendanceCount,
                    Name = AppResources.Attended
                });

                AttendanceData.Add(new ProfileChartDTO()
                {
                    Percentage = attendance.NumberOfSessions - attendance.AttendanceCount,
                    Name = AppResources.NotAttended
                });

                NumberOfSessions = attendance.NumberOfSessions;
            }
        }

        /// <summary>
        /// Fetches the full award catalogue and the player's earned awards concurrently. If the
        /// catalogue is null or empty, Awards is left unchanged even when the player has awards.
        /// </summary>
        private async void LoadPlayerAwards(bool forceRefresh = false)
        {
            Task<List<AwardDTO>> awardsTask = utilitiesService.GetSystemAwards(forceRefresh);
            Task<List<PlayerAwardDTO>> playerAwardTask = playerService.GetPlayerAwards(PlayerID, SquadID, forceRefresh);

            await Task.WhenAll(awardsTask, playerAwardTask);

            var awardsResult = awardsTask.Result;
            var playerAwardResult = playerAwardTask.Result;

            if (awardsResult != null && awardsResult.Any())
            {
                // The collection is replaced before marking, so IsSelected is set on the same
                // items the page is bound to.
                Awards = new ObservableCollection<AwardDTO>(awardsResult);

                if (playerAwardResult != null && playerAwardResult.Any())
                {
                    foreach (var playerAward in playerAwardResult)
                    {
                        // Earned awards with no catalogue entry are skipped. An award earned twice
                        // is simply marked selected again.
                        var award = Awards.FirstOrDefault(x => x.ID == playerAward.AwardID);

                        if (award != null)
                            award.IsSelected = true;
                    }
                }
            }
        }

        private async void LoadPhysicalTesting(bool forceRefresh = false)
        {
            var physicalTestResults = await playerService.GetPlayerPhysicalTesting(PlayerID, SquadID, forceRefresh);

            if (physicalTestResults != null && physicalTestResults.Any())
            {
                PhysicalTesting = new ObservableCollection<ProfileChartDTO>(physicalTestResults);
            }
        }

        /// <summary>
        /// A null grade keeps the current value, which is the empty GamificationAwardDTO created
        /// with the field until a grade loads.
        /// </summary>
        private async void LoadPlayerGrading(bool forceRefresh = false)
        {
            var playerGrading = await playerService.GetPlayerGrade(PlayerID, SquadID, forceRefresh);

            if (playerGrading != null)
                PlayerGrade = playerGrading;
        }

        /// <summary>
        /// Scoped by PlayerID only; SquadID is not sent. A null or empty list keeps earlier
        /// uploads.
        /// </summary>
        private async void LoadPlayerPerformance(bool forceRefresh = false)
        {
            var uploads = await wearableService.GetPlayerTrackerList(PlayerID, forceRefresh);

            if (uploads != null && uploads.Any())
                TrackerUploads = new ObservableCollection<TrackerUploadDTO>(uploads);
        }

        /// <summary>
        /// Like the tracker uploads, this is scoped by PlayerID only, and an empty response keeps
        /// the previous matches.
        /// </summary>
        private async void LoadMatchesPlayed(bool forceRefresh = false)
        {
            var matchesPlayed = await playerService.GetMatchesPlayed(PlayerID, forceRefresh);

            if (matchesPlayed != null && matchesPlayed.Any())
                Matches = new ObservableCollection<MatchDTO>(matchesPlayed);
        }

        /// <summary>
        /// The command parameter is passed through unchanged as "uploadid" together with the
        /// current PlayerID. The navigation task is not awaited.
        /// </summary>
        private void LoadPerformancePage(object periodID)
        {
            var Parameters = new NavigationParameters
            {
                { "uploadid", periodID},
                { "playerid", PlayerID},
            };

            NavigationService.NavigateAsync("PerformancePeriodPagePage", Parameters);
        }

        /// <summary>
        /// Same pattern as LoadPerformancePage, with the command parameter passed as "matchid".
        /// </summary>
        private void LoadMatchReportPage(object matchID)
        {
            var Parameters = new NavigationParameters
            {
                { "matchid", matchID},
                { "playerid", PlayerID},
            };

            NavigationService.NavigateAsync("MatchReportPage", Parameters);
        }

        /// <summary>
        /// Loads only on NavigationMode.New, so returning to this page from a detail page does not
        /// reload. The first load passes false for every forceRefresh argument.
        /// </summary>
        public async override void OnNavigatedTo(INavigationParameters parameters)
        {
            base.OnNavigatedTo(parameters);

            if (parameters.GetNavigationMode() == NavigationMode.New)
            {
                LoadPlayerAwards(false);
                LoadPlayerGrading(false);
                LoadPlayerProfileResults(false);
                LoadProfileChart(false);
                LoadPsychoChart(false);
                LoadAttendanceChart(false);
                LoadPhysicalTesting(false);
                LoadPlayerPerformance(false);
                LoadMatchesPlayed(false);
            }
        }

        /// <summary>
        /// Each value is applied only when its key is present. "squadid" must hold a boxed int, or
        /// the cast throws InvalidCastException. The string values are converted with ToString, so
        /// a key present with a null value throws.
        /// </summary>
        public override async void Initialize(INavigationParameters parameters)
        {
            if (parameters.ContainsKey("playerid"))
                PlayerID = parameters["playerid"].ToString();

            if (parameters.ContainsKey("squadid"))
                SquadID = (int)parameters["squadid"];

            if (parameters.ContainsKey("playername"))
                Name = parameters["playername"].ToString();

            if (parameters.ContainsKey("playerimage"))
                PlayerImage = parameters["playerimage"].ToString();
        }
    }
}
