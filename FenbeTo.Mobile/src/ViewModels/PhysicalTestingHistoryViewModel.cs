/*
 * Lists a squad's physical testing histories, opens the assessment screen for a tapped history,
 * and appends a new history when a name comes back from a page navigated back from. Initialize
 * needs a "squad" parameter, and that squad's ID is then used for both loading and creating
 * histories.
 */
using Prism.Commands;
using Prism.Navigation;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using FenbeTo.DTO.Shared;
using FenbeTo.Mobile.Services;

namespace FenbeTo.Mobile.ViewModels
{
    public class PhysicalTestingHistoryViewModel : ViewModelBase
    {
        private readonly ISquadService squadService;
        SquadDTO _squad;
        ObservableCollection<PhysicalTestingHistoryDTO> _histories = new ObservableCollection<PhysicalTestingHistoryDTO>();
        public DelegateCommand<object> HistoryTapCommand { get; }
        public SquadDTO Squad
        {
            get { return _squad; }
            set
            {
                if (Equals(_squad, value))
                {
                    return;
                }

                _squad = value;
                RaisePropertyChanged(nameof(Squad));
            }
        }
        public ObservableCollection<PhysicalTestingHistoryDTO> Histories
        {
            get { return _histories; }
            set
            {
                if (Equals(Histories, value))
                {
                    return;
                }

                _histories = value;
                RaisePropertyChanged(nameof(Histories));
            }
        }

        public PhysicalTestingHistoryViewModel(
            INavigationService navigationService,
            ISquadService squadService)
            : base(navigationService)
        {
            this.squadService = squadService;
            HistoryTapCommand = new DelegateCommand<object>(HistoryTapAction);
        }
        /// <summary>
        /// Passes the tapped item unchanged under "history";
        /// PhysicalTestAssessmentViewModel.Initialize casts it back to a testing history.
        /// </summary>
        void HistoryTapAction(object itemTapped)
        {
            var navParam = new NavigationParameters
            {
                { "history", itemTapped }
            };
            NavigationService.NavigateAsync("PhysicalTestAssessment", navParam);
        }
        /// <summary>
        /// Replaces the list only when the service returns entries; a null or empty reply leaves
        /// the current list on screen.
        /// </summary>
        async Task LoadHistory()
        {
            var result = await squadService.GetPhysicalTestingHistories(Squad.ID);
            if (result != null && result.Any())
            {
                Histories.Clear();
                Histories = new ObservableCollection<PhysicalTestingHistoryDTO>(result);
            }
        }
        /// <summary>
        /// Creates the history through the squad service and appends the record the service
        /// returns, not the local body. A null reply adds nothing.
        /// </summary>
        async void CreateHistory(string Name)
        {
            var body = new PhysicalTestingHistoryDTO
            {
                Name = Name,
                SquadID = Squad.ID
            };
            var result = await squadService.CreatePhysicalTestHistory(Squad.ID, body);
            if (result != null)
            {
                Histories.Add(result);
            }
        }
        /// <summary>
        /// A back navigation that carries "name" means a new history should be created under that
        /// name; other returns change nothing.
        /// </summary>
        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            if (parameters.GetNavigationMode() == NavigationMode.Back)
            {
                if (parameters.ContainsKey("name"))
                {
                    CreateHistory(parameters["name"].ToString());
                }
            }
        }
        /// <summary>
        /// Without a "squad" parameter, Squad stays null and no histories are loaded.
        /// </summary>
        async public override void Initialize(INavigationParameters parameters)
        {
            if (parameters.ContainsKey("squad"))
            {
                Squad = parameters["squad"] as SquadDTO;
                await LoadHistory();
            }
        }
    }
}
