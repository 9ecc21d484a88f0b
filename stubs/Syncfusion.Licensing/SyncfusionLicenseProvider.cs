// Stand-in for Syncfusion.Licensing (not served here): written from the app's call.
namespace Syncfusion.Licensing
{
    public static class SyncfusionLicenseProvider
    {
        // The stand-in controls need no licence: the call is accepted and no key is checked or stored.
        public static void RegisterLicense(string licenseKey) { }
    }
}
