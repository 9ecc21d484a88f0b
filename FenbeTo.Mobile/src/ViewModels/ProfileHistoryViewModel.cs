/*
 * Backs a page that lists a squad's profile histories, meaning the assessment rounds whose scores
 * ProfileAssessment edits. Initialize receives the squad and loads its histories. Tapping a
 * history opens ProfileAssessment with it. A page that returns with a "name" parameter causes a
 * new history with that name to be created for the squad and appended to the list.
 */
using FenbeTo.DTO.Shared;
using FenbeTo.Mobile.Services;
using Prism.Commands;
using Prism.Navigation;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;

namespace FenbeTo.Mobile.ViewModels
{
    public class ProfileHistoryViewModel : ViewModelBase
    {
        private ISquadService squadService;
        public ProfileHistoryViewModel (INavigationService navigationService, ISquadService squadService) : base (navigationService)
        {
            this.squadService = squadService;
            HistoryTapCommand = new DelegateCommand<object> (HistoryTapAction);
        }

        public DelegateCommand<object> HistoryTapCommand { get; }
        private SquadDTO squad;

        public SquadDTO Squad
        {
            get { return squad; }
            set
            {
                if (Equals (squad, value))
                    return;

                squad = value;
                OnPropertyChanged (nameof (Squad));
            }
        }
        private ObservableCollection<GamificationHistoryDTO> histories = new ObservableCollection<GamificationHistoryDTO> ();

        public ObservableCollection<GamificationHistoryDTO> Histories
        {
            get { return histories; }
            set
            {
                if (Equals (Histories, value))
                    return;

                histories = value;
                OnPropertyChanged (nameof (Histories));
            }
        }


        /// <summary>
        /// The tapped object is forwarded unchanged as "history"; ProfileAssessment reads it as a
        /// GamificationHistoryDTO.
        /// </summary>
        private void HistoryTapAction (object itemTapped)
        {
            NavigationParameters parameters = new NavigationParameters
            {
                { "history", itemTapped }
            };
            NavigationService.NavigateAsync ("ProfileAssessment", parameters);
        }


        /// <summary>
        /// A null or empty reply keeps the existing list rather than clearing it.
        /// </summary>
        private async Task LoadHistory ()
        {
            var history = await squadService.GetPlayerProfileHistories (Squad.ID);
            if (history != null && history.Any ())
            {
                Histories.Clear ();
                Histories = new ObservableCollection<GamificationHistoryDTO> (history);
            }
        }

        /// <summary>
        /// The server's returned copy is appended, not the local DTO, so the list holds the
        /// server-assigned record. A null reply adds nothing.
        /// </summary>
        private async void CreateHistory (string Name)
        {
            var gamHistory = new GamificationHistoryDTO ()
            {
                Name = Name,
                SquadID = Squad.ID
            };
            var created = await squadService.CreatePlayerProfileHistory (Squad.ID, gamHistory);
            if (created != null)
            {
                Histories.Add (created);
            }
        }

        public override async void Initialize (INavigationParameters parameters)
        {
            if (parameters.ContainsKey ("squad"))
            {
                Squad = parameters["squad"] as SquadDTO;
                await LoadHistory ();
            }
        }

        /// <summary>
        /// Only back navigation that carries "name" creates a history; other returns leave the list
        /// unchanged.
        /// </summary>
        public override void OnNavigatedTo (INavigationParameters parameters)
        {
            if (parameters.GetNavigationMode () == NavigationMode.Back)
            {
                if (parameters.ContainsKey ("name"))
                {
                    CreateHistory (parameters["name"].ToString ());
                }
            }
        }
    }
}
