/*
 * Lets the user pick one or more players and hands the choice back to the previous page through
 * back navigation. Initialize reads the caller's navigation parameters: a title, a list of allowed
 * player ids, a flag that empties the list, preselected ids, a selection mode and an optional
 * squad id. With a squad id it hides the squad selector and loads that squad's players at once.
 * Without one it loads squads, and tapping a squad loads its players. Tapping a player toggles
 * IsSelected, and in single mode returns straight away, while Done returns the selected players as
 * JSON.
 */
using Acr.UserDialogs;
using FenbeTo.DTO.Shared;
using FenbeTo.Mobile.Helpers;
using FenbeTo.Mobile.Resources;
using FenbeTo.Mobile.Services;
using FenbeTo.Mobile.Views;
using Newtonsoft.Json;
using Prism.Commands;
using Prism.Navigation;
using Syncfusion.ListView.XForms;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;

namespace FenbeTo.Mobile.ViewModels
{
	public class SelectPlayerPageViewModel : ViewModelBase
	{
		private readonly ISquadService squadService;

		public SelectPlayerPageViewModel(INavigationService navigationService, ISquadService squadService) : base(navigationService)
		{
			this.squadService = squadService;
			SquadSelectedCommand = new DelegateCommand<object>(SquadSelectedAction);
			PlayerTappedCommand = new DelegateCommand<object>(PlayerTappedAction);
			DoneCommand = new DelegateCommand(DoneAction);
			Title = AppResources.Players;
		}
		private int _squadID;

		public int SquadID
		{
			get { return _squadID; }
			set { SetProperty(ref _squadID, value); }
		}

		private bool _showSquadSelector = true;

		public bool ShowSquadSelector
		{
			get { return _showSquadSelector; }
			set { SetProperty(ref _showSquadSelector, value); }
		}

		private bool _isMultiSelect = true;

		public bool IsMultiSelect
		{
			get { return _isMultiSelect; }
			set { SetProperty(ref _isMultiSelect, value); }
		}

		public DelegateCommand<object> PlayerTappedCommand { get; }
		public DelegateCommand<object> SquadSelectedCommand { get; }
		public DelegateCommand DoneCommand { get; }

		private ObservableCollection<SquadDTO> _squads = new ObservableCollection<SquadDTO>();

		public ObservableCollection<SquadDTO> Squads
		{
			get { return _squads; }
			set { SetProperty(ref _squads, value); }
		}
		/// <summary>
		/// Set only when the caller passes "emptyactualplayers"; LoadPlayers then shows no players
		/// even when the service returns some.
		/// </summary>
		private bool EmptyActualPlayers = false;
		private ObservableCollection<ApplicationUserDTO> _players = new ObservableCollection<ApplicationUserDTO>();

		public ObservableCollection<ApplicationUserDTO> Players
		{
			get { return _players; }
			set { SetProperty(ref _players, value); }
		}
		/// <summary>
		/// Ids of the players allowed in the list; an empty list means no filtering is applied.
		/// </summary>
		private List<string> _actualPlayers = new List<string>();

		public List<string> ActualPlayers
		{
			get { return _actualPlayers; }
			set { SetProperty(ref _actualPlayers, value); }
		}


		/// <summary>
		/// Ids marked as selected each time players load, so an earlier selection shows again.
		/// </summary>
		private List<string> _selectedPlayerID = new List<string>();

		public List<string> SelectedPlayerID
		{
			get { return _selectedPlayerID; }
			set { SetProperty(ref _selectedPlayerID, value); }
		}

		/// <summary>
		/// Does nothing while Players is empty. Otherwise it sends the selected players as a JSON
		/// string under "players", which is "[]" when none are selected.
		/// </summary>
		private void DoneAction()
		{
			if (Players.Any())
			{
				var selectedPlayers = Players.Where(x => x.IsSelected).ToList();
				var param = new NavigationParameters();
				param.Add("players", JsonConvert.SerializeObject(selectedPlayers));
				NavigationService.GoBackAsync(param);
			}
		}

		private void PlayerTappedAction(object item)
		{
			// The tapped item is matched by Id against Players, so the toggle changes the instance
			// held in the bound collection.
			var player = (item as ItemTappedEventArgs).ItemData as ApplicationUserDTO;
			if (player == null)
				return;
			var playerTapped = Players.FirstOrDefault(x => x.Id == player.Id);
			if (playerTapped != null)
				playerTapped.IsSelected = !playerTapped.IsSelected;


			// In single mode the first selected player goes back as an object, not JSON, under
			// "player". It is null when the tap cleared the only selection.
			if (!IsMultiSelect && Players.Any())
			{
				var player2 = Players.Where(x => x.IsSelected).FirstOrDefault();
				var param = new NavigationParameters();
				param.Add("player", player2);
				NavigationService.GoBackAsync(param);
			}
		}



		private void SquadSelectedAction(object item)
		{
			var squad = (item as ItemTappedEventArgs).ItemData as SquadDTO;
			if (squad == null)
				return;
			LoadPlayers(squad.ID);

		}

		/// <summary>
		/// Steps run in order: mark preselected ids, filter by ActualPlayers, then clear if
		/// EmptyActualPlayers is set. Example: the service returns A, B and C, SelectedPlayerID is
		/// [B] and ActualPlayers is [B, C], so Players becomes B (selected) and C. A null or empty
		/// result leaves Players cleared.
		/// </summary>
		private async Task LoadPlayers(int squadID)
		{
			var players = await squadService.GetPlayersInSquad(squadID);
			Players.Clear();
			if (players != null && players.Any())
			{
				foreach (var player in players)
				{
					if (SelectedPlayerID.Contains(player.Id))
					{
						player.IsSelected = true;
					}
				}
				if (ActualPlayers.Any())
				{
					players.RemoveAll(x => !ActualPlayers.Contains(x.Id));
				}
				if (EmptyActualPlayers)
				{
					players.Clear();
				}
				// A new collection replaces the old one, so SetProperty raises the change for the
				// bound list.
				Players = new ObservableCollection<ApplicationUserDTO>(players);
			}
		}

		private async Task LoadSquads()
		{
			var squads = await squadService.GetSquads();
			// A null or empty result leaves Squads as it was.
			if (squads != null && squads.Any())
			{
				Squads = new ObservableCollection<SquadDTO>(squads);
			}
		}


		/// <summary>
		/// ActualPlayers, EmptyActualPlayers and SelectedPlayerID are set before LoadPlayers runs,
		/// because LoadPlayers reads all three.
		/// </summary>
		public override  async void Initialize(INavigationParameters parameters)
		{
			if (parameters.ContainsKey("pageTitle"))
			{
				Title = parameters["pageTitle"].ToString();
			}
			if (parameters.ContainsKey("actualplayers"))
			{
				var jsonlist = parameters["actualplayers"].ToString();
				ActualPlayers = JsonConvert.DeserializeObject<List<string>>(jsonlist);
			}
			if (parameters.ContainsKey("emptyactualplayers"))
			{
				EmptyActualPlayers = true;
			}
			if (parameters.ContainsKey("selectedplayers"))
			{
				SelectedPlayerID = JsonConvert.DeserializeObject<List<string>>(parameters["selectedplayers"].ToString());
			}

			if (parameters.ContainsKey("selectionmode"))
				IsMultiSelect = parameters["selectionmode"].ToString() == "single" ? false : true;
			if (parameters.ContainsKey("squadid"))
			{
				ShowSquadSelector = false;
				SquadID = Convert.ToInt32(parameters["squadid"]);
				await LoadPlayers(SquadID);
			}
			else
			{
				await LoadSquads();
			}
		}
	}
}
