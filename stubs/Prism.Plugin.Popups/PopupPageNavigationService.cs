// Stand-in for Prism.Plugin.Popups (not served here): popups by name in Prism navigation, written from the app's calls.
using System.Linq;
using System.Threading.Tasks;
using Prism.Common;
using Prism.Ioc;
using Prism.Navigation;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace Prism.Plugin.Popups
{
    public static class PopupRegistrationExtensions
    {
        public static IContainerRegistry RegisterPopupNavigationService(this IContainerRegistry containerRegistry)
            => containerRegistry.Register(typeof(INavigationService), typeof(PopupPageNavigationService));
    }

    // Popup pages go on PopupNavigation's stack; other pages are placed under the popups, from the
    // top page of the app.
    internal class PopupPageNavigationService : PageNavigationService, INavigationService
    {
        public PopupPageNavigationService(IContainerProvider container) : base(container)
        {
        }

        // A path from the root ("/A") starts a new stack, so the popups over the old one go too.
        public new async Task<INavigationResult> NavigateAsync(string name, INavigationParameters parameters = null, bool? useModalNavigation = null, bool animated = true)
        {
            if (name?.TrimStart().StartsWith("/") == true)
                await PopupNavigation.Instance.PopAllAsync(false);
            return await base.NavigateAsync(name, parameters, useModalNavigation, animated);
        }

        protected override Page TopPage() => PopupNavigation.Instance.PopupStack.LastOrDefault() ?? base.TopPage();

        protected override Task PushAsync(Page from, Page page, bool? useModalNavigation, bool animated)
        {
            if (page is PopupPage popup)
                return PopupNavigation.Instance.PushAsync(popup, animated);
            return base.PushAsync(from is PopupPage ? PageUtilities.TopPage() : from, page, useModalNavigation, animated);
        }

        protected override async Task<Page> PopAsync(Page page, bool? useModalNavigation, bool animated)
        {
            if (!(page is PopupPage popup))
                return await base.PopAsync(page, useModalNavigation, animated);
            if (!PopupNavigation.Instance.PopupStack.Contains(popup))
                return null;
            await PopupNavigation.Instance.RemovePageAsync(popup, animated);
            return popup;
        }

        internal async Task<INavigationResult> ClearPopupStackAsync(INavigationParameters parameters, bool animated)
        {
            var popups = PopupNavigation.Instance.PopupStack.Reverse().ToList();
            var arguments = Parameters(null, parameters, NavigationMode.Back);
            await PopupNavigation.Instance.PopAllAsync(animated);
            foreach (var popup in popups)
                PageUtilities.OnNavigatedFrom(popup, arguments);
            PageUtilities.OnNavigatedTo(TopPage(), arguments);
            foreach (var popup in popups)
                PageUtilities.Destroy(popup);
            return new NavigationResult { Success = true };
        }
    }
}

namespace Prism.Navigation
{
    public static class PopupExtensions
    {
        public static Task<INavigationResult> ClearPopupStackAsync(this INavigationService navigationService, INavigationParameters parameters = null, bool animated = true)
            => navigationService is Prism.Plugin.Popups.PopupPageNavigationService popups
                ? popups.ClearPopupStackAsync(parameters, animated)
                : Task.FromResult<INavigationResult>(new NavigationResult { Success = true });
    }
}
