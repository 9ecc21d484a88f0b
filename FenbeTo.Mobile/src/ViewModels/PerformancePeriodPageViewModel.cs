/*
 * Shows a player's aggregated wearable data for one upload as a sequence of pages. Initialize
 * reads "uploadid" and "playerid" and then calls LoadPeriodData. LoadPeriodData fetches the
 * aggregates, stamps each one with its one-based position and the total count, and fills
 * PlayerData with the results.
 */
using System.Linq;
using System.Threading.Tasks;
using FenbeTo.DTO.Core;
using FenbeTo.Mobile.Services;
using Prism.Navigation;

namespace FenbeTo.Mobile.ViewModels
{
    public class PerformancePeriodPageViewModel : ViewModelBase
    {
        private IWearableService wearableService;

        public PerformancePeriodPageViewModel(INavigationService navigationService, IWearableService wearableService) :
            base(navigationService)
        {
            this.wearableService = wearableService;
        }

        private string playerID;

        public string PlayerID
        {
            get => playerID;
            set
            {
                if (string.Equals(playerID, value, System.StringComparison.Ordinal)) return;
                playerID = value;
                RaisePropertyChanged(nameof(this.PlayerID));
            }
        }

        private int uploadID;

        public int UploadID
        {
            get => uploadID;
            set
            {
                if (uploadID == value) return;
                uploadID = value;
                RaisePropertyChanged(nameof(this.UploadID));
            }
        }

        private System.Collections.ObjectModel.ObservableCollection<PlayerDataAggregateDTO> playerData =
            new System.Collections.ObjectModel.ObservableCollection<PlayerDataAggregateDTO>();

        public System.Collections.ObjectModel.ObservableCollection<PlayerDataAggregateDTO> PlayerData
        {
            get => playerData;
            set
            {
                if (Equals(PlayerData, value)) return;
                playerData = value;
                RaisePropertyChanged(nameof(this.PlayerData));
            }
        }
        
        private int selectedIndex;

        public int SelectedIndex
        {
            get => selectedIndex;
            set
            {
                if (selectedIndex == value) return;
                selectedIndex = value;
                RaisePropertyChanged(nameof(this.SelectedIndex));
            }
        }


        async Task LoadPeriodData()
        {
            var data = await wearableService.GetPlayerData(PlayerID, UploadID, false);
            // The collection is cleared only after a non-empty result arrives, so a null or empty
            // reply keeps the data already shown.
            if (data != null && data.Any())
            {
                PlayerData.Clear();
                foreach (var item in data)
                {
                    // Each item's position comes from its index in the fetched list. For example,
                    // 3 items get CurrentPage 1, 2 and 3, each with TotalPages 3.
                    item.CurrentPage = data.IndexOf(item)+1;
                    item.TotalPages = data.Count;
                    PlayerData.Add(item);
                }
            }
        }
        public override async void Initialize(INavigationParameters parameters)
        {
            if (parameters.ContainsKey("uploadid"))
            {
                // The ID passes through Int32, so it must fit the int range or Convert throws.
                UploadID = System.Convert.ToInt32(parameters["uploadid"]);
                // "playerid" is read only inside the "uploadid" branch, so it must accompany that
                // key, and both are set before the load uses them.
                PlayerID = parameters["playerid"].ToString();
                await LoadPeriodData();
            }

        }
    }
}
