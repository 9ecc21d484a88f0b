/*
 * Shows the squads from the squad service and returns the tapped one to the previous page.
 * Initialize loads the list, and TapAction goes back with the SquadDTO under "squad", the key
 * SessionDeliveryOptionsPageViewModel reads on back navigation.
 */
using FenbeTo.DTO.Shared;
using FenbeTo.Mobile.Resources;
using FenbeTo.Mobile.Services;
using FenbeTo.Mobile.Views;
using Prism.Commands;
using Prism.Navigation;
using Syncfusion.ListView.XForms;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
namespace FenbeTo.Mobile.ViewModels
{
	public class SelectSquadPageViewModel : ViewModelBase
	{
		private readonly ISquadService squadService;

		public SelectSquadPageViewModel(INavigationService navigationService, ISquadService squadService) : base(navigationService)
		{
			this.squadService = squadService;
			TapCommand = new DelegateCommand<object>(TapAction);
		}

		public DelegateCommand<object> TapCommand { get; }

		private ObservableCollection<SquadDTO> _squads = new ObservableCollection<SquadDTO>();

		public ObservableCollection<SquadDTO> Squads
		{
			get { return _squads; }
			set { SetProperty(ref _squads, value); }
		}

		private async Task LoadSquads()
		{
			var squads = await squadService.GetSquads();
			// A null or empty result keeps the initial empty collection.
			if (squads != null && squads.Any())
			{
				Squads = new ObservableCollection<SquadDTO>(squads);
			}
		}
		private void TapAction(object item)
		{
			var squad = (item as ItemTappedEventArgs).ItemData as SquadDTO;
			if (squad == null)
				return;

			var param = new NavigationParameters();
			// The squad object itself is passed, not a serialized copy.
			param.Add("squad", squad);
			NavigationService.GoBackAsync(param);
		}

		public override async void Initialize(INavigationParameters parameters)
		{
			await LoadSquads();
		}
	}
}
