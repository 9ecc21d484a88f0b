/*
 * Gathers a squad, a location and health-and-safety notes for a prepared session, then delivers it
 * through the session service. Initialize takes the prepared session from the caller.
 * OnNavigatedTo fills Squad and Location when selection pages return on back navigation.
 * DeliverAction needs both of them: it builds a DeliveredSessionDTO from them and PreparedSession.
 * On success it stores the new id in Settings.CurrentSessionID and moves on to
 * SessionDeliveryPage.
 */
using Acr.UserDialogs;
using FenbeTo.DTO.Shared;
using FenbeTo.Mobile.Helpers;
using FenbeTo.Mobile.Resources;
using FenbeTo.Mobile.Services;
using FenbeTo.Mobile.Views;
using Prism.Commands;
using Prism.Navigation;

namespace FenbeTo.Mobile.ViewModels
{
	public class SessionDeliveryOptionsPageViewModel : ViewModelBase
	{
		private readonly ISessionService sessionService;
		public SessionDeliveryOptionsPageViewModel(INavigationService navigationService, ISessionService sessionService) : base(navigationService)
		{
			this.sessionService = sessionService;
			DeliverCommand = new DelegateCommand(DeliverAction);
		}
		public DelegateCommand DeliverCommand { get; }
		#region Properties
		private PreparedSessionDTO _preparedSession;
		public PreparedSessionDTO PreparedSession
		{
			get { return _preparedSession; }
			set { SetProperty(ref _preparedSession, value); }
		}

		private DeliveredSessionDTO _deliveredSession;
		public DeliveredSessionDTO DeliveredSession
		{
			get { return _deliveredSession; }
			set { SetProperty(ref _deliveredSession, value); }
		}

		private string _healthAndSafetyIssues;
		public string HealthAndSafetyIssues
		{
			get { return _healthAndSafetyIssues; }
			set { SetProperty(ref _healthAndSafetyIssues, value); }
		}

		private SquadDTO _squad;
		public SquadDTO Squad
		{
			get { return _squad; }
			set { SetProperty(ref _squad, value); }
		}
		private LocationDTO _location;
		public LocationDTO Location
		{
			get { return _location; }
			set { SetProperty(ref _location, value); }
		}

		#endregion

		#region Methods
		private async void DeliverAction()
		{

			// Both come only from back navigation, so the user must have visited the squad and
			// location pickers first.
			if (Location == null || Squad == null)
			{
				UserDialogs.Instance.Toast("Missing Fields needs to be filled");
				return;
			}
			using (UserDialogs.Instance.Loading(AppResources.Loading))
			{
				// Name, warm-up, cool-down and id are copied from PreparedSession, which
				// Initialize sets from "preparedsession".
				DeliveredSession = new DeliveredSessionDTO
				{
					CoolDown = PreparedSession.CoolDown,
					WarmUp = PreparedSession.WarmUp,
					LocationID = Location.ID,
					SquadID = Squad.ID,
					HealthIssues = HealthAndSafetyIssues,
					Name = PreparedSession.Name,
					PreparedSessionID = PreparedSession.ID
				};
				var deliver = await sessionService.DeliverSession(DeliveredSession);
				// When delivery returns null the page stays as it is with no message, and the
				// loading dialog closes when the using block ends.
				if (deliver != null)
				{
					Settings.CurrentSessionID = deliver.ID;
					NavigationParameters navParam = new NavigationParameters();
					navParam.Add("deliveredsessionid", deliver.ID);
					// The "../" prefix is Prism relative navigation: it removes this page from the
					// stack while pushing SessionDeliveryPage.
					await NavigationService.NavigateAsync("../SessionDeliveryPage", navParam);
				}
			}
		}


		public override void OnNavigatedTo(INavigationParameters parameters)
		{
			// Values are read only on back navigation. The "as" casts store null when a value has
			// another type.
			if (parameters.GetNavigationMode() == NavigationMode.Back)
			{
				if (parameters.ContainsKey("squad"))
				{
					Squad = parameters["squad"] as SquadDTO;
				}
				if (parameters.ContainsKey("location"))
				{
					Location = parameters["location"] as LocationDTO;
				}
			}
		}

		public override void Initialize(INavigationParameters parameters)
		{
			// Without this key PreparedSession stays null.
			if (parameters.ContainsKey("preparedsession"))
			{
				PreparedSession = parameters["preparedsession"] as PreparedSessionDTO;
			}
		}


		#endregion

	}
}
