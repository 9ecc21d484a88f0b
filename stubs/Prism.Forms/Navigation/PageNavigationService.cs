// Stand-in for Prism's page navigation service (not served here): written from the app's calls.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Prism.Common;
using Prism.Ioc;
using Prism.Mvvm;
using Xamarin.Forms;

namespace Prism.Navigation
{
    // One per page (the page its view model belongs to); the application's own one has no page and
    // works from the page on top. Names: "/A/B" resets the app, "../A" replaces the current page,
    // "A?x=1" passes x as a string, and a NavigationPage segment holds the pages after it.
    internal class PageNavigationService : INavigationService
    {
        readonly Container _container;

        // Pops made by a service are counted, so that a pop that the system makes (the device's back button, the
        // navigation bar's arrow) is told apart; that one is handled as a GoBackAsync would be.
        static int popping;

        public PageNavigationService(IContainerProvider container) => _container = (Container)container;

        internal Page Page { get; set; }

        /// <summary>
        /// No IConfirmNavigation or IConfirmNavigationAsync check runs in this stub's navigate or
        /// go-back calls; Prism asks the current page and its view model first and cancels when
        /// they refuse.
        /// </summary>
        public async Task<INavigationResult> NavigateAsync(string name, INavigationParameters parameters = null, bool? useModalNavigation = null, bool animated = true)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(name))
                    throw new ArgumentException("A page name is needed.", nameof(name));
                var segments = Split(name.Trim());
                if (name.TrimStart().StartsWith("/"))
                    await NavigateFromRootAsync(segments, parameters);
                else
                    await NavigateFromAsync(CurrentPage(), segments, parameters, useModalNavigation, animated);
                return new NavigationResult { Success = true };
            }
            catch (Exception e)
            {
                Console.Error.WriteLine($"Navigation to '{name}' failed: {e}");
                // The raw exception is returned here; Prism reports navigation failures as a
                // NavigationException.
                return new NavigationResult { Exception = e };
            }
        }

        public async Task<INavigationResult> GoBackAsync(INavigationParameters parameters = null, bool? useModalNavigation = null, bool animated = true)
        {
            try
            {
                var page = CurrentPage();
                var arguments = Parameters(null, parameters, NavigationMode.Back);
                var popped = await PopAsync(page, useModalNavigation, animated);
                if (popped == null)
                    return new NavigationResult { Exception = new InvalidOperationException("There is no page to go back to.") };
                PageUtilities.OnNavigatedFrom(page, arguments);
                PageUtilities.OnNavigatedTo(TopPage(), arguments);
                PageUtilities.Destroy(popped);
                return new NavigationResult { Success = true };
            }
            catch (Exception e)
            {
                Console.Error.WriteLine($"Going back failed: {e}");
                return new NavigationResult { Exception = e };
            }
        }

        public async Task<INavigationResult> GoBackToRootAsync(INavigationParameters parameters = null)
        {
            try
            {
                var page = CurrentPage();
                var navigation = Ancestors(page).OfType<NavigationPage>().FirstOrDefault()
                    ?? throw new InvalidOperationException("The page is not in a navigation page.");
                var removed = navigation.Navigation.NavigationStack.Skip(1).ToList();
                var arguments = Parameters(null, parameters, NavigationMode.Back);
                await navigation.PopToRootAsync(false);
                PageUtilities.OnNavigatedFrom(page, arguments);
                PageUtilities.OnNavigatedTo(navigation.RootPage, arguments);
                foreach (var p in removed)
                    PageUtilities.Destroy(p);
                return new NavigationResult { Success = true };
            }
            catch (Exception e)
            {
                return new NavigationResult { Exception = e };
            }
        }

        protected Page CurrentPage() => Page ?? TopPage();

        protected virtual Page TopPage() => PageUtilities.TopPage();

        // Puts a new page in front of "from": onto the nearest navigation page, into a flyout's
        // detail, or modally.
        protected virtual async Task PushAsync(Page from, Page page, bool? useModalNavigation, bool animated)
        {
            var app = Application.Current;
            if (app.MainPage == null)
            {
                app.MainPage = page;
                return;
            }
            if (useModalNavigation != true && !(page is NavigationPage))
            {
                foreach (var element in Ancestors(from))
                {
                    if (element is NavigationPage navigation)
                    {
                        await navigation.PushAsync(page, animated);
                        return;
                    }
                    if (element is FlyoutPage flyout)
                    {
                        if (flyout.Detail is NavigationPage detail)
                            await detail.PushAsync(page, animated);
                        else
                            flyout.Detail = page;
                        // The flyout always closes here; Prism lets IFlyoutPageOptions decide
                        // IsPresented after navigation.
                        flyout.IsPresented = false;
                        return;
                    }
                }
            }
            await app.MainPage.Navigation.PushModalAsync(page, animated);
        }

        // Takes "page" away: from its navigation page when it is not that stack's root, else the top
        // modal page. Answers the page removed, or null.
        protected virtual async Task<Page> PopAsync(Page page, bool? useModalNavigation, bool animated)
        {
            popping++;
            try
            {
                if (useModalNavigation != true)
                {
                    var navigation = page as NavigationPage ?? page?.Parent as NavigationPage;
                    if (navigation != null && navigation.Navigation.NavigationStack.Count > 1)
                        return await navigation.PopAsync(animated);
                    if (useModalNavigation == false)
                        return null;
                }
                var main = Application.Current.MainPage;
                if (main == null || main.Navigation.ModalStack.Count == 0)
                    return null;
                return await main.Navigation.PopModalAsync(animated);
            }
            finally { popping--; }
        }

        // The system popped "gone" (a page of a navigation page, or a modal page): it is told it was left, the page
        // shown again is told it came back with the same parameters, and "gone" is destroyed.
        internal static void OnSystemPop(Page gone, Page shown)
        {
            if (popping > 0)
                return;
            var arguments = Parameters(null, null, NavigationMode.Back);
            PageUtilities.OnNavigatedFrom(PageUtilities.Leaf(gone), arguments);
            PageUtilities.OnNavigatedTo(shown, arguments);
            PageUtilities.Destroy(gone);
        }

        async Task NavigateFromRootAsync(List<string> segments, INavigationParameters parameters)
        {
            var app = Application.Current;
            var old = new List<Page> { app.MainPage };
            old.AddRange(app.MainPage?.Navigation.ModalStack ?? Enumerable.Empty<Page>());
            var unit = await BuildAsync(segments, parameters);
            app.MainPage = unit[0].Page;
            popping++;
            while (app.MainPage.Navigation.ModalStack.Count > 0)
                await app.MainPage.Navigation.PopModalAsync(false);
            popping--;
            foreach (var (page, arguments) in unit)
                PageUtilities.OnNavigatedTo(page, arguments);
            foreach (var page in old.Where(p => p != null))
                PageUtilities.Destroy(page);
            if (segments.Count > 0)
                await NavigateFromAsync(unit[unit.Count - 1].Page, segments, parameters, null, false);
        }

        async Task NavigateFromAsync(Page from, List<string> segments, INavigationParameters parameters, bool? useModalNavigation, bool animated)
        {
            var source = from;
            var back = 0;
            for (; segments.Count > 0 && segments[0] == ".."; back++)
                segments.RemoveAt(0);
            var destroy = new List<Page>();
            var stack = from?.Parent as NavigationPage;
            if (back > 0 && stack == null)
            {
                // A modal page or popup being replaced goes first.
                for (var i = 0; i < back; i++)
                {
                    var popped = await PopAsync(i == 0 ? from : TopPage(), null, false);
                    if (popped != null)
                        destroy.Add(popped);
                }
                from = TopPage();
                back = 0;
            }
            while (segments.Count > 0)
            {
                var unit = await BuildAsync(segments, parameters);
                await PushAsync(from, unit[0].Page, useModalNavigation, animated);
                if (back > 0)
                {
                    // Removes the replaced page and, for each further "..", the one under it (never the root).
                    var pages = stack.Navigation.NavigationStack.ToList();
                    var index = pages.IndexOf(from);
                    var first = Math.Max(1, index - back + 1);
                    foreach (var page in pages.Skip(first).Take(index - first + 1).ToList())
                    {
                        stack.Navigation.RemovePage(page);
                        destroy.Add(page);
                    }
                    back = 0;
                }
                if (source != null)
                    PageUtilities.OnNavigatedFrom(source, unit[0].Arguments);
                foreach (var (page, arguments) in unit)
                    PageUtilities.OnNavigatedTo(page, arguments);
                foreach (var page in destroy)
                    PageUtilities.Destroy(page);
                destroy.Clear();
                source = from = unit[unit.Count - 1].Page;
                useModalNavigation = null;
            }
        }

        // Creates the next page (initialized); a navigation page takes the following pages into its
        // stack before it is shown.
        async Task<List<(Page Page, INavigationParameters Arguments)>> BuildAsync(List<string> segments, INavigationParameters parameters)
        {
            var unit = new List<(Page Page, INavigationParameters Arguments)> { Create(segments[0], parameters) };
            segments.RemoveAt(0);
            if (unit[0].Page is NavigationPage navigation)
            {
                while (segments.Count > 0 && segments[0] != ".." && !typeof(NavigationPage).IsAssignableFrom(_container.GetPageType(Name(segments[0]))))
                {
                    var next = Create(segments[0], parameters);
                    segments.RemoveAt(0);
                    await navigation.PushAsync(next.Page, false);
                    unit.Add(next);
                }
            }
            return unit;
        }

        (Page Page, INavigationParameters Arguments) Create(string segment, INavigationParameters parameters)
        {
            var page = (Page)_container.Resolve(_container.GetPageType(Name(segment)));
            if (ViewModelLocator.GetAutowireViewModel(page) == null && page.BindingContext == null)
                ViewModelLocator.SetAutowireViewModel(page, true);
            var arguments = Parameters(segment, parameters, NavigationMode.New);
            // Only IInitialize is called here; Prism also awaits IInitializeAsync on new pages and
            // their view models.
            PageUtilities.Initialize(page, arguments);
            foreach (var navigation in PageUtilities.Shown(page).OfType<NavigationPage>())
                navigation.Popped += (s, e) => OnSystemPop(e.Page, ((NavigationPage)s).CurrentPage);
            return (page, arguments);
        }

        static string Name(string segment)
        {
            var query = segment.IndexOf('?');
            return query < 0 ? segment : segment.Substring(0, query);
        }

        internal static NavigationParameters Parameters(string segment, INavigationParameters parameters, NavigationMode mode)
        {
            var query = segment?.IndexOf('?') ?? -1;
            var result = new NavigationParameters(query < 0 ? null : segment.Substring(query + 1)) { Mode = mode };
            foreach (var pair in parameters ?? Enumerable.Empty<KeyValuePair<string, object>>())
                result.Add(pair.Key, pair.Value);
            return result;
        }

        // "A?url=http://x/y.png/B": a piece that is not "..", a registered name or a name with a
        // query belongs to the previous segment's query.
        List<string> Split(string name)
        {
            var segments = new List<string>();
            foreach (var piece in name.Split('/'))
            {
                var starts = segments.Count == 0 || piece == ".." || (piece.Length > 0 && IsPageName(Name(piece)));
                if (starts && piece.Length > 0)
                    segments.Add(piece);
                else if (segments.Count > 0 && segments[segments.Count - 1].Contains('?'))
                    segments[segments.Count - 1] += "/" + piece;
                else if (piece.Length > 0)
                    segments.Add(piece);
            }
            return segments;
        }

        bool IsPageName(string name)
        {
            try
            {
                _container.GetPageType(name);
                return true;
            }
            catch (InvalidOperationException)
            {
                return false;
            }
        }

        static IEnumerable<Element> Ancestors(Element element)
        {
            for (; element != null && !(element is Application); element = element.Parent)
                yield return element;
        }
    }
}
