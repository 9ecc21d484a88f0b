/*
 * Lets the user choose an age group and then opens PracticeListPage filtered by it, carrying the
 * sub-category and session IDs this page was given. Initialize loads the user's squads before
 * reading those IDs. The "my" button uses the squads: with one squad it navigates straight away
 * with that squad's age group, and with several it shows a list whose pick arrives through
 * SquadSelectedCommand. Any other button value navigates with age group 0.
 */
using System;
using System.Threading.Tasks;
using System.Collections.ObjectModel;
using System.Linq;
using FenbeTo.Mobile.Services;
using FenbeTo.DTO.Shared;
using Prism.AppModel;
using Prism.Navigation;
using Prism.Services;
using Prism.Commands;

namespace FenbeTo.Mobile.ViewModels
{
    public class AgeGroupSelectorViewModel : ViewModelBase
    {
        ISquadService squadService;
        public AgeGroupSelectorViewModel(INavigationService navigationService,ISquadService squadService) : base(navigationService)
        {
            this.squadService = squadService;

            AgeButtonCommand = new DelegateCommand<string>(AgeButtonAction);
            SquadSelectedCommand = new DelegateCommand<SquadDTO>(SquadSelectedAction);
        }

        bool showMySquads;
        public bool ShowMySquads
        {
            get { return showMySquads; }
            set { SetProperty(ref showMySquads, value); }
        }

        int practiceSubCategoryID;
        public int PracticeSubCategoryID
        {
            get { return practiceSubCategoryID; }
            set { SetProperty(ref practiceSubCategoryID, value); }
        }

        int sessionID;
        public int SessionID
        {
            get { return sessionID; }
            set { SetProperty(ref sessionID, value); }
        }

        /// <summary>
        /// Starts empty, so "my" does nothing until LoadSquads replaces the collection. LoadSquads
        /// keeps it when the service returns null or an empty list.
        /// </summary>
        ObservableCollection<SquadDTO> squads = new ObservableCollection<SquadDTO>();
        public ObservableCollection<SquadDTO> Squads
        {
            get { return squads; }
            set { SetProperty(ref squads, value); }
        }

        public DelegateCommand<string> AgeButtonCommand { get; }
        public DelegateCommand<SquadDTO> SquadSelectedCommand { get; }

        void AgeButtonAction(string ageSelected)
        {
            // If "my" is tapped with no squads, nothing happens and ShowMySquads keeps its value.
            if (ageSelected == "my")
            {
                if (Squads is not null && Squads.Any())
                {
                    if(Squads.Count == 1)
                    {
                        NavigateToPracticeListPage(Squads[0].AgeGroupID);
                        return;
                    }

                    ShowMySquads = true;
                    return;
                }
            }
            else
            {
                ShowMySquads = false;
                // Any value other than "my" means all age groups, sent as 0.
                NavigateToPracticeListPage(0);
            }
        }

        void SquadSelectedAction(SquadDTO squad)
        {
            if(squad is not null)
            {
                ShowMySquads = false;
                NavigateToPracticeListPage(squad.AgeGroupID);
            }
        }

        void NavigateToPracticeListPage(int ageGroupID)
        {
            // For example, age group 5, sub-category 12 and session 3 give
            // PracticeListPage?agegroupid=5&subcategoryid=12&sessionid=3.
            NavigationService.NavigateAsync($"PracticeListPage?agegroupid={ageGroupID}&subcategoryid={PracticeSubCategoryID}&sessionid={SessionID}");
        }

        async Task LoadSquads()
        {
            var squads = await squadService.GetSquads();
            if (squads is not null && squads.Any())
            {
                Squads = new ObservableCollection<SquadDTO>(squads);
            }

        }

        public override async void Initialize(INavigationParameters parameters)
        {
            // The IDs are read only after this await, so a navigation started while squads are
            // loading carries 0 for both.
            await LoadSquads();

            if (parameters.ContainsKey("practicesubcategoryid"))
            {
                // The session ID is read only when a sub-category ID was passed.
                PracticeSubCategoryID = Convert.ToInt32(parameters["practicesubcategoryid"]);
                SessionID = Convert.ToInt32(parameters["sessionid"]);
            }
        }
    }
}
