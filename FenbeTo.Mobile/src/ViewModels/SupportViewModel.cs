/*
 * Backs the support form. SubmitCommand checks that the subject and body are filled and sends the
 * ticket through the support service. On success it shows a confirmation and resets the form.
 */
using FenbeTo.DTO.Shared;
using FenbeTo.Mobile.Services;
using FenbeTo.Mobile.Services.Auth;
using Prism.Commands;
using Prism.Navigation;
using Acr.UserDialogs;
using FenbeTo.Mobile.Resources;

namespace FenbeTo.Mobile.ViewModels
{
	public class SupportViewModel : ViewModelBase
	{
		private readonly ISupportService supportService;

		private SupportDTO support = new SupportDTO();

		public SupportViewModel(INavigationService navigationService, ISupportService supportService)
			: base(navigationService)
		{
			this.supportService = supportService;
			SubmitCommand = new DelegateCommand(SubmitAction);
		}

		public SupportDTO Support
		{
			get => support;
			set => SetProperty(ref support, value);
		}

		public DelegateCommand SubmitCommand { get; }
		
		private async void SubmitAction()
		{
			if (string.IsNullOrWhiteSpace(Support.Subject) || string.IsNullOrWhiteSpace(Support.Body))
			{
				UserDialogs.Instance.Toast("Data Missing");
				return;
			}

			var result = await supportService.CreateSupportTicket(Support);
			if (result != null)
			{
				UserDialogs.Instance.Alert(AppResources.Sent);
				// Replacing the DTO with a new one clears the form's fields. On a null result the
				// text stays, so the user can send again.
				Support = new SupportDTO();
			}
		}
	}
}
