/*
 * Lists the parents linked to the current player and links a new one by a numeric code that is
 * typed twice. Initialize, and each successful link, call GetParents, which fetches the whole list
 * again from the player service. AddParents checks the two input fields, asks the parent service
 * to link the parsed code and, on success, clears the inputs and closes the add view that
 * ShowParentAddCommand toggles.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Acr.UserDialogs;
using DryIoc;
using FenbeTo.DTO.Shared;
using FenbeTo.Mobile.Resources;
using FenbeTo.Mobile.Services;
using Prism.Commands;
using Prism.Navigation;

namespace FenbeTo.Mobile.ViewModels
{
    public class ParentPageViewModel : ViewModelBase
    {
        private IPlayerService playerService;
        private IParentService parentService;

        public ParentPageViewModel(INavigationService navigationService, IPlayerService playerService, IParentService parentService) :
            base(navigationService)
        {
            this.playerService = playerService;
            this.parentService = parentService;
            ShowParentAddCommand = new DelegateCommand(ShowParentView);
            AddParentCommand = new DelegateCommand(AddParents);
        }

        /// <summary>
        /// ParentCode and VerifyParentCode are the two bound input fields. They must be identical
        /// before a link is attempted.
        /// </summary>
        private string parentCode;

        public string ParentCode
        {
            get => parentCode;
            set
            {
                if (string.Equals(parentCode, value, StringComparison.Ordinal)) return;
                parentCode = value;
                RaisePropertyChanged(nameof(this.ParentCode));
            }
        }

        private string verifyParentCode;

        public string VerifyParentCode
        {
            get => verifyParentCode;
            set
            {
                if (string.Equals(verifyParentCode, value, StringComparison.Ordinal)) return;
                verifyParentCode = value;
                RaisePropertyChanged(nameof(this.VerifyParentCode));
            }
        }

        private bool newParentView;

        public bool NewParentView
        {
            get => newParentView;
            set
            {
                if (newParentView == value) return;
                newParentView = value;
                RaisePropertyChanged(nameof(this.NewParentView));
            }
        }

        private System.Collections.ObjectModel.ObservableCollection<ApplicationUserDTO> parentList =
            new System.Collections.ObjectModel.ObservableCollection<ApplicationUserDTO>();

        public System.Collections.ObjectModel.ObservableCollection<ApplicationUserDTO> ParentList
        {
            get => parentList;
            set
            {
                if (Equals(ParentList, value)) return;
                parentList = value;
                RaisePropertyChanged(nameof(this.ParentList));
            }
        }

        public DelegateCommand AddParentCommand { get; }

        public DelegateCommand ShowParentAddCommand { get; }

        void ShowParentView()
        {
            // Each call flips the add view between shown and hidden.
            NewParentView = !NewParentView;
        }

        async void AddParents()
        {
            // If either field is empty or whitespace, the method stops before the comparison and
            // before any request.
            if (string.IsNullOrWhiteSpace(ParentCode) || string.IsNullOrWhiteSpace(VerifyParentCode))
            {
                UserDialogs.Instance.Toast("Code Missing");
                return;
            }

            // The text is compared exactly, not by numeric value. For example, "0123" and "123"
            // are a mismatch even though both parse to 123.
            if (ParentCode != VerifyParentCode)
            {
                UserDialogs.Instance.Toast("Code Mismatch");
                return;
            }
            
            // The wait toast is shown before parsing and the request, so it also appears when
            // parsing fails.
            UserDialogs.Instance.Toast(AppResources.PleaseWait);
            // Non-digit text or values beyond the int range are reported as a failure, without
            // a request.
            var result = int.TryParse(ParentCode, out var code) && await parentService.AddNewParent(code);
            if (result)
            {
                // The fields are cleared only on success, so after a failure the typed codes stay
                // for another try.
                ParentCode = string.Empty;
                VerifyParentCode = string.Empty;
                UserDialogs.Instance.Toast("Parent Linked");
                NewParentView = false;
                // The whole list is fetched again so the newly linked parent appears.
                await GetParents();
            }
            else
            {
                UserDialogs.Instance.Toast("Failed");
            }
        }


        public async Task GetParents()
        {
            // The list is emptied first. A null or empty result leaves it empty; otherwise a new
            // collection replaces it.
            ParentList.Clear();
            var data = await playerService.GetParents();
            if (data != null && data.Any())
            {
                ParentList = new System.Collections.ObjectModel.ObservableCollection<ApplicationUserDTO>(data);
            }
        }

        public override async void Initialize(INavigationParameters parameters)
        {
            await GetParents();
        }
    }
}
