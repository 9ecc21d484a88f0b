/*
 * Chooses the first real page at startup. When the splash page is navigated to, it checks the
 * login state and navigates absolutely, either to the main tabbed page inside a NavigationPage or
 * to LoginPage, which removes the splash page from the stack.
 */
using FenbeTo.Mobile.Services;
using FenbeTo.Mobile.Services.Chat;
using Prism.Navigation;

namespace FenbeTo.Mobile.ViewModels
{
	public class SplashScreenPageViewModel : ViewModelBase
	{
		private readonly IAuthService authService;
		private readonly IChatService chatService;

		public SplashScreenPageViewModel(INavigationService navigationService,
			IAuthService authService,
			IChatService chatService)
			: base(navigationService)
		{
			this.authService = authService;
			this.chatService = chatService;

		}
		public override async void OnNavigatedTo(INavigationParameters parameters)
		{
			if (authService.IsUserLoggedIn())
				await NavigationService.NavigateAsync("/NavigationPage/MainTabbedPage");
			else
				await NavigationService.NavigateAsync("/LoginPage");
		}
	}
}
