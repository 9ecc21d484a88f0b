/*
 * Loads a match's processed report when the page is navigated to, and exposes it as a list whose
 * first entry is the whole-match totals, followed by one entry per period. Initialize reads the
 * "matchid" and "playerid" parameters into private properties, then GetMatchReport clears the list
 * and fetches rows from the event service. It adds a summed totals row, then either groups the
 * rows by MatchPeriodID into one aggregated row per period (no player) or appends each returned
 * row unchanged (player given). PeriodCount records how many period entries follow the totals.
 * Changing PeriodIndex rebuilds PeriodTitle, so index 0 lines up with the totals entry and index n
 * with the n-th period entry.
 */
using FenbeTo.Mobile.Resources;
using FenbeTo.Mobile.Services;
using FenbeTo.Mobile.Services.Auth;
using FenbeTo.Mobile.Validators;
using FenbeTo.Mobile.Views;
using FenbeTo.DTO.Shared;
using Prism.Navigation;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;

namespace FenbeTo.Mobile.ViewModels
{
    public class MatchReportPageViewModel : ViewModelBase
    {
        private readonly IEventService eventService;

        public MatchReportPageViewModel(
            INavigationService navigationService,
            IEventService eventService)
            : base(navigationService)
        {
            this.eventService = eventService;
        }

        /// <summary>
        /// Filled only from the "matchid" navigation parameter; stays 0 when that key is absent.
        /// </summary>
        private int _matchID;
        private int MatchID
        {
            get { return _matchID; }
            set
            {
                if (_matchID != value)
                {
                    _matchID = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Stays null when "playerid" is not passed, which sends GetMatchReport down the per-period
        /// grouping path.
        /// </summary>
        private string _playerID;
        private string PlayerID
        {
            get { return _playerID; }
            set
            {
                if (_playerID != value)
                {
                    _playerID = value;
                    OnPropertyChanged();
                }
            }
        }

        private int _periodIndex;
        /// <summary>
        /// The title is rebuilt before the change notification is raised, so bindings reading
        /// PeriodTitle see the new text. It is rebuilt only here, so a later PeriodCount change
        /// does not update an existing title.
        /// </summary>
        public int PeriodIndex
        {
            get { return _periodIndex; }
            set
            {
                if (_periodIndex != value)
                {
                    _periodIndex = value;
                    OnPeriodIndexChanged();
                    OnPropertyChanged();
                }
            }
        }

        private int _periodCount;
        public int PeriodCount
        {
            get { return _periodCount; }
            set
            {
                if (_periodCount != value)
                {
                    _periodCount = value;
                    OnPropertyChanged();
                }
            }
        }

        private string _periodTitle = AppResources.Overview;
        public string PeriodTitle
        {
            get { return _periodTitle; }
            set
            {
                if (_periodTitle != value)
                {
                    _periodTitle = value;
                    OnPropertyChanged();
                }
            }
        }

        private ObservableCollection<MatchProcessedReportDTO> _matchReports = new ObservableCollection<MatchProcessedReportDTO>();
        public ObservableCollection<MatchProcessedReportDTO> MatchReports
        {
            get { return _matchReports; }
            set
            {
                if (_matchReports != value)
                {
                    _matchReports = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Maps the index to a title. 0 gives the overview text, -1 gives an empty string, and any
        /// other value n gives "{Period} n {Of} PeriodCount". For example, index 2 with PeriodCount
        /// 3 gives "{Period} 2 {Of} 3".
        /// </summary>
        private void OnPeriodIndexChanged()
        {
            if (PeriodIndex == 0)
            {
                PeriodTitle = AppResources.Overview;
            }
            else if (PeriodIndex == -1)
            {
                PeriodTitle = "";
            }
            else
            {
                PeriodTitle = $"{AppResources.Period} {PeriodIndex} {AppResources.Of} {PeriodCount}";
            }
        }

        private async Task GetMatchReport()
        {
            // The list is emptied before the await, so earlier rows are gone even if the fetch
            // returns nothing.
            MatchReports.Clear();

            var matchReport = await eventService.GetMatchReport(MatchID, PlayerID, true);

            // With a null or empty result the list stays empty and PeriodCount keeps its previous
            // value.
            if (matchReport != null && matchReport.Any())
            {
                // The totals row sums each count across all rows, but Possession is averaged and
                // truncated by the int cast. For example, 55 and 48 average to 51.5 and store 51.
                MatchReports.Add(new MatchProcessedReportDTO
                {
                    Corners = matchReport.Sum(x => x.Corners),
                    Fouls = matchReport.Sum(x => x.Fouls),
                    FreeKick = matchReport.Sum(x => x.FreeKick),
                    Goals = matchReport.Sum(x => x.Goals),
                    NumberOfPasses = matchReport.Sum(x => x.NumberOfPasses),
                    PassCompletion = matchReport.Sum(x => x.PassCompletion),
                    Possession = (int)matchReport.Average(x => x.Possession),
                    ShotsOnTarget = matchReport.Sum(x => x.ShotsOnTarget),
                    SuccessfulTackle = matchReport.Sum(x => x.SuccessfulTackle),
                    ThrowIns = matchReport.Sum(x => x.ThrowIns)
                });

                if (string.IsNullOrWhiteSpace(PlayerID))
                {
                    CleanMatchReportForNonPlayer(matchReport);
                }
                else
                {
                    // Each returned row counts as one period here, without grouping.
                    PeriodCount = matchReport.Count;

                    foreach (var item in matchReport)
                    {
                        MatchReports.Add(item);
                    }
                }
            }
        }

        /// <summary>
        /// Groups rows sharing a MatchPeriodID and orders the groups by ascending ID, so period
        /// entries follow ID order. Each group becomes one row, using the same sum and
        /// truncated-average rules as the totals row. The ordered query is enumerated twice, once
        /// for Count and once in the loop.
        /// </summary>
        private void CleanMatchReportForNonPlayer(List<MatchProcessedReportDTO> reports)
        {
            //Group By Periods
            var groupByPeriods = reports.GroupBy(x => x.MatchPeriodID)
                                        .OrderBy(x => x.Key);

            PeriodCount = groupByPeriods.Count();

            foreach (var group in groupByPeriods)
            {
                MatchReports.Add(new MatchProcessedReportDTO
                {
                    Corners = group.Sum(x => x.Corners),
                    Fouls = group.Sum(x => x.Fouls),
                    FreeKick = group.Sum(x => x.FreeKick),
                    Goals = group.Sum(x => x.Goals),
                    NumberOfPasses = group.Sum(x => x.NumberOfPasses),
                    PassCompletion = group.Sum(x => x.PassCompletion),
                    Possession = (int)group.Average(x => x.Possession),
                    ShotsOnTarget = group.Sum(x => x.ShotsOnTarget),
                    SuccessfulTackle = group.Sum(x => x.SuccessfulTackle),
                    ThrowIns = group.Sum(x => x.ThrowIns)
                });
            }
        }

        /// <summary>
        /// async void, so the caller cannot await the load; the report fills in after Initialize
        /// has returned. Convert.ToInt32 throws if "matchid" holds a value that cannot be
        /// converted.
        /// </summary>
        public async override void Initialize(INavigationParameters parameters)
        {
            if (parameters.ContainsKey("matchid"))
            {
                MatchID = Convert.ToInt32(parameters["matchid"]);
            }

            if (parameters.ContainsKey("playerid"))
            {
                PlayerID = parameters["playerid"].ToString();
            }

            await GetMatchReport();
        }
    }
}
