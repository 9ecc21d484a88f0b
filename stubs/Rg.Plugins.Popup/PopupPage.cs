// Stand-in for Rg.Plugins.Popup (not served here): written from the app's pages.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;

namespace Rg.Plugins.Popup.Pages
{
    // A page shown over the current one, kept on PopupNavigation's stack rather than in the app's.
    public class PopupPage : ContentPage
    {
        public bool HasSystemPadding { get; set; } = true;

        public bool CloseWhenBackgroundIsClicked { get; set; } = true;
    }
}

namespace Rg.Plugins.Popup.Services
{
    public interface IPopupNavigation
    {
        event EventHandler<PopupPage> Pushed;
        event EventHandler<PopupPage> Popped;
        IReadOnlyList<PopupPage> PopupStack { get; }
        Task PushAsync(PopupPage page, bool animate = true);
        Task PopAsync(bool animate = true);
        Task PopAllAsync(bool animate = true);
        Task RemovePageAsync(PopupPage page, bool animate = true);
    }

    // Instance can be replaced, and its events watched, by whatever hosts the app.
    public static class PopupNavigation
    {
        public static IPopupNavigation Instance { get; set; } = new MemoryPopupNavigation();
    }

    // With no device the stack lives in memory: a popup joins the application (for resources and
    // dialogs), appears when pushed and disappears when removed.
    internal sealed class MemoryPopupNavigation : IPopupNavigation
    {
        readonly List<PopupPage> _stack = new List<PopupPage>();

        public event EventHandler<PopupPage> Pushed;
        public event EventHandler<PopupPage> Popped;

        public IReadOnlyList<PopupPage> PopupStack => _stack.ToArray();

        public Task PushAsync(PopupPage page, bool animate = true)
        {
            if (_stack.Contains(page))
                throw new InvalidOperationException("This popup is already shown.");
            var app = Application.Current;
            if (page.Parent == null && app != null)
                page.Parent = app;
            if (app?.MainPage?.IsPlatformEnabled == true)
                page.IsPlatformEnabled = true;
            _stack.Add(page);
            page.SendAppearing();
            Pushed?.Invoke(this, page);
            return Task.CompletedTask;
        }

        public Task PopAsync(bool animate = true)
        {
            if (_stack.Count == 0)
                throw new InvalidOperationException("No popup is shown.");
            return RemovePageAsync(_stack[_stack.Count - 1], animate);
        }

        public async Task PopAllAsync(bool animate = true)
        {
            while (_stack.Count > 0)
                await PopAsync(animate);
        }

        public Task RemovePageAsync(PopupPage page, bool animate = true)
        {
            if (!_stack.Remove(page))
                throw new InvalidOperationException("This popup is not shown.");
            page.SendDisappearing();
            if (page.Parent == Application.Current)
                page.Parent = null;
            Popped?.Invoke(this, page);
            return Task.CompletedTask;
        }
    }
}

// The app names this namespace in one `using` and uses nothing from it.
namespace Rg.Plugins.Popup.Animations
{
    internal static class NamespaceHolder
    {
    }
}
