// Stand-in for Prism's page dialog and device services (not served here): written from the app's calls.
using System.Threading.Tasks;
using Prism.Common;

namespace Prism.Services
{
    public interface IPageDialogService
    {
        Task<string> DisplayActionSheetAsync(string title, string cancelButton, string destroyButton, params string[] otherButtons);
    }

    // The app takes this service in two view models and calls nothing on it.
    public interface IDeviceService
    {
    }

    // Shows the sheet on the page on top, so the platform presents it as any page's dialog.
    internal sealed class PageDialogService : IPageDialogService
    {
        public Task<string> DisplayActionSheetAsync(string title, string cancelButton, string destroyButton, params string[] otherButtons)
            => PageUtilities.TopPage().DisplayActionSheet(title, cancelButton, destroyButton, otherButtons);
    }

    internal sealed class DeviceService : IDeviceService
    {
    }
}
