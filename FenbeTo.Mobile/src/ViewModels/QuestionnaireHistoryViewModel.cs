/*
 * Shows the questionnaire histories of one squad and lets the user add new ones. Initialize takes
 * the squad from the "squad" navigation parameter and fetches that squad's histories through the
 * squad service. OnNavigatedTo runs when the page is returned to with a "name" parameter; it
 * creates a history with that name for the same squad and appends the service's result to the
 * list. Both paths read Squad.ID, so Initialize must set Squad before a back navigation carrying a
 * name arrives.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using FenbeTo.DTO.Shared;
using FenbeTo.Mobile.Services;
using Prism.Navigation;

namespace FenbeTo.Mobile.ViewModels
{
    public class QuestionnaireHistoryViewModel : ViewModelBase
    {
        ISquadService squadService;

        public QuestionnaireHistoryViewModel(INavigationService navigationService, ISquadService squadService) : base(navigationService)
        {
            this.squadService = squadService;
        }

        SquadDTO squad;
        public SquadDTO Squad
        {
            get { return squad; }
            set { 
                SetProperty(ref squad, value); }
        }


        ObservableCollection<QuestionnaireHistoryDTO> histories = new ObservableCollection<QuestionnaireHistoryDTO>();
        public ObservableCollection<QuestionnaireHistoryDTO> Histories
        {
            get { return histories; }
            set { SetProperty(ref histories, value); }
        }

        /// <summary>
        /// Replaces Histories with a new collection built from the service result. A null or empty
        /// result leaves the current list as it was.
        /// </summary>
        async Task LoadHistory()
        {
            var model = await squadService.GetQuestionnaireHistories(Squad.ID);

            if(model !=null && model.Any())
            {
                Histories.Clear();
                Histories = new ObservableCollection<QuestionnaireHistoryDTO>(model);
            }
        }

        /// <summary>
        /// Builds the DTO from the given name and the current squad's ID, then appends whatever the
        /// service returns. A null return adds nothing.
        /// </summary>
        async void CreateHistory(string Name)
        {
            var questionnaireHistory = new QuestionnaireHistoryDTO 
            { 
                Name =Name,
                SquadID = Squad.ID,
            };

            var model = await squadService.CreateQuestionnaireTestHistory(Squad.ID, questionnaireHistory);

            if(model !=null)
            {
                Histories.Add(model);
            }
        }

        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            // Only a back navigation counts here, so the name is taken only when the user returns
            // from a page that supplied it.
            if(parameters.GetNavigationMode () == NavigationMode.Back)
            {
                if(parameters.ContainsKey("name"))
                {
                    CreateHistory(parameters["name"].ToString());
                }
            }
        }
        public override async void Initialize(INavigationParameters parameters)
        {
            if (parameters.ContainsKey("squad"))
            {
                Squad = parameters["squad"] as SquadDTO;

                await LoadHistory();
            }
        }
    }
}
