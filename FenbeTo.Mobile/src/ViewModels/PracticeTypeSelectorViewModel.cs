/*
 * Lets the user pick a practice type and then one of its subcategories, then moves on to age-group
 * selection for the chosen session. Initialize first awaits the practice types from the session
 * service and only then reads the session ID. Selecting a type rebuilds PracticeSubCategories from
 * that type's SessionCategorySessionSubCategory list. Tapping a subcategory navigates with its ID
 * and the session ID in the query string.
 */
using System;
using System.Threading.Tasks;
using System.Linq;
using System.Collections.ObjectModel;

using Prism.Commands;
using Prism.Navigation;

using Acr.UserDialogs;

using FenbeTo.DTO.Shared;
using FenbeTo.Mobile.Helpers;
using FenbeTo.Mobile.Resources;
using FenbeTo.Mobile.Services;

namespace FenbeTo.Mobile.ViewModels
{
    public class PracticeTypeSelectorViewModel : ViewModelBase
    {

        ISessionService sessionService;

        public PracticeTypeSelectorViewModel(INavigationService navigationService, ISessionService sessionService) : base(navigationService)
        {
            this.sessionService = sessionService;

            this.SubCategoryTapCommand = new DelegateCommand<SessionSubCategoryDTO>(this.SubCategoryTapAction);
        }


        private int sessionID;
        /// <summary>
        /// Stays 0 when no sessionid parameter is given, and 0 is then sent on in the navigation
        /// query.
        /// </summary>
        public int SessionID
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

        public DelegateCommand<SessionSubCategoryDTO> SubCategoryTapCommand { get; }

        private ObservableCollection<SessionSubCategoryDTO> practiceSubCategories = new ObservableCollection<SessionSubCategoryDTO>();
        public ObservableCollection<SessionSubCategoryDTO> PracticeSubCategories
        {
            get { return practiceSubCategories; }
            set
            {
                if (Equals(this.PracticeSubCategories, value))
                {
                    return;
                }

                practiceSubCategories = value;
                this.RaisePropertyChanged();
            }
        }




        private ObservableCollection<SessionCategory_TDTO> practiceTypes = new ObservableCollection<SessionCategory_TDTO>();
        public ObservableCollection<SessionCategory_TDTO> PracticeTypes
        {
            get { return practiceTypes; }
            set
            {
                if (Equals(this.PracticeTypes, value))
                {
                    return;
                }

                practiceTypes = value;
                this.RaisePropertyChanged();
            }
        }

        private SessionCategory_TDTO selectedPracticeType;
        public SessionCategory_TDTO SelectedPracticeType
        {
            get { return selectedPracticeType; }
            set
            {
                if (Equals(this.selectedPracticeType, value))
                {
                    return;
                }

                selectedPracticeType = value;
                // Runs before the change is raised, so subcategories are already rebuilt when
                // listeners hear of the new selection.
                this.OnSelectedPracticeTypeChanged();
                this.RaisePropertyChanged();
            }
        }
        private void OnSelectedPracticeTypeChanged()
        {
            // Setting the selection to null leaves the previous subcategories in place.
            if (SelectedPracticeType != null)
            {
                this.PracticeSubCategories.Clear();

                this.PracticeSubCategories = new ObservableCollection<SessionSubCategoryDTO>(this.SelectedPracticeType.SessionCategorySessionSubCategory);
            }
        }




        private void SubCategoryTapAction(SessionSubCategoryDTO subCategoryDTO)
        {
            if (subCategoryDTO != null)
            {
                // Example: subcategory ID 7 with SessionID 3 gives
                // AgeGroupSelectorPage?practicesubcategoryid=7&sessionid=3. A null tap does
                // nothing.
                NavigationService.NavigateAsync($@"AgeGroupSelectorPage?practicesubcategoryid={subCategoryDTO.ID}&sessionid={this.SessionID}");
            }
        }



        public override async void Initialize(INavigationParameters parameters)
        {
            // SessionID is assigned only after this load completes.
            await this.LoadPracticeTypes();

            if (parameters.ContainsKey("sessionid"))
            {
                this.SessionID = Convert.ToInt32(parameters["sessionid"]);
            }
        }




        private async Task LoadPracticeTypes()
        {
            var typeList = await this.sessionService.GetPracticeTypes();

            // An empty or null type list keeps the existing collection.
            if (typeList != null && typeList.Any())
            {
                PracticeTypes = new ObservableCollection<SessionCategory_TDTO>(typeList);
            }
        }
    }
}
