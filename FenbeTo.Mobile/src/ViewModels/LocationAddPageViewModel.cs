using Acr.UserDialogs;
using FenbeTo.DTO.Core;
using FenbeTo.DTO.Shared;
using FenbeTo.Mobile.Helpers;
using FenbeTo.Mobile.Resources;
using FenbeTo.Mobile.Services;
using FenbeTo.Mobile.Services.Auth;
using FenbeTo.Mobile.Services.Locations;
using Prism.Commands;
using Prism.Navigation;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Threading.Tasks;

namespace FenbeTo.Mobile.ViewModels
{
    /// <summary>
    /// Adds a location, or shows one passed as "location" (editable for those allowed to create
    /// locations). The address is searched as a place; picking a suggestion fills the address and
    /// the coordinates. A saved location goes back to the opener as "location".
    /// </summary>
    public class LocationAddPageViewModel : ViewModelBase
    {
        private readonly ILocationService locationService;
        private readonly IGoogleMapsService googleMapsService;

        public LocationAddPageViewModel(INavigationService navigationService,
            ILocationService locationService,
            IGoogleMapsService googleMapsService,
            IAccessCheckService accessCheckService) : base(navigationService)
        {
            this.locationService = locationService;
            this.googleMapsService = googleMapsService;
            // CanSave is fixed when the page is built. It gates the address search as well as
            // saving, so without these rights the page is read-only.
            CanSave = accessCheckService.IsAcademyDirector() || accessCheckService.CanCreateLocation();
            SearchAddressCommand = new DelegateCommand(async () => await SearchAddress());
            LocationAddCommand = new DelegateCommand(async () => await SaveLocation());
        }

        private LocationDTO _location = new LocationDTO();
        public LocationDTO Location
        {
            get { return _location; }
            set { SetProperty(ref _location, value); }
        }

        private bool _canSave;
        public bool CanSave
        {
            get { return _canSave; }
            set { SetProperty(ref _canSave, value); }
        }

        private ObservableCollection<GooglePlaceAutoCompletePrediction> _places = new ObservableCollection<GooglePlaceAutoCompletePrediction>();
        public ObservableCollection<GooglePlaceAutoCompletePrediction> Places
        {
            get { return _places; }
            set { SetProperty(ref _places, value); }
        }

        private GooglePlaceAutoCompletePrediction _placeSelected;
        public GooglePlaceAutoCompletePrediction PlaceSelected
        {
            get { return _placeSelected; }
            set
            {
                // SetProperty returns true only when the value actually changed. Setting null, as
                // SelectPlace does at its end, therefore starts no lookup.
                if (SetProperty(ref _placeSelected, value) && value != null)
                {
                    // Not awaited, so the setter returns at once and the place details arrive
                    // later.
                    _ = SelectPlace(value);
                }
            }
        }

        public DelegateCommand SearchAddressCommand { get; }
        public DelegateCommand LocationAddCommand { get; }

        async Task SearchAddress()
        {
            if (!CanSave || string.IsNullOrWhiteSpace(Location.Address))
                return;
            // Coordinates belong to a picked place; a new search drops them until one is picked.
            Location.LongitudeLatitude = null;
            GooglePlaceAutoCompleteResult result = await googleMapsService.GetPlaces(Location.Address);
            // A null result or a null prediction list gives an empty suggestion list, so
            // suggestions from an earlier search never linger.
            Places = new ObservableCollection<GooglePlaceAutoCompletePrediction>(result?.AutoCompletePlaces ?? new System.Collections.Generic.List<GooglePlaceAutoCompletePrediction>());
        }

        async Task SelectPlace(GooglePlaceAutoCompletePrediction prediction)
        {
            GooglePlace place = await googleMapsService.GetPlaceDetails(prediction.PlaceId);
            if (place != null)
            {
                Location.Address = place.FormattedAddress ?? prediction.Description;
                // The invariant culture keeps the decimal separator a dot, so it cannot clash with
                // the comma between the values. Latitude comes first; for example 51.5 and -0.12
                // give "51.5,-0.12".
                Location.LongitudeLatitude = string.Format(CultureInfo.InvariantCulture, "{0},{1}", place.Latitude, place.Longitude);
                // A name the user has already typed is kept. Only an empty name takes the place's
                // name.
                if (string.IsNullOrWhiteSpace(Location.Name))
                    Location.Name = place.Name;
            }
            else
            {
                // Without place details the suggestion text becomes the address, and the
                // coordinates stay null from the search.
                Location.Address = prediction.Description;
            }
            // LocationDTO raises no change events, so the entries are refreshed through Location.
            RaisePropertyChanged(nameof(Location));
            // The suggestions are cleared and the selection reset, so the same place can be picked
            // again later.
            Places.Clear();
            PlaceSelected = null;
        }

        async Task SaveLocation()
        {
            if (!CanSave)
                return;
            if (string.IsNullOrWhiteSpace(Location.Name))
            {
                UserDialogs.Instance.Toast(AppResources.FieldRequired);
                return;
            }

            LocationDTO saved;
            using (UserDialogs.Instance.Loading(AppResources.Loading))
            {
                // A positive ID means the location already exists and is updated; an ID of zero or
                // less creates a new one.
                saved = Location.ID > 0
                    ? await locationService.UpdateLocation(Location.ID, Location)
                    : await locationService.CreateLocation(Location);
            }

            // A result without a positive ID counts as a failure, and the page stays open with the
            // edits intact.
            if (saved == null || saved.ID <= 0)
            {
                UserDialogs.Instance.Toast(AppResources.Failed);
                return;
            }

            UserDialogs.Instance.Toast(AppResources.Saved);
            // The service's returned record is sent back, not the edited copy, so the list gets
            // the server's values and ID.
            await NavigationService.GoBackAsync(new NavigationParameters { { "location", saved } });
        }

        public override void Initialize(INavigationParameters parameters)
        {
            // A copy is edited, so the list behind keeps its row unchanged until a save succeeds.
            if (parameters.ContainsKey("location") && parameters["location"] is LocationDTO location)
            {
                Location = new LocationDTO
                {
                    ID = location.ID,
                    Name = location.Name,
                    Description = location.Description,
                    Address = location.Address,
                    LongitudeLatitude = location.LongitudeLatitude,
                    AcademyID = location.AcademyID
                };
            }
            else
            {
                // A new location always belongs to the academy stored in Settings.
                Location = new LocationDTO { AcademyID = Settings.AcademyID };
            }
        }
    }
}
