// Stand-in for Acr.UserDialogs (not served here): written from the app's calls.
using System;
using System.Linq;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace Acr.UserDialogs
{
    /// <summary>
    /// This stub has only two input types, while the library's InputType has more, such as
    /// Password.
    /// </summary>
    public enum InputType
    {
        Default,
        Number
    }

    public class PromptResult
    {
        public PromptResult(bool ok, string text)
        {
            Ok = ok;
            Text = text;
        }

        public bool Ok { get; }

        public string Text { get; }
    }

    public interface IProgressDialog : IDisposable
    {
    }

    public interface IUserDialogs
    {
        IDisposable Alert(string message, string title = null, string okText = null);
        Task AlertAsync(string message, string title = null, string okText = null);
        Task<bool> ConfirmAsync(string message, string title = null, string okText = null, string cancelText = null);
        Task<PromptResult> PromptAsync(string message, string title = null, string okText = null, string cancelText = null, string placeholder = "", InputType inputType = InputType.Default);
        IDisposable Toast(string title);
        IProgressDialog Loading(string title = null, Action onCancel = null, string cancelText = null, bool show = true);
    }

    public static class UserDialogs
    {
        public static IUserDialogs Instance { get; set; } = new PageUserDialogs();

        // Every toast shown, oldest first.
        public static System.Collections.Concurrent.ConcurrentQueue<string> Toasts { get; } = new System.Collections.Concurrent.ConcurrentQueue<string>();
    }

    // Alerts, confirms and prompts become the dialogs of the page on top (popup, modal or main), so
    // the platform shows them as any page's; toasts and loading are written to the console.
    internal sealed class PageUserDialogs : IUserDialogs
    {
        sealed class Done : IProgressDialog
        {
            readonly string _end;

            public Done(string end) => _end = end;

            public void Dispose()
            {
                if (_end != null)
                    Console.WriteLine(_end);
            }
        }

        /// <summary>
        /// Disposing what this returns does nothing here, while the library's Alert returns a
        /// handle whose disposal closes the dialog.
        /// </summary>
        public IDisposable Alert(string message, string title = null, string okText = null)
        {
            _ = AlertAsync(message, title, okText);
            return new Done(null);
        }

        public Task AlertAsync(string message, string title = null, string okText = null)
            => OnMainThread(() => TopPage().DisplayAlert(title, message, okText ?? "OK").ContinueWith(_ => true));

        public Task<bool> ConfirmAsync(string message, string title = null, string okText = null, string cancelText = null)
            => OnMainThread(() => TopPage().DisplayAlert(title, message, okText ?? "OK", cancelText ?? "Cancel"));

        public async Task<PromptResult> PromptAsync(string message, string title = null, string okText = null, string cancelText = null, string placeholder = "", InputType inputType = InputType.Default)
        {
            var keyboard = inputType == InputType.Number ? Keyboard.Numeric : Keyboard.Default;
            var text = await OnMainThread(() => TopPage().DisplayPromptAsync(title, message, okText ?? "OK", cancelText ?? "Cancel", placeholder, -1, keyboard));
            return new PromptResult(text != null, text ?? string.Empty);
        }

        /// <summary>
        /// Nothing appears on screen: the title only goes to the console and to Toasts, while the
        /// library shows it as a toast.
        /// </summary>
        public IDisposable Toast(string title)
        {
            Console.WriteLine($"TOAST: {title}");
            UserDialogs.Toasts.Enqueue(title);
            return new Done(null);
        }

        /// <summary>
        /// No dialog is shown, and onCancel and cancelText are ignored, so nothing can cancel. The
        /// library shows a progress dialog, with an optional cancel button, until it is disposed.
        /// </summary>
        public IProgressDialog Loading(string title = null, Action onCancel = null, string cancelText = null, bool show = true)
        {
            if (!show)
                return new Done(null);
            Console.WriteLine($"LOADING: {title}");
            return new Done($"LOADING DONE: {title}");
        }

        static Task<T> OnMainThread<T>(Func<Task<T>> show)
        {
            if (!Device.IsInvokeRequired)
                return show();
            var result = new TaskCompletionSource<T>();
            Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    result.SetResult(await show());
                }
                catch (Exception e)
                {
                    result.SetException(e);
                }
            });
            return result.Task;
        }

        static Page TopPage()
        {
            var popup = PopupNavigation.Instance.PopupStack.LastOrDefault();
            if (popup != null)
                return popup;
            var main = Application.Current?.MainPage ?? throw new InvalidOperationException("No page is shown to hold the dialog.");
            var page = main.Navigation.ModalStack.LastOrDefault() ?? main;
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
    }
}
