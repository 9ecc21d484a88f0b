/*
 * Shows the squads as an accordion and opens pages for the expanded one. Tapping a squad expands
 * it and collapses the others; NestedActionCommand then opens the named page for that squad. For
 * invoices and player profiles it first opens SelectPlayerPage in single-selection mode. When
 * navigation comes back with a chosen player, OnNavigatedTo continues to the payment list or the
 * player profile, using the flag and squad that were stored before leaving.
 */
using System.Linq;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using FenbeTo.DTO;
using FenbeTo.DTO.Shared;
using FenbeTo.Mobile.Services;
using FenbeTo.Mobile.Services.Auth;
using Prism.Commands;
using Prism.Navigation;
using System;
using FenbeTo.Mobile.Resources;

namespace FenbeTo.Mobile.ViewModels
{
	public class SquadListPageViewModel : ViewModelBase
	{
		#region Fields

		private readonly ISquadService squadService;

		/// <summary>
		/// Set when leaving for SelectPlayerPage and read on return, to choose between the payment
		/// list and the player profile.
		/// </summary>
		private bool _isPlayerProfile;

		private ObservableCollection<SquadDTO> squads = new ObservableCollection<SquadDTO>();
		private SquadDTO squad;

		#endregion Fields

		#region Constructors

		public SquadListPageViewModel(INavigationService navigationService, 
			ISquadService squadService)
			: base(navigationService)
		{
			this.squadService = squadService;

			SquadTapCommand = new DelegateCommand<object>(SquadTapAction);
			NestedActionCommand = new DelegateCommand<string>(NestedAction);
		}

		#endregion Constructors

		#region Properties
		
		public DelegateCommand<string> NestedActionCommand { get; }

		public DelegateCommand<object> SquadTapCommand { get; }
		public ObservableCollection<SquadDTO> Squads
		{
			get => squads;
			set => SetProperty(ref squads, value);
		}

		#endregion Properties

		#region Methods

		private void SquadTapAction(object itemTapped)
		{
			var tappedItem = itemTapped as SquadDTO;
			if (tappedItem != null)
			{
				foreach (var i in Squads)
					i.IsExpanded = i.ID == tappedItem.ID;
			}
		}

		private void NestedAction(string page)
		{
			// Kept in a field because the profile route reads its ID again after SelectPlayerPage
			// returns.
			squad = Squads.Where(x => x.IsExpanded).FirstOrDefault();

			if(page == "PlayerInvoice" || page == "PlayerProfile")
			{
				_isPlayerProfile = page == "PlayerProfile";

				NavigationParameters para = new NavigationParameters();
				para.Add("squadid", squad.ID);
				para.Add("selectionmode", "single");

				NavigationService.NavigateAsync("SelectPlayerPage", para);
				return;
			}
			NavigationParameters parameters = new NavigationParameters();
			parameters.Add("squad", squad);

			NavigationService.NavigateAsync(page, parameters);
		}
		#endregion

		private async Task LoadSquads()
		{
			// The list is cleared before the request, so a null or empty result leaves the page
			// with no squads rather than the old ones.
			Squads.Clear();
			var result = await squadService.GetSquads();
			if (result != null && result.Any())
				Squads = new ObservableCollection<SquadDTO>(result);
		}

		public override void OnNavigatedTo(INavigationParameters parameters)
		{
			base.OnNavigatedTo(parameters);

			if (parameters.GetNavigationMode() == NavigationMode.Back)
			{
				// Only a back navigation that carries a "player" entry continues. The profile
				// route falls back to "defaultuser" when the player has no image.
				if (parameters.ContainsKey("player"))
				{
					if (!_isPlayerProfile)
					{
						var item = (parameters["player"] as ApplicationUserDTO);
						NavigationParameters para = new NavigationParameters();
						para.Add("playerid", item.Id);
						para.Add("playername", item.FirstName + " " + item.LastName);

						NavigationService.NavigateAsync("PaymentListPage", para);

					} else
					{
						var item = (parameters["player"] as ApplicationUserDTO);
						NavigationParameters para = new NavigationParameters();
						para.Add("playerid", item.Id);
						para.Add("playername", item.FirstName + " " + item.LastName);
						para.Add("playerimage", item.userImage ?? "defaultuser");
						para.Add("squadid", squad.ID);

						NavigationService.NavigateAsync("PlayerProfilePage", para);
					}
				}
			}
		}

		public override async void Initialize(INavigationParameters parameters)
		{
			await LoadSquads();
		}
	}
}
