using FenbeTo.DTO.Shared;
using FenbeTo.Mobile.Services;
using Prism.Commands;
using Prism.Navigation;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;

namespace FenbeTo.Mobile.ViewModels
{
    /// <summary>
    /// Lists the academy's locations; a tapped one opens on the add page for viewing or editing,
    /// and a location saved there is merged back into the list.
    /// </summary>
    public class LocationListPageViewModel : ViewModelBase
    {
        private readonly ILocationService locationService;

        public LocationListPageViewModel(INavigationService navigationService, ILocationService locationService) : base(navigationService)
        {
            this.locationService = locationService;
            ViewLocationCommand = new DelegateCommand<object>(ViewLocationAction);
        }

        private ObservableCollection<LocationDTO> _locations = new ObservableCollection<LocationDTO>();
        public ObservableCollection<LocationDTO> Locations
        {
            get { return _locations; }
            set { SetProperty(ref _locations, value); }
        }

        /// <summary>
        /// The list passes the tapped row's data (LocationDTO) as the parameter.
        /// </summary>
        public DelegateCommand<object> ViewLocationCommand { get; }

        void ViewLocationAction(object item)
        {
            if (!(item is LocationDTO location))
                return;
            NavigationParameters parameters = new NavigationParameters
            {
                { "location", location }
            };
            // Not awaited, so the command returns before the page opens.
            _ = NavigationService.NavigateAsync("LocationAddPage", parameters);
        }

        async Task LoadLocations()
        {
            var locations = await locationService.GetLocations();
            // A failed call keeps what is shown.
            if (locations != null)
            {
                // Sorting by name happens only here. Rows merged on return keep their place or go
                // to the end, so the order can drift until the next load.
                Locations = new ObservableCollection<LocationDTO>(locations.OrderBy(x => x.Name));
            }
        }

        public override async void Initialize(INavigationParameters parameters)
        {
            await LoadLocations();
        }

        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            // Only a back navigation that carries "location" is merged. Arriving forward, or
            // coming back without a save, leaves the list as it is.
            if (parameters.GetNavigationMode() == NavigationMode.Back && parameters.ContainsKey("location"))
            {
                if (!(parameters["location"] is LocationDTO saved) || saved.ID <= 0)
                    return;
                LocationDTO shown = Locations.FirstOrDefault(x => x.ID == saved.ID);
                if (shown != null)
                {
                    // Replacing the item at its index raises a Replace change, so the row redraws
                    // with the saved values.
                    Locations[Locations.IndexOf(shown)] = saved;
                }
                else
                {
                    // A newly created location is appended at the end, not placed in name order.
                    Locations.Add(saved);
                }
            }
        }
    }
}
