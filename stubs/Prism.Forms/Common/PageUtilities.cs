// Stand-in for Prism's page helpers (not served here): finds pages and calls the lifecycle on views and view models.
using System;
using System.Collections.Generic;
using System.Linq;
using Prism.Navigation;
using Xamarin.Forms;

namespace Prism.Common
{
    internal static class PageUtilities
    {
        // The page the user sees: the top modal page (or the main page), followed into flyouts,
        // navigation pages and tabs.
        internal static Page TopPage()
        {
            var app = Application.Current;
            var modals = app?.MainPage?.Navigation.ModalStack;
            return Leaf(modals != null && modals.Count > 0 ? modals[modals.Count - 1] : app?.MainPage);
        }

        internal static Page Leaf(Page page)
        {
            while (true)
            {
                var next = page switch
                {
                    FlyoutPage flyout => flyout.Detail,
                    NavigationPage navigation => navigation.CurrentPage,
                    MultiPage<Page> multi => multi.CurrentPage,
                    _ => null
                };
                if (next == null)
                    return page;
                page = next;
            }
        }

        internal static void Invoke<T>(Page page, Action<T> action) where T : class
        {
            if (page == null)
                return;
            if (page is T view)
                action(view);
            if (page.BindingContext is T viewModel && !ReferenceEquals(viewModel, page))
                action(viewModel);
        }

        // A page and the pages it shows at once (tabs, flyout detail); a navigation page's own
        // stack counts only when it is nested in one of those.
        internal static IEnumerable<Page> Shown(Page page, bool nested = false)
        {
            yield return page;
            IEnumerable<Page> inner = page switch
            {
                NavigationPage navigation => nested && navigation.CurrentPage != null ? new[] { navigation.CurrentPage } : Enumerable.Empty<Page>(),
                MultiPage<Page> multi => multi.Children,
                FlyoutPage flyout when flyout.Detail != null => new[] { flyout.Detail },
                _ => Enumerable.Empty<Page>()
            };
            foreach (var child in inner.ToList())
                foreach (var shown in Shown(child, true))
                    yield return shown;
        }

        internal static void Initialize(Page page, INavigationParameters parameters)
        {
            foreach (var p in Shown(page))
                Invoke<IInitialize>(p, x => x.Initialize(parameters));
        }

        internal static void OnNavigatedTo(Page page, INavigationParameters parameters)
        {
            foreach (var p in Shown(page))
                Invoke<INavigationAware>(p, x => x.OnNavigatedTo(parameters));
        }

        internal static void OnNavigatedFrom(Page page, INavigationParameters parameters)
            => Invoke<INavigationAware>(page, x => x.OnNavigatedFrom(parameters));

        // Children first, then the page itself.
        internal static void Destroy(Page page)
        {
            if (page == null)
                return;
            IEnumerable<Page> children = page switch
            {
                NavigationPage navigation => navigation.Navigation.NavigationStack.Reverse(),
                MultiPage<Page> multi => multi.Children,
                FlyoutPage flyout => new[] { flyout.Detail, flyout.Flyout },
                _ => Enumerable.Empty<Page>()
            };
            foreach (var child in children.ToList())
                Destroy(child);
            Invoke<IDestructible>(page, x => x.Destroy());
        }
    }
}
