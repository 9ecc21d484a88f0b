/*
 * Lets the user pick one or more coaches and hands them back to the calling page. Initialize reads
 * optional JSON lists of allowed coach IDs ("actualcoaches") and preselected IDs
 * ("selectedcoaches"), plus the selection mode and a squad ID. With a squad ID, the squad picker
 * is hidden and that squad's coaches load; otherwise the squad list loads, and tapping a squad
 * loads its coaches. Each tap toggles IsSelected on the listed coach. In single mode the tap
 * returns at once under "coach"; in multi mode DoneCommand returns the selected coaches as JSON
 * under "coaches".
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using FenbeTo.DTO.Shared;
using FenbeTo.Mobile.Services;
using Newtonsoft.Json;
using Prism.Commands;
using Prism.Navigation;
using Syncfusion.ListView.XForms;

namespace FenbeTo.Mobile.ViewModels
{
    public class SelectCoachPageViewModel : ViewModelBase
    {
        ICoachService coachService;
        ISquadService squadService;
        public SelectCoachPageViewModel(INavigationService navigationService, ICoachService coachService, ISquadService squadService) : base(navigationService)
        {
            this.coachService = coachService;
            this.squadService = squadService;
            SquadSelectedCommand = new DelegateCommand<object>(SquadSelectedAction);
            CoachTappedCommand = new DelegateCommand<object>(CoachTappedAction);
            DoneCommand = new DelegateCommand(DoneAction);

        }

        int squadID;
        public int SquadID
        {
            get { return squadID; }
            set {
                if (squadID == value)
                {
                    return;
                }

                SetProperty(ref squadID, value); 
            }
        }

        bool showSquadSelector;
        public bool ShowSquadSelector
        {
            get { return showSquadSelector; }
            set {
                if (showSquadSelector == value)
                {
                    return;
                }

                SetProperty(ref showSquadSelector, value); 
            }
        }

        /// <summary>
        /// Starts as true, so multi-select applies unless "selectionmode" is "single".
        /// </summary>
        bool isMultiSelect = true;
        public bool IsMultiSelect
        {
            get { return isMultiSelect; }
            set {
                if (isMultiSelect == value)
                {
                    return;
                }

                SetProperty(ref isMultiSelect, value); 
            }
        }

        public DelegateCommand<object> CoachTappedCommand{ get; }

        public DelegateCommand<object> SquadSelectedCommand { get; }

        public DelegateCommand DoneCommand { get; }

        ObservableCollection<SquadDTO> squads = new ObservableCollection<SquadDTO>();
        public ObservableCollection<SquadDTO> Squads
        {
            get { return squads; }
            set { SetProperty(ref squads, value); }
        }

        ObservableCollection<ApplicationUserDTO> coaches = new ObservableCollection<ApplicationUserDTO>();
        public ObservableCollection<ApplicationUserDTO> Coaches
        {
            get { return coaches; }
            set { 
                
                SetProperty(ref coaches, value); }
        }

        /// <summary>
        /// Coach IDs that limit which coaches are shown; an empty list means no limit.
        /// </summary>
        List<string> actualCoaches = new List<string>();
        public List<string> ActualCoaches
        {
            get { return actualCoaches; }
            set { 
                
                SetProperty(ref actualCoaches, value); }
        }

        /// <summary>
        /// IDs of coaches to mark as already selected when the list loads.
        /// </summary>
        List<string> selectedCoachID = new List<string>();
        public List<string> SelectedCoachID
        {
            get { return selectedCoachID; }
            set { 
                
                SetProperty(ref selectedCoachID, value); }
        }

        /// <summary>
        /// With no coaches listed, the command does nothing. With coaches listed but none selected,
        /// it still navigates back, just without a "coaches" parameter.
        /// </summary>
        void DoneAction()
        {
            if(Coaches.Any())
            {
                var parameters = new NavigationParameters();

                var selectedCoaches = Coaches.Where(x => x.IsSelected).ToList();
                if(selectedCoaches.Any())
                {
                    parameters.Add("coaches", JsonConvert.SerializeObject(selectedCoaches));
                }

                NavigationService.GoBackAsync(parameters);
            }
        }

        void CoachTappedAction(object item)
        {
            // The command parameter is expected to be the Syncfusion list view's
            // ItemTappedEventArgs.
            var itemModel = item as ItemTappedEventArgs;
            var coach = (itemModel.ItemData as ApplicationUserDTO);
            if (coach == null)
            {
                return;
            }

            // The toggle is applied to the instance found by Id in Coaches, the object the list
            // binds to.
            var listedCoach = Coaches.FirstOrDefault(x => x.Id == coach.Id);
            if(listedCoach !=null)
            {
                listedCoach.IsSelected = !listedCoach.IsSelected;
            }

            // In single mode, the first selected coach in list order is passed back as an object,
            // not as JSON. If the tap cleared the only selection, the page navigates back with no
            // "coach" parameter.
            if(IsMultiSelect == false)
            {
                if(Coaches.Any())
                {
                    var selectedCoach = Coaches.Where(x => x.IsSelected).FirstOrDefault();

                    var parameters = new NavigationParameters();
                    if (selectedCoach != null)
                    {
                        parameters.Add("coach", selectedCoach);
                    }

                    NavigationService.GoBackAsync(parameters);
                }
            }
        }

        void SquadSelectedAction(object item)
        {
            var itemModel = item as ItemTappedEventArgs;
            // Taps on anything other than a SquadDTO are ignored.
            if (itemModel.ItemData is SquadDTO)
            {
                var squad = itemModel.ItemData as SquadDTO;

                if(squad ==null)
                {
                    return;
                }

                LoadCoaches(squad.ID);
            }
        }

        /// <summary>
        /// A squadID fetches that squad's coaches; 0 (no squad picked) fetches every coach.
        /// </summary>
        async Task LoadCoaches(int squadID)
        {
            var model = squadID > 0 ? await squadService.GetCoachesInSquad(squadID) : await coachService.GetCoaches();
            // Clearing first means a null or empty reply leaves the list empty instead of showing
            // the previous squad's coaches.
            Coaches.Clear();
            if (model != null && model.Any())
            {
                // Preselection is marked before filtering. For example, SelectedCoachID ["a"] sets
                // IsSelected on coach "a" if the reply contains it.
                foreach(var mod in model)
                {
                    if(SelectedCoachID.Contains(mod.Id))
                    {
                        mod.IsSelected = true;
                    }
                }
                // Keeps only coaches whose Id is in ActualCoaches. With ["a","c"] and a reply of
                // a, b and c, only a and c remain.
                if(ActualCoaches.Any())
                {
                    model.RemoveAll(x => !ActualCoaches.Contains(x.Id));
                }
                Coaches = new ObservableCollection<ApplicationUserDTO>(model);
            }
        }

        async Task LoadSquads()
        {
            var model = await squadService.GetSquads();

            // An empty squad list leaves Squads unchanged.
            if(model.Any())
            {
                Squads = new ObservableCollection<SquadDTO>(model);
            }
        }

        public override async void Initialize(INavigationParameters parameters)
        {
            // Both ID lists are set before any LoadCoaches call, because LoadCoaches reads them to
            // mark and filter coaches.
            if(parameters.ContainsKey("actualcoaches"))
            {
                ActualCoaches = JsonConvert.DeserializeObject<List<string>>(parameters["actualcoaches"].ToString());
            }

            if(parameters.ContainsKey("selectedcoaches"))
            {
                SelectedCoachID = JsonConvert.DeserializeObject<List<string>>(parameters["selectedcoaches"].ToString());
            }

            if(parameters.ContainsKey("selectionmode"))
            {
                // Any value other than "single" selects multi-select.
                IsMultiSelect = parameters["selectionmode"].ToString() == "single" ? false : true;
            }

            if(parameters.ContainsKey("squadid"))
            {
                ShowSquadSelector = false;
                SquadID = Convert.ToInt32(parameters["squadid"]);

               
                await LoadCoaches(SquadID);
            }
            else
            {
                ShowSquadSelector = true;
                await LoadSquads();
            }

            // Without a "squadid" parameter, SquadID is still 0 here, so this load fetches all
            // coaches through the coach service.
            await LoadCoaches(SquadID);
        }
    }
}
