/*
 * Backs a list of practices (activity plans) that the user can browse and tap to preview.
 * Initialize picks one of two loading paths from the navigation parameters. With an age group, it
 * fetches practices filtered by age group and subcategory. Otherwise it loads all practices, or
 * those of a white-label practice category, with a forced refresh. Each load replaces Practices
 * only when results are non-empty, so an empty or null result keeps the previous list. Tapping an
 * item opens the preview page and forwards the session ID when one was received.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Runtime.CompilerServices;

using Prism.Commands;
using Prism.Navigation;

using Acr.UserDialogs;

using FenbeTo.DTO.Shared;
using FenbeTo.Mobile.Helpers;
using FenbeTo.Mobile.Resources;
using FenbeTo.Mobile.Services;
using FenbeTo.Mobile.Abstractions;

namespace FenbeTo.Mobile.ViewModels
{
    public class PracticeListViewModel : ViewModelBase
    {

        private ISessionService sessionService;
        /// <summary>
        /// Read only in LoadPractices, for the white-label practice category.
        /// </summary>
        private IWhitelabelService whitelabelService;

        public PracticeListViewModel(INavigationService navigationService, ISessionService sessionService, IWhitelabelService whitelabelService): base(navigationService)
        {
            this.sessionService = sessionService;
            this.whitelabelService = whitelabelService;

            this.PracticePreviewCommand = new DelegateCommand<ActivityPlan_TDTO>(this.PracticePreviewAction);
        }

        
        /// <summary>
        /// Starts empty so the view can bind before any load finishes; loads assign a new
        /// collection rather than adding items to this one.
        /// </summary>
        private ObservableCollection<ActivityPlan_TDTO> practices = new ObservableCollection<ActivityPlan_TDTO>();
        public ObservableCollection<ActivityPlan_TDTO> Practices
        {
            get { return practices; }
            set
            {
                if (Equals(this.Practices, value))
                {
                    return;
                }

                practices = value;
                this.RaisePropertyChanged();
            }
        }


        private int ageGroupID;
        /// <summary>
        /// Set only from navigation parameters in Initialize and passed to GetAllPractices by
        /// LoadPracticesWithoutRefresh.
        /// </summary>
        private int AgeGroupID
        {
            get { return this.ageGroupID; }
            set
            {
                if (this.ageGroupID == value)
                {
                    return;
                }

                this.ageGroupID = value;
                this.RaisePropertyChanged();
            }
        }


        private int subCategoryID;
        private int SubCategoryID
        {
            get { return this.subCategoryID; }
            set
            {
                if (this.subCategoryID == value)
                {
                    return;
                }

                this.subCategoryID = value;
                this.RaisePropertyChanged();
            }
        }


        private int sessionID;
        /// <summary>
        /// Zero means no session; PracticePreviewAction forwards it only when positive, and that
        /// makes the preview page show its add button.
        /// </summary>
        private int SessionID
        {
            get { return this.sessionID; }
            set
            {
                if (this.sessionID == value)
                {
                    return;
                }

                this.sessionID = value;
                this.RaisePropertyChanged();
            }
        }



        /// <summary>
        /// Toggled only by LoadPractices; the age-group path in LoadPracticesWithoutRefresh leaves
        /// it unchanged.
        /// </summary>
        private bool isPracticeLoading;
        public bool IsPracticeLoading
        {
            get { return this.isPracticeLoading; }
            set
            {
                if (this.isPracticeLoading == value)
                {
                    return;
                }

                this.isPracticeLoading = value;
                this.RaisePropertyChanged();
            }
        }


        private async Task LoadPracticesWithoutRefresh()
        {

      
            // Passes false for the refresh flag, unlike the forced refresh used on the other
            // Initialize path.
            var activityList = await this.sessionService.GetAllPractices(AgeGroupID, SubCategoryID, false);

            // A null or empty result leaves Practices as it was.
            if (activityList != null && activityList.Any())
            {
                Practices = new ObservableCollection<ActivityPlan_TDTO>(activityList);
            }
        }



        private async Task LoadPractices(bool forceRefresh = false)
        {
            this.IsPracticeLoading = true;

            List<ActivityPlan_TDTO> activityList;

            // A non-null category restricts the list to that category and to the current academy.
            var hasSessionCategory = whitelabelService.WhiteLabel.SpecificPracticeCategory;

            if (hasSessionCategory != null)
            {
                activityList = await this.sessionService.GetAllPracticesBySessionCategory((int)hasSessionCategory, forceRefresh);
                // Keeps only practices whose ActivityAcademyID equals Settings.AcademyID; e.g.
                // with AcademyID 5, items from academy 5 stay and all others are dropped.
                activityList = activityList.Where(x => x.ActivityAcademyID == Settings.AcademyID).ToList();
            }
            else
            {
                // Zero for both age group and subcategory is passed when no white-label category
                // is set.
                activityList = await this.sessionService.GetAllPractices(0, 0, forceRefresh);
            }


            if (activityList != null && activityList.Any())
            {
                // The old collection is emptied before the new one is assigned, so anything still
                // holding the old instance sees it cleared.
                Practices.Clear();
                Practices = new ObservableCollection<ActivityPlan_TDTO>(activityList);                   
            }


            this.IsPracticeLoading = false;
        }

        
        private void PracticePreviewAction(ActivityPlan_TDTO itemTapped)
        {
            // A null item does nothing.
            if (itemTapped != null)
            {
                var parameters = new NavigationParameters
                {
                    {"practice", itemTapped}
                };

                // Example: SessionID 12 adds sessionid 12; SessionID 0 sends only the practice, so
                // the preview page keeps its add button hidden.
                if (this.SessionID > 0)
                {
                    parameters.Add("sessionid", this.SessionID);
                }

                NavigationService.NavigateAsync("PracticePreviewPage", parameters);
            }
        }



        public DelegateCommand<ActivityPlan_TDTO> PracticePreviewCommand { get; }



        public override async void Initialize(INavigationParameters parameters)
        {
            // The presence of agegroupid selects the filtered path; subcategoryid and sessionid
            // are then read too, and Convert.ToInt32 turns a null value into 0.
            if (parameters.ContainsKey("agegroupid"))
            {
                AgeGroupID = Convert.ToInt32(parameters["agegroupid"]);
                SubCategoryID = Convert.ToInt32(parameters["subcategoryid"]);
                SessionID = Convert.ToInt32(parameters["sessionid"]);

                // Not awaited, so Initialize returns before the load finishes.
                this.LoadPracticesWithoutRefresh();
            }
            else
            {
                this.LoadPractices(true);
            }
        }

    }
}
