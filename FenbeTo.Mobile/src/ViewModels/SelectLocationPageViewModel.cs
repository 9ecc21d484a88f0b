/*
 * Lists locations from the location service and returns the tapped one to the previous page under
 * "location". Initialize loads them once. A null or empty reply leaves Locations as the initial
 * empty collection.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using FenbeTo.DTO.Shared;
using FenbeTo.Mobile.Services;
using Prism.Commands;
using Prism.Navigation;

namespace FenbeTo.Mobile.ViewModels
{
    public class SelectLocationPageViewModel : ViewModelBase
    {
        ILocationService locationService;
        public SelectLocationPageViewModel(INavigationService navigationService, ILocationService locationService):base(navigationService)
        {
            this.locationService = locationService;
            TapCommand = new DelegateCommand<object>(TapAction);
        }

        ObservableCollection<LocationDTO> locations = new ObservableCollection<LocationDTO>();
        public ObservableCollection<LocationDTO> Locations
        {
            get { return locations; }
            set { 
                
                SetProperty(ref locations, value); }
        }

        public DelegateCommand<object> TapCommand { get; }

        async Task LoadLocations()
        {
            var model = await locationService.GetLocations();
            if(model !=null && model.Any())
            {
                Locations = new ObservableCollection<LocationDTO>(model);
            }
        }

        void TapAction(object item)
        {
            // The parameter is cast to the Syncfusion list view's ItemTappedEventArgs. A tap on
            // data that is not a LocationDTO returns without navigating.
            var itemModel = item as Syncfusion.ListView.XForms.ItemTappedEventArgs;
            if (!(itemModel.ItemData is LocationDTO))
            {
                return;
            }

            var selectedItem = itemModel.ItemData as LocationDTO;

            var parameters = new NavigationParameters
            {
                { "location", selectedItem }
            };

            // The LocationDTO object itself is passed back, not an ID or JSON, so the caller reads
            // the parameter as that type.
            NavigationService.GoBackAsync(parameters);
        }

        public override async void Initialize(INavigationParameters parameters)
        {
            await LoadLocations();
        }
    }
}
