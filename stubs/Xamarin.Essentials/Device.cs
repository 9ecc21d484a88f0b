// Stand-in for Xamarin.Essentials (its served build works only on a device): written from the app's calls.
using System;
using System.Globalization;
using System.Linq;
using System.Net.NetworkInformation;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Xamarin.Essentials
{
    public enum NetworkAccess
    {
        None,
        Internet
    }

    // Internet when FENBETO_ONLINE=1, None when FENBETO_ONLINE=0; otherwise Internet when any network
    // interface other than loopback is up, else None.
    public static class Connectivity
    {
        public static NetworkAccess NetworkAccess
        {
            get
            {
                switch (Environment.GetEnvironmentVariable("FENBETO_ONLINE"))
                {
                    case "1": return NetworkAccess.Internet;
                    case "0": return NetworkAccess.None;
                }
                bool up = NetworkInterface.GetAllNetworkInterfaces().Any(n =>
                    n.OperationalStatus == OperationalStatus.Up && n.NetworkInterfaceType != NetworkInterfaceType.Loopback);
                return up ? NetworkAccess.Internet : NetworkAccess.None;
            }
        }
    }

    // The main thread is the one Xamarin.Forms' platform runs its message loop on.
    public static class MainThread
    {
        public static bool IsMainThread => !Device.IsInvokeRequired;

        public static void BeginInvokeOnMainThread(Action action) => Device.BeginInvokeOnMainThread(action);

        public static Task InvokeOnMainThreadAsync(Action action) => Device.InvokeOnMainThreadAsync(action);

        public static Task InvokeOnMainThreadAsync(Func<Task> action) => Device.InvokeOnMainThreadAsync(action);
    }

    public enum PermissionStatus
    {
        Unknown,
        Denied,
        Granted
    }

    // Every permission counts as granted here.
    public static class Permissions
    {
        public abstract class BasePermission
        {
        }

        public class Camera : BasePermission
        {
        }

        public class StorageRead : BasePermission
        {
        }

        public static Task<PermissionStatus> CheckStatusAsync<TPermission>() where TPermission : BasePermission, new() =>
            Task.FromResult(PermissionStatus.Granted);

        public static Task<PermissionStatus> RequestAsync<TPermission>() where TPermission : BasePermission, new() =>
            Task.FromResult(PermissionStatus.Granted);
    }

    public static class Vibration
    {
        public static void Vibrate()
        {
        }
    }

    // Browser, Map and Share have nothing to open here: each writes what it would open to the console
    // and keeps the last one for a test to read.
    public static class Browser
    {
        public static string LastOpened { get; private set; }

        public static Task OpenAsync(string uri)
        {
            LastOpened = uri;
            Console.WriteLine("BROWSER: " + uri);
            return Task.CompletedTask;
        }
    }

    public enum NavigationMode
    {
        None,
        Default
    }

    public class MapLaunchOptions
    {
        public string Name { get; set; }
        public NavigationMode NavigationMode { get; set; }
    }

    public static class Map
    {
        // "latitude,longitude name", invariant culture.
        public static string LastOpened { get; private set; }

        public static Task OpenAsync(double latitude, double longitude, MapLaunchOptions options)
        {
            LastOpened = string.Format(CultureInfo.InvariantCulture, "{0},{1} {2}", latitude, longitude, options?.Name).TrimEnd();
            Console.WriteLine("MAP: " + LastOpened);
            return Task.CompletedTask;
        }
    }

    public class ShareTextRequest
    {
        public string Uri { get; set; }
        public string Title { get; set; }
    }

    public static class Share
    {
        public static ShareTextRequest LastRequest { get; private set; }

        public static Task RequestAsync(ShareTextRequest request)
        {
            LastRequest = request;
            Console.WriteLine($"SHARE: {request.Title} {request.Uri}");
            return Task.CompletedTask;
        }
    }
}
