/*
 * Lists incident types and returns the tapped one to the previous page. Initialize fetches the
 * types from the utilities service, passing false, and fills IncidentTypes only when the reply has
 * items. A tap on the list navigates back with the tapped item's data under "incidenttype".
 */
using System;
using System.Buffers.Text;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using FenbeTo.DTO.Shared;
using FenbeTo.Mobile.Services;
using Prism.Commands;
using Prism.Navigation;

namespace FenbeTo.Mobile.ViewModels
{
    public class SelectIncidentTypePageViewModel : ViewModelBase
    {
        IUtilitiesService utilitiesService;
        public SelectIncidentTypePageViewModel(INavigationService navigationService, IUtilitiesService utilitiesService):base(navigationService)
        {
            this.utilitiesService = utilitiesService;
            ItemTappedCommand = new DelegateCommand<object>(ItemTappedAction);
        }

        ObservableCollection<IncidentType_TDTO> incidentTypes = new ObservableCollection<IncidentType_TDTO>();
        public ObservableCollection<IncidentType_TDTO> IncidentTypes
        {
            get { return incidentTypes; }
            set { 
                SetProperty(ref incidentTypes, value); }
        }

        public DelegateCommand<object> ItemTappedCommand { get; }

        void ItemTappedAction(object itemTapped)
        {
            // A null parameter, or an argument that is not the list view's ItemTappedEventArgs, is
            // ignored and no navigation happens.
            if (itemTapped != null)
            {
                var itemTouchedArgs = itemTapped as Syncfusion.ListView.XForms.ItemTappedEventArgs;
                if (itemTouchedArgs != null)
                {
                    // The as cast yields null when the item is not an IncidentType_TDTO, and that
                    // null is still sent back under "incidenttype".
                    var incidentAction = itemTouchedArgs.ItemData as IncidentType_TDTO;
                    var parameters = new NavigationParameters
                {
                    { "incidenttype", incidentAction }
                };

                    NavigationService.GoBackAsync(parameters);
                }
            }
        }

        async Task LoadIncidentTypes()
        {
            var model = await utilitiesService.GetIncidentTypes(false);

            // A null or empty reply keeps the existing empty collection.
            if(model !=null && model.Any())
            {
                IncidentTypes = new ObservableCollection<IncidentType_TDTO>(model);
            }
        }

        public override async void Initialize(INavigationParameters parameters)
        {
            await LoadIncidentTypes();
        }
    }
}
