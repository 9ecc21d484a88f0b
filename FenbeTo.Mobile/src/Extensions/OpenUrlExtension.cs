using System;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FenbeTo.Mobile.Extensions
{
    /// <summary>
    /// A command that opens its parameter (a URL) in the browser: Command="{ext:OpenUrl}".
    /// </summary>
    public class OpenUrlExtension : IMarkupExtension<ICommand>
    {
        public ICommand ProvideValue(IServiceProvider serviceProvider)
        {
            return new Command<string>(
                async url => await Browser.OpenAsync(url),
                url => !string.IsNullOrWhiteSpace(url));
        }

        object IMarkupExtension.ProvideValue(IServiceProvider serviceProvider) => ProvideValue(serviceProvider);
    }
}
